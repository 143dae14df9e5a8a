/*
 * Turns qbXML sales order query responses into SalesOrderList objects held in this collection. The
 * Populate and ModifiedPopulate overloads send a SalesOrderQueryRq through QBCommonUtilities with
 * date, RefNumber or entity filters. Each passes the reply text to GettSalesOrderValuesFromXML and
 * returns the collection itself, so repeated calls append to what is already held. Header fields
 * become single values, while line, group header and group line fields go into parallel lists that
 * three helpers pad with nulls so one position can describe one line. The last raw reply is kept
 * for GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.Xml;
using System.ComponentModel;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// Holds one SalesOrderList per parsed SalesOrderRet. Collection&lt;T&gt; supplies Add and
    /// indexing. No method here clears it, so results from several queries on one instance
    /// accumulate in call order.
    /// </summary>
    public class QBSalesOrderCollection : Collection<SalesOrderList>
    {

        QBItemDetails itemList;
        int i = 0;
        /// <summary>
        /// Raw text of the most recent non-empty response. It is set by GettSalesOrderValuesFromXML
        /// and by PopulateSalesOrderTxnIdAndGroupTxnIdInSequence, and returned by GetXmlFileData.
        /// An empty response leaves the previous value in place, and before any non-empty call it
        /// is the empty string.
        /// </summary>
        private string XmlFileData = string.Empty;
        /// <summary>
        /// Parses each SalesOrderRet in the response, in document order, into a new SalesOrderList
        /// and adds it to this collection. Direct children of SalesOrderRet are matched by element
        /// name against QBXmlSalesOrderList values. Header children set scalar properties,
        /// SalesOrderLineRet and SalesOrderLineGroupRet children append to per-line lists, and
        /// DataExtRet children append to DataExtName and DataExtValue. Unmatched elements are
        /// ignored. Malformed XML makes LoadXml throw before any order is added.
        /// </summary>
        public void GettSalesOrderValuesFromXML(string salesOrderXmlList)
        {
            #region Populating values from .qbxml to collection

            // The worker is taken from the open form registered under the name
            // TransactionImporter. If that form is not in Application.OpenForms, the indexer
            // yields null and reading the worker field throws, so this method must run while that
            // form is open. Its CancellationPending flag is polled once per sales order below.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Variable introduced to hold value of TxnLineID when multiple lines are there
            int txnLineIDCounter = 0;
            // Variable introduced to hold value of TxnGroupLineID when multiple lines are there
            int txnGroupLineIDCounter = 0;
            SalesOrderList salesOrderList;
            string cutureInfo = string.Empty;

            XmlDocument outputXMLDoc = new XmlDocument();
            // An empty response string skips parsing entirely. No order is added and XmlFileData
            // keeps its earlier value.
            if (salesOrderXmlList != string.Empty)
            {
                outputXMLDoc.LoadXml(salesOrderXmlList);

                XmlFileData = salesOrderXmlList;
                // GetElementsByTagName matches SalesOrderRet at any depth, so orders are found
                // wherever the response envelope nests them. They are visited in document order,
                // which becomes the order of entries in this collection.
                foreach (XmlNode salesOrderNode in outputXMLDoc.GetElementsByTagName(QBXmlSalesOrderList.SalesOrderRet.ToString()))
                {
                    // After cancellation is requested, the remaining SalesOrderRet nodes are still
                    // iterated but skipped. The collection then holds only the orders parsed
                    // before the flag was seen.
                    if (!bw.CancellationPending)
                    {
                        #region Check for further processing
                        // A fresh SalesOrderList per order means its line lists start empty.
                        // txnLineIDCounter is reset to zero to match, since it indexes into this
                        // order's own TxnLineID list when tagging line extension data.
                        salesOrderList = new SalesOrderList();
                        txnLineIDCounter = 0;
                        i = 0;
                        // Each child name is tested with separate if statements rather than
                        // else-if. A scalar header element that appears twice simply overwrites
                        // the earlier value, so the last one in the XML wins.
                        foreach (XmlNode childNode in salesOrderNode.ChildNodes)
                        {
                            #region Retrieve value for each Field

                            if (childNode.Name.Equals(QBXmlSalesOrderList.RefNumber.ToString()))
                                salesOrderList.RefNumber = childNode.InnerText;

                            // Reference elements are read one level deeper. CustomerRef supplies
                            // both ListID and FullName; the other Ref elements below keep only
                            // their FullName child, and a Ref with no FullName leaves its property
                            // unset.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.ListID.ToString()))
                                        salesOrderList.CustomerListID = childNode1.InnerText;

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.CustomerFullName = childNode1.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode childNode2 in childNode.ChildNodes)
                                {
                                    if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.TemplateRefFullName = childNode2.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.TermsRef.ToString()))
                            {
                                foreach (XmlNode childNode3 in childNode.ChildNodes)
                                {
                                    if (childNode3.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.TermsRefFullName = childNode3.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode childNode4 in childNode.ChildNodes)
                                {
                                    if (childNode4.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.SalesRepRefFullName = childNode4.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNode5 in childNode.ChildNodes)
                                {
                                    if (childNode5.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.CurrencyRefFullName = childNode5.InnerText;
                                }
                            }


                            if (childNode.Name.Equals(QBXmlSalesOrderList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime shipDate = Convert.ToDateTime(childNode.InnerText);
                                    salesOrderList.ShipDate = shipDate.ToString("yyyy-MM-dd");
                                }
                                catch
                                {
                                    salesOrderList.ShipDate = childNode.InnerText;
                                }
                                salesOrderList.ShipDate = childNode.InnerText;
                            }

                            // DueDate is stored as received, while TxnDate below is reformatted
                            // when it parses.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.DueDate.ToString()))
                                salesOrderList.DueDate = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.TxnID.ToString()))
                                salesOrderList.TxnID = childNode.InnerText;
                            #region Multicurrency fields
                            // The multicurrency values are stored as raw text. No numeric parsing
                            // happens here, so their format is whatever the response contains.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.ExchangeRate.ToString()))
                                salesOrderList.ExchangeRate = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.TotalAmountInHomeCurrency.ToString()))
                                salesOrderList.TotalAmountInHomeCurrency = childNode.InnerText;
                            #endregion
                            // TxnDate is parsed with the current culture through
                            // Convert.ToDateTime and rewritten in yyyy-MM-dd form. Text that does
                            // not parse is stored unchanged instead of aborting the order.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime txndate = Convert.ToDateTime(childNode.InnerText);
                                    salesOrderList.TxnDate = txndate.ToString("yyyy-MM-dd");
                                }
                                catch
                                {
                                    salesOrderList.TxnDate = childNode.InnerText;
                                }
                            }

                            // BillAddress children map onto the order's bill address properties.
                            // Note is read only in this branch; the ShipAddress branch below has
                            // no mapping for it.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.BillAddress.ToString()))
                            {
                                foreach (XmlNode billAddressNode in childNode.ChildNodes)
                                {
                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.Addr1.ToString()))
                                        salesOrderList.Addr1 = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.Addr2.ToString()))
                                        salesOrderList.Addr2 = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.Addr3.ToString()))
                                        salesOrderList.Addr3 = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.City.ToString()))
                                        salesOrderList.City = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.State.ToString()))
                                        salesOrderList.State = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.PostalCode.ToString()))
                                        salesOrderList.PostalCode = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.Country.ToString()))
                                        salesOrderList.Country = billAddressNode.InnerText;

                                    if (billAddressNode.Name.Equals(QBXmlSalesOrderList.Note.ToString()))
                                        salesOrderList.Note = billAddressNode.InnerText;
                                }
                            }

                            // ShipAddress uses the same child element names as BillAddress but
                            // fills the ShipTo and Ship-prefixed properties, so the two addresses
                            // never overwrite each other.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode shipAddressNode in childNode.ChildNodes)
                                {
                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.Addr1.ToString()))
                                        salesOrderList.ShipToAdd1 = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.Addr2.ToString()))
                                        salesOrderList.ShipToAdd2 = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.Addr3.ToString()))
                                        salesOrderList.ShipToAdd3 = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.City.ToString()))
                                        salesOrderList.ShipCity = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.State.ToString()))
                                        salesOrderList.ShipState = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.PostalCode.ToString()))
                                        salesOrderList.ShipPostalCode = shipAddressNode.InnerText;

                                    if (shipAddressNode.Name.Equals(QBXmlSalesOrderList.Country.ToString()))
                                        salesOrderList.ShipCountry = shipAddressNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode childNode3 in childNode.ChildNodes)
                                {
                                    if (childNode3.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.ShipMethodFullName = childNode3.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode childNode4 in childNode.ChildNodes)
                                {
                                    if (childNode4.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.CustomerMsgRefFullName = childNode4.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode childNode5 in childNode.ChildNodes)
                                {
                                    if (childNode5.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                        salesOrderList.CustomerSalesTaxCodeRefFullName = childNode5.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.PONumber.ToString()))
                                salesOrderList.PONumber = childNode.InnerText;

                            // Only the TxnID inside LinkedTxn is kept. When several LinkedTxn
                            // elements are present, each overwrites the property in turn, so the
                            // last one in the XML is what remains.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode childNode9 in childNode.ChildNodes)
                                {
                                    if (childNode9.Name.Equals(QBXmlSalesOrderList.TxnID.ToString()))
                                        salesOrderList.LinkedTxn = childNode9.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.FOB.ToString()))
                                salesOrderList.FOB = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.Memo.ToString()))
                                salesOrderList.Memo = childNode.InnerText;

                            // Subtotal, tax and total figures are kept as text. The
                            // invariant-culture decimal parsing applied to line Quantity, Rate and
                            // Amount is not applied to these header values.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.Subtotal.ToString()))
                                salesOrderList.SubTotal = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesTaxPercentage.ToString()))
                                salesOrderList.SalesTaxPercentage = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesTaxTotal.ToString()))
                                salesOrderList.SalesTaxTotal = childNode.InnerText;

                            if (childNode.Name.Equals(QBXmlSalesOrderList.TotalAmount.ToString()))
                                salesOrderList.TotalAmount = childNode.InnerText;

                            #region The below code collects the isManuallyClosed elemenet value of the SalesOrderRet and assigns it to the instance of the SalesOrderLit

                            // At this level IsManuallyClosed sets the order-wide flag. The element
                            // of the same name inside a SalesOrderLineRet goes to
                            // LineIsManuallyClosed instead, because it is matched in the inner
                            // loop.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.IsManuallyClosed.ToString()))
                                salesOrderList.IsManuallyClosed = childNode.InnerText;

                            #endregion

                            #region The below code collects the IsFullyInvoiced elemenet value of the SalesOrderRet and assigns it to the instance of the SalesOrderLit

                            if (childNode.Name.Equals(QBXmlSalesOrderList.IsFullyInvoiced.ToString()))
                                salesOrderList.IsFullyInvoiced = childNode.InnerText;

                            #endregion


                            #region The below code collects the isToBePrinted elemenet value of the SalesOrderRet and assigns it to the instance of the SalesOrderLit

                            if (childNode.Name.Equals(QBXmlSalesOrderList.IsToBePrinted.ToString()))
                                salesOrderList.IsToBePrinted = childNode.InnerText;

                            #endregion

                            #region The below code collects the isToBeEmailed elemenet value of the SalesOrderRet and assigns it to the instance of the SalesOrderLit

                            if (childNode.Name.Equals(QBXmlSalesOrderList.IsToBeEmailed.ToString()))
                                salesOrderList.IsToBeEmailed = childNode.InnerText;

                            #endregion

                            #region The below code collects the Other value of the SalesOrderRet and assigns it to the instance of the SalesOrderLit

                            if (childNode.Name.Equals(QBXmlSalesOrderList.Other.ToString()))
                                salesOrderList.Other = childNode.InnerText;

                            #endregion

                            // Only non group lines
                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesOrderLineRet.ToString()))
                            {
                                // Padding runs before the line's children are read. For each
                                // expected element the line lacks, checkNullEntries appends null
                                // to that list first, so each padded list grows by one for this
                                // line, provided each present element yields one value. Example:
                                // three lines with Desc "A", no Desc and "C" give Desc = ["A",
                                // null, "C"].
                                checkNullEntries(childNode, ref salesOrderList);
                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.TxnLineID.ToString()))
                                    {
                                        // A TxnLineID longer than 36 characters is cut to its
                                        // first 36 and trimmed. For example, a 40-character value
                                        // keeps characters 0 to 35. Shorter values are stored as
                                        // they are, without Trim.
                                        if (childNode1.InnerText.Length > 36)
                                            salesOrderList.TxnLineID.Add((childNode1.InnerText.Remove(36, (childNode1.InnerText.Length - 36))).Trim());
                                        else
                                            salesOrderList.TxnLineID.Add(childNode1.InnerText);
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                            {
                                                // The item FullName of a top-level line is cut the
                                                // same way, keeping its first 159 characters and
                                                // trimming them when it is longer.
                                                if (childNode2.InnerText.Length > 159)
                                                    salesOrderList.ItemFullName.Add((childNode2.InnerText.Remove(159, (childNode2.InnerText.Length - 159))).Trim());
                                                else
                                                    salesOrderList.ItemFullName.Add(childNode2.InnerText);
                                            }
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Desc.ToString()))
                                        salesOrderList.Desc.Add(childNode1.InnerText);

                                    // A Quantity that does not parse as a decimal is stored as
                                    // null, so this list keeps one entry per line like the others.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Quantity.ToString()))
                                        try
                                        {
                                            salesOrderList.Quantity.Add(Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch { salesOrderList.Quantity.Add(null); }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.UnitOfMeasure.ToString()))
                                        salesOrderList.UOM.Add(childNode1.InnerText);

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.OverrideUOMFullName.Add(childNode2.InnerText);
                                        }
                                    }

                                    // Rate and Amount follow the Quantity rule. They are parsed
                                    // with the invariant culture, so "12.50" reads as 12.50
                                    // whatever the machine culture, and a value that fails to
                                    // parse is stored as null to keep the list in step.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Rate.ToString()))
                                        try
                                        {
                                            salesOrderList.Rate.Add(Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch { salesOrderList.Rate.Add(null); }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Amount.ToString()))
                                        try
                                        {
                                            salesOrderList.Amount.Add(Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch { salesOrderList.Amount.Add(null); }

                                    // Inventory site and site location keep only FullName.
                                    // checkNullEntries pads these lists only when the Ref element
                                    // is absent, so a Ref present without a FullName child adds no
                                    // entry for this line.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.InventorySiteRefFullName.Add(childNode2.InnerText);
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.InventorySiteLocationRef.Add(childNode2.InnerText);
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.SerialNumber.ToString()))
                                        salesOrderList.SerialNumber.Add(childNode1.InnerText);

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.LotNumber.ToString()))
                                        salesOrderList.LotNumber.Add(childNode1.InnerText);

                                    // A date that parses under the current culture is written as
                                    // MM/dd/yyyy only when cutureInfo equals the literal "United
                                    // States", and as dd/MM/yyyy otherwise. Text that does not
                                    // parse is stored unchanged, so the list still gains one
                                    // entry.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime serviceDate = Convert.ToDateTime(childNode1.InnerText);
                                            if (cutureInfo == "United States")
                                                salesOrderList.ServiceDate.Add(serviceDate.ToString("MM/dd/yyyy"));
                                            else
                                                salesOrderList.ServiceDate.Add(serviceDate.ToString("dd/MM/yyyy"));
                                        }
                                        catch
                                        {
                                            salesOrderList.ServiceDate.Add(childNode1.InnerText);
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.SalesTaxCodeFullName.Add(childNode2.InnerText);
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Other1.ToString()))
                                        salesOrderList.Other1.Add(childNode1.InnerText);

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Other2.ToString()))
                                        salesOrderList.Other2.Add(childNode1.InnerText);

                                    #region Invoiced

                                    // Invoiced, the line-level IsManuallyClosed and ClassRef are
                                    // collected only for top-level lines. checkNullEntries pads
                                    // all three, but checkGroupLineNullEntries has no counterpart
                                    // for them.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Invoiced.ToString()))
                                        salesOrderList.Invoiced.Add(childNode1.InnerText);

                                    #endregion

                                    #region The below code collects the IsManuallyClosed elemenet value of the SalesOrderLine and assigns it to the instance of the SalesOrderLit

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.IsManuallyClosed.ToString()))
                                        salesOrderList.LineIsManuallyClosed.Add(childNode1.InnerText);

                                    #endregion

                                    #region The below code collects the className value of the SalesOrder Line only when the ClassRef property is used in the Sales Order Add/Mod, and assigns it to the instance of the SalesOrderLit

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.LineClass.Add(childNode2.InnerText);
                                        }
                                    }

                                    #endregion

                                    #region DataExt related changes
                                    // A line's DataExtRet is expected to carry DataExtName and
                                    // DataExtValue children. SelectSingleNode returns null for a
                                    // missing one, and reading InnerText on that null throws.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // The name gets a pipe and the line's TxnLineID, taken
                                            // at txnLineIDCounter. That index equals this line's
                                            // position because TxnLineID gains one entry, real or
                                            // padded, per earlier line, assuming TxnLineID
                                            // precedes DataExtRet. Example: name "Color" on a line
                                            // with ID "X" is stored as "Color|X". A value is
                                            // stored only when both name and value are non-empty.
                                            salesOrderList.DataExtName.Add(childNode1.SelectSingleNode("./DataExtName").InnerText + "|" + salesOrderList.TxnLineID[txnLineIDCounter]);
                                            if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                salesOrderList.DataExtValue.Add(childNode1.SelectSingleNode("./DataExtValue").InnerText + "|" + salesOrderList.TxnLineID[txnLineIDCounter]);
                                            }
                                        }
                                        i = i + 1;
                                    }

                                    #endregion
                                }

                                // Advanced once per SalesOrderLineRet, including lines without
                                // extension data, so it keeps pace with the TxnLineID list.
                                txnLineIDCounter++;
                            }

                            // A group fills three sets of lists. The group header lists are
                            // GroupTxnLineID, ItemGroupFullName, GroupDesc, GroupQuantity and
                            // IsPrintItemsInGroup. The group line lists carry the GroupLine
                            // prefix. DataExtName and DataExtValue are shared with top-level
                            // lines.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesOrderLineGroupRet.ToString()))
                            {
                                int childCounter = 0;
                                // Counts the SalesOrderLineRet children seen so far in this group.
                                // It decides whether the next group line must pad the header
                                // lists.
                                int countxnGroupLineIDCount = 0;
                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    #region Group Related details

                                    // The group's own TxnLineID is truncated at 36 characters like
                                    // line IDs. Group header elements that are missing are not
                                    // padded by any helper.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.TxnLineID.ToString()))
                                    {
                                        if (childNode1.InnerText.Length > 36)
                                            salesOrderList.GroupTxnLineID.Add((childNode1.InnerText.Remove(36, (childNode1.InnerText.Length - 36))).Trim());
                                        else
                                            salesOrderList.GroupTxnLineID.Add(childNode1.InnerText);
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                salesOrderList.ItemGroupFullName.Add(childNode2.InnerText);
                                        }
                                    }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Desc.ToString()))
                                        salesOrderList.GroupDesc.Add(childNode1.InnerText);

                                    // The group header Quantity uses the same invariant-culture
                                    // parsing as line quantities, with null stored on failure.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.Quantity.ToString()))
                                        try
                                        {
                                            salesOrderList.GroupQuantity.Add(Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch { salesOrderList.GroupQuantity.Add(null); }

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.IsPrintItemsInGroup.ToString()))
                                        salesOrderList.IsPrintItemsInGroup.Add(childNode1.InnerText);

                                    #region DataExt related changes
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.DataExtRet.ToString()))
                                    {
                                        // Group-level extension data is tagged with the newest
                                        // GroupTxnLineID entry present when this DataExtRet is
                                        // read, or with an empty suffix when the list has no
                                        // entries yet.
                                        string groupTxnLineID = salesOrderList.GroupTxnLineID.Count > 0 ? salesOrderList.GroupTxnLineID[salesOrderList.GroupTxnLineID.Count - 1] : string.Empty;
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            salesOrderList.DataExtName.Add(childNode1.SelectSingleNode("./DataExtName").InnerText + "|" + groupTxnLineID);
                                            if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                salesOrderList.DataExtValue.Add(childNode1.SelectSingleNode("./DataExtValue").InnerText + "|" + groupTxnLineID);
                                            }
                                        }
                                        i = i + 1;
                                    }

                                    #endregion

                                    #endregion

                                    #region Group line related details

                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.SalesOrderLineRet.ToString()))
                                    {
                                        // Pad group header entries for each additional line in the group
                                        if (countxnGroupLineIDCount != 0)
                                        {
                                            // For a group with three lines, the first line adds no
                                            // padding and the second and third each append one
                                            // null to the five header lists. Those lists then gain
                                            // three entries for the group, lining up with the
                                            // three entries each padded GroupLine list gains.
                                            checkGroupNullEntries(childNode1, ref salesOrderList);
                                        }
                                        countxnGroupLineIDCount++;
                                        // Elements missing from this group line are padded before
                                        // it is read, mirroring what checkNullEntries does for
                                        // top-level lines.
                                        checkGroupLineNullEntries(childNode1, ref salesOrderList);

                                        foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                        {
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.TxnLineID.ToString()))
                                            {
                                                if (childNode2.InnerText.Length > 36)
                                                    salesOrderList.GroupLineTxnLineID.Add((childNode2.InnerText.Remove(36, (childNode2.InnerText.Length - 36))).Trim());
                                                else
                                                    salesOrderList.GroupLineTxnLineID.Add(childNode2.InnerText);
                                            }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                                {
                                                    // Unlike top-level lines, group line item names are
                                                    // stored at full length with no 159-character cut.
                                                    if (childNode3.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                        salesOrderList.GroupLineItemFullName.Add(childNode3.InnerText);
                                                }
                                            }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Desc.ToString()))
                                                salesOrderList.GroupLineDesc.Add(childNode2.InnerText);

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Quantity.ToString()))
                                                try
                                                {
                                                    salesOrderList.GroupLineQuantity.Add(Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch { salesOrderList.GroupLineQuantity.Add(null); }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.UnitOfMeasure.ToString()))
                                                salesOrderList.GroupLineUOM.Add(childNode2.InnerText);

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                                {
                                                    if (childNode3.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                        salesOrderList.GroupLineOverrideUOM.Add(childNode3.InnerText);
                                                }
                                            }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Rate.ToString()))
                                                try
                                                {
                                                    salesOrderList.GroupLineRate.Add(Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch { salesOrderList.GroupLineRate.Add(null); }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Amount.ToString()))
                                                try
                                                {
                                                    salesOrderList.GroupLineAmount.Add(Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch { salesOrderList.GroupLineAmount.Add(null); }

                                            // Service dates inside groups use the same cutureInfo
                                            // choice and raw-text fallback as top-level line
                                            // service dates.
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime serviceDate = Convert.ToDateTime(childNode2.InnerText);
                                                    if (cutureInfo == "United States")
                                                        salesOrderList.GroupLineServiceDate.Add(serviceDate.ToString("MM/dd/yyyy"));
                                                    else
                                                        salesOrderList.GroupLineServiceDate.Add(serviceDate.ToString("dd/MM/yyyy"));
                                                }
                                                catch
                                                {
                                                    salesOrderList.GroupLineServiceDate.Add(childNode2.InnerText);
                                                }
                                            }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode childNode3 in childNode2.ChildNodes)
                                                {
                                                    if (childNode3.Name.Equals(QBXmlSalesOrderList.FullName.ToString()))
                                                        salesOrderList.GroupLineSalesTaxCodeFullName.Add(childNode3.InnerText);
                                                }
                                            }

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Other1.ToString()))
                                                salesOrderList.GroupLineOther1.Add(childNode2.InnerText);

                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.Other2.ToString()))
                                                salesOrderList.GroupLineOther2.Add(childNode2.InnerText);

                                            #region DataExt related changes
                                            if (childNode2.Name.Equals(QBXmlSalesOrderList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(childNode2.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    // Group line extension names and values are stored
                                                    // without a TxnLineID suffix, unlike the entries for
                                                    // top-level lines and group headers.
                                                    salesOrderList.DataExtName.Add(childNode2.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(childNode2.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        salesOrderList.DataExtValue.Add(childNode2.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                }
                                                i = i + 1;
                                            }

                                            #endregion
                                        }
                                        childCounter++;
                                    }
                                    #endregion
                                }
                                txnGroupLineIDCounter++;
                            }

                            #region DataExt related changes
                            // Order-level extension data is stored without a suffix. An order with
                            // no DataExtRet adds nothing here; only the line and group line
                            // helpers add null pairs.
                            if (childNode.Name.Equals(QBXmlSalesOrderList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    salesOrderList.DataExtName.Add(childNode.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        salesOrderList.DataExtValue.Add(childNode.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                i = i + 1;
                            }
                            #endregion
                            #endregion

                        }
                        // The order is added even when it has no lines, so an order with header
                        // data alone still appears in the collection.
                        Add(salesOrderList);
                        #endregion
                    }
                    
                }
                // RemoveAll drops the parsed document's child nodes once all orders are read. The
                // extracted text already sits in the SalesOrderList objects.
                outputXMLDoc.RemoveAll();
            }

            #endregion
        }
        /// <summary>
        ///  Introduced to add null entries for the group header lists
        /// </summary>
        /// <param name="childNode"></param>
        /// <param name="salesOrderList"></param>
        private void checkGroupNullEntries(XmlNode childNode, ref SalesOrderList salesOrderList)
        {
            #region These Items can be repeated so check for null entries
            // Called for the second and later SalesOrderLineRet in a group. It appends one null to
            // each of the five group header lists so that header positions stay level with group
            // line positions.
            salesOrderList.GroupTxnLineID.Add(null);
            salesOrderList.ItemGroupFullName.Add(null);
            salesOrderList.GroupDesc.Add(null);
            salesOrderList.GroupQuantity.Add(null);
            salesOrderList.IsPrintItemsInGroup.Add(null);
            #endregion
        }
        /// <summary>
        /// Introduced to check null entries in group line node
        /// </summary>
        /// <param name="childNode"></param>
        /// <param name="salesOrderList"></param>
        private void checkGroupLineNullEntries(XmlNode childNode, ref SalesOrderList salesOrderList)
        {
            // Appends null to a GroupLine list for each element this group line lacks, tested with
            // a relative XPath on direct children only. Present elements are filled later by the
            // caller's loop. Example: a group line with no Rate and no Amount adds null to
            // GroupLineRate and GroupLineAmount and to nothing else.
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.TxnLineID.ToString()) == null)
            {
                salesOrderList.GroupLineTxnLineID.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.ItemRef.ToString()) == null)
            {
                salesOrderList.GroupLineItemFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Desc.ToString()) == null)
            {
                salesOrderList.GroupLineDesc.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Quantity.ToString()) == null)
            {
                salesOrderList.GroupLineQuantity.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.UnitOfMeasure.ToString()) == null)
            {
                salesOrderList.GroupLineUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.OverrideUOMSetRef.ToString()) == null)
            {
                salesOrderList.GroupLineOverrideUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Rate.ToString()) == null)
            {
                salesOrderList.GroupLineRate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Amount.ToString()) == null)
            {
                salesOrderList.GroupLineAmount.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.ServiceDate.ToString()) == null)
            {
                salesOrderList.GroupLineServiceDate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.SalesTaxCodeRef.ToString()) == null)
            {
                salesOrderList.GroupLineSalesTaxCodeFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Other1.ToString()) == null)
            {
                salesOrderList.GroupLineOther1.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Other2.ToString()) == null)
            {
                salesOrderList.GroupLineOther2.Add(null);
            }
            #region DataExt related changes
            // A group line with no DataExtRet adds one null pair to the shared DataExtName and
            // DataExtValue lists. A group line that has one adds nothing here.
            if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.DataExtRet.ToString()) == null)
            {
                salesOrderList.DataExtName.Add(null);
                salesOrderList.DataExtValue.Add(null);
            }
            #endregion

        }
        /// <summary>
        /// Introduced to check null entries in line node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="salesOrderList"></param>
        private void checkNullEntries(XmlNode node, ref SalesOrderList salesOrderList)
        {
            // Same scheme for top-level lines, with more fields: inventory site and location,
            // serial and lot numbers, Invoiced, IsManuallyClosed and ClassRef. Only presence is
            // tested, not content, so an element present with empty text is left to the caller's
            // loop, which stores the empty string.
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.TxnLineID.ToString()) == null)
            {
                salesOrderList.TxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.ItemRef.ToString()) == null)
            {
                salesOrderList.ItemFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Desc.ToString()) == null)
            {
                salesOrderList.Desc.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Quantity.ToString()) == null)
            {
                salesOrderList.Quantity.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.UnitOfMeasure.ToString()) == null)
            {
                salesOrderList.UOM.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.OverrideUOMSetRef.ToString()) == null)
            {
                salesOrderList.OverrideUOMFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Rate.ToString()) == null)
            {
                salesOrderList.Rate.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Amount.ToString()) == null)
            {
                salesOrderList.Amount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.InventorySiteRef.ToString()) == null)
            {
                salesOrderList.InventorySiteRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.InventorySiteLocationRef.ToString()) == null)
            {
                salesOrderList.InventorySiteLocationRef.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.SerialNumber.ToString()) == null)
            {
                salesOrderList.SerialNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.LotNumber.ToString()) == null)
            {
                salesOrderList.LotNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.ServiceDate.ToString()) == null)
            {
                salesOrderList.ServiceDate.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.SalesTaxCodeRef.ToString()) == null)
            {
                salesOrderList.SalesTaxCodeFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Other1.ToString()) == null)
            {
                salesOrderList.Other1.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Other2.ToString()) == null)
            {
                salesOrderList.Other2.Add(null);
            }
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.Invoiced.ToString()) == null)
            {
                salesOrderList.Invoiced.Add(null);
            }

            // The lookup only searches the line's direct children, so the order-level
            // IsManuallyClosed element never suppresses this padding.
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.IsManuallyClosed.ToString()) == null)
            {
                salesOrderList.LineIsManuallyClosed.Add(null);
            }

            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.ClassRef.ToString()) == null)
            {
                salesOrderList.LineClass.Add(null);
            }
            #region DataExt related changes
            // When the line has no DataExtRet, one null goes into both DataExtName and
            // DataExtValue as a placeholder for it.
            if (node.SelectSingleNode("./" + QBXmlSalesOrderList.DataExtRet.ToString()) == null)
            {
                salesOrderList.DataExtName.Add(null);
                salesOrderList.DataExtValue.Add(null);
            }
            #endregion

        }
        #region User defined methods
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // Fetches the sales orders matching entityFilter, parses the reply into this
            // collection and returns it. Earlier contents are kept, so orders from previous
            // queries on this instance remain ahead of the new ones.
            resXmlOut = QBCommonUtilities.GetListFromQuickBookEntityFilter("SalesOrderQueryRq", QBFileName, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // Date range plus entity filter. The reply goes through the same parser as every other
            // overload and is appended.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string resXmlOut = string.Empty;
            // Date range without an entity filter.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // Uses ModifiedGetListFromQuickBook with FromDate as a DateTime and ToDate passed
            // through as a string, along with the entity filter.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);


            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // Uses ModifiedGetListFromQuickBook with DateTime bounds and an entity filter.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);


            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string resXmlOut = string.Empty;

            // Uses ModifiedGetListFromQuickBook with a string ToDate and no entity filter.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate);
            GettSalesOrderValuesFromXML(resXmlOut);
            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string resXmlOut = string.Empty;

            // Uses ModifiedGetListFromQuickBook with DateTime bounds and no entity filter.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate);
            GettSalesOrderValuesFromXML(resXmlOut);
            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// Overloaded Implementation
        /// </summary>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, string FromRefnum, string ToRefNum, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // RefNumber range with an entity filter. FromRefnum and ToRefNum are passed on exactly
            // as given.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromRefnum, ToRefNum, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// Overloaded Implementation
        /// </summary>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, string FromRefnum, string ToRefNum)
        {
            string resXmlOut = string.Empty;

            // RefNumber range without an entity filter.
            // PopulateSalesOrderTxnIdAndGroupTxnIdInSequence below sends the same request.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromRefnum, ToRefNum);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks for the given Refnum range to a collection.
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // Combines a date range, a RefNumber range and an entity filter in one request.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum, entityFilter);

            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }

        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName)
        {
            string resXmlOut = string.Empty;

            // Only the file name is passed, with no date, RefNumber or entity filter.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName);
            GettSalesOrderValuesFromXML(resXmlOut);
            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks for the given Refnum range to a collection.
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> PopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {
            string resXmlOut = string.Empty;

            // Date range and RefNumber range without an entity filter.
            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, List<string> entityFilter)
        {
            string resXmlOut = string.Empty;

            // ModifiedGetListFromQuickBook with date range, RefNumber range and entity filter
            // together.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum, entityFilter);
            GettSalesOrderValuesFromXML(resXmlOut);


            return this;
        }
        /// <summary>
        /// Populates SalesOrder list from quickbooks to a collection.
        /// This function gets called on Find(Query) operation for SalesOrder
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefNum"></param>
        /// <param name="ToRefNum"></param>
        /// <returns></returns>
        public Collection<SalesOrderList> ModifiedPopulateSalesOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
        {
            string resXmlOut = string.Empty;

            // ModifiedGetListFromQuickBook with date and RefNumber ranges and no entity filter.
            resXmlOut = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromDate, ToDate, FromRefNum, ToRefNum);
            GettSalesOrderValuesFromXML(resXmlOut);

            return this;
        }
        /// <summary>
        /// Returns the SalesOrder QBXML response
        /// </summary>
        /// <returns></returns>
        public string GetXmlFileData()
        {
            // Returns the raw text of the last non-empty response handled by this instance, or the
            // empty string before any such call.
            return XmlFileData;
        }
        #endregion

        #region GroupLine Details
        /// <summary>
        /// Returns the line TxnLineIDs and group TxnLineIDs of the sales orders in sequence.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns></returns>
        public List<string> PopulateSalesOrderTxnIdAndGroupTxnIdInSequence(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Returns, in document order across all orders, the TxnLineIDs of top-level lines and
            // the TxnLineIDs of line groups prefixed with "GroupTxnLineID_". Lines nested inside
            // groups are not listed, and nothing is added to this collection. Example: an order
            // with line L1, then group G1 holding two lines, then line L2 yields ["L1",
            // "GroupTxnLineID_G1", "L2"].
            List<string> SalesOrders = new List<string>();
            string resXmlOut = string.Empty;

            resXmlOut = QBCommonUtilities.GetListFromQuickBook("SalesOrderQueryRq", QBFileName, FromRefnum, ToRefnum);

            SalesOrderList salesOrderList;
            // Same cancellation source as the parser. A pending cancellation skips the remaining
            // orders and returns what was gathered so far.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDoc = new XmlDocument();
            if (resXmlOut != string.Empty)
            {
                outputXMLDoc.LoadXml(resXmlOut);
                // This method also replaces XmlFileData, so GetXmlFileData afterwards returns this
                // response rather than one parsed earlier.
                XmlFileData = resXmlOut;
                foreach (XmlNode salesOrderNode in outputXMLDoc.GetElementsByTagName(QBXmlSalesOrderList.SalesOrderRet.ToString()))
                {
                    if (!bw.CancellationPending)
                    {
                        salesOrderList = new SalesOrderList();
                        foreach (XmlNode childNode in salesOrderNode.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesOrderLineRet.ToString()))
                            {
                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.TxnLineID.ToString()))
                                    {
                                        // Top-level line IDs are added at full length. Only the
                                        // group IDs below are truncated to 36 characters.
                                        salesOrderList.TxnID = childNode1.InnerText;
                                        SalesOrders.Add(salesOrderList.TxnID);
                                    }
                                }
                            }

                            if (childNode.Name.Equals(QBXmlSalesOrderList.SalesOrderLineGroupRet.ToString()))
                            {
                                if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.ItemGroupRef.ToString()) == null)
                                {
                                    salesOrderList.ItemGroupFullName.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Desc.ToString()) == null)
                                {
                                    salesOrderList.GroupDesc.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.Quantity.ToString()) == null)
                                {
                                    salesOrderList.GroupQuantity.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.UnitOfMeasure.ToString()) == null)
                                {
                                    salesOrderList.UOM.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + QBXmlSalesOrderList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    salesOrderList.IsPrintItemsInGroup.Add("");
                                }
                                itemList = new QBItemDetails();

                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    // Only the group's own TxnLineID, a direct child of
                                    // SalesOrderLineGroupRet, is read. IDs inside its
                                    // SalesOrderLineRet children sit one level deeper and are not
                                    // visited.
                                    if (childNode1.Name.Equals(QBXmlSalesOrderList.TxnLineID.ToString()))
                                    {
                                        string InnerText = "";
                                        if (childNode1.InnerText.Length > 36)
                                        {
                                            InnerText = (childNode1.InnerText.Remove(36, (childNode1.InnerText.Length - 36))).Trim();
                                        }
                                        else
                                        {
                                            InnerText = childNode1.InnerText;
                                        }
                                        // The prefix lets callers tell group entries from line
                                        // entries in one flat list. For example, a group ID "G1"
                                        // is added as "GroupTxnLineID_G1".
                                        SalesOrders.Add("GroupTxnLineID_" + InnerText);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            // The list is empty when the response is empty or cancellation was already pending
            // before the first order.
            return SalesOrders;
        }
        #endregion
    }
}
