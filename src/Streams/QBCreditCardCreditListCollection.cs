/*
 * Turns the XML answer to a credit-card-credit query into CreditCardCreditList records and appends
 * them to this collection. Each public Populate method picks a QBCommonUtilities fetch, passes the
 * "CreditCardCreditQueryRq" request name and its filters, and gives the XML text to
 * GetCreditCardCreditList, the one parser. That parser copies header fields into single values and
 * copies expense, item and group lines into parallel lists. The three check helpers put null into
 * those lists for missing fields, so index n in each list describes the same line. The last XML
 * that loaded is kept for GetXmlFileData, and a pending cancel on the importer form's worker stops
 * the parse.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// A collection of CreditCardCreditList objects
    /// </summary>
    public class QBCreditCardCreditListCollection : Collection<CreditCardCreditList>
    {
        /// <summary>
        /// Populates the collection with all credit card credits from QuickBooks
        /// </summary>
        /// <param name="QBFileName"></param>        
        public Collection<CreditCardCreditList> PopulateCreditCardCreditAllDataList(string QBFileName)
        {
            // Fetches with the request name alone and no filters, the same call shape as the
            // one-argument PopulateCreditCardCreditList.
            string creditCardCreditListXmlList = string.Empty;
            creditCardCreditListXmlList = Streams.QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName);

            // Parsed records are appended, not swapped in. Calling this on a collection that
            // already holds records keeps the old ones ahead of the new.
            return this.GetCreditCardCreditList(creditCardCreditListXmlList);
        }

        ///<summary>
        ///Gets the CreditCardCreditList
        ///</summary>
        ///<param name="creditCardCreditXmlList"></param>
        private Collection<CreditCardCreditList> GetCreditCardCreditList(string creditCardCreditXmlList)
        {
            CreditCardCreditList creditCardChargeList;
            // Reads the worker from the form registered as TransactionImporter in
            // Application.OpenForms. That form must be open, because the lookup result is cast and
            // used with no check. Only the worker's CancellationPending flag is read here.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // A new XmlDocument is made on each call, so nothing from an earlier parse is reused.
            XmlDocument xmldoc = new XmlDocument();
            string Region;
            // Read once per parse, the current region's display name sets the date format for
            // every TxnDate in this response.
            Region = RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips parsing entirely. Nothing is added, XmlFileData keeps
            // whatever it held before, and the collection is returned as it stands.
            if (creditCardCreditXmlList != string.Empty)
            {
                // LoadXml throws on text that is not well-formed XML. That exception leaves the
                // method before XmlFileData is updated, so the stored text still belongs to an
                // earlier response.
                xmldoc.LoadXml(creditCardCreditXmlList);
                // Stores the raw response only after it has loaded as XML, so GetXmlFileData
                // reflects the latest response that got this far.
                this.XmlFileData = creditCardCreditXmlList;
                // Tag names are matched through enum member names turned into strings, so renaming
                // an enum member changes which XML tag is read. GetElementsByTagName finds
                // matching elements at any depth below the root, not only direct children.
                foreach (XmlNode node in xmldoc.GetElementsByTagName(QBCreditCardCreditList.CreditCardCreditRet.ToString()))
                {
                    // Cancellation is checked once per record, before that record is built, so a
                    // cancel set mid-record takes effect at the next one. When a cancel is pending
                    // the method returns null instead of the collection, but records already added
                    // during this call stay in it.
                    if (!worker.CancellationPending)
                    {
                        int expLn = 0;
                        int ItemLn = 0;
                        int inGrp = 0;
                        // A new object is made for each CreditCardCreditRet element, so no field
                        // or list entry carries over from one record to the next.
                        creditCardChargeList = new CreditCardCreditList();
                        // Each direct child is compared against every known field name in turn.
                        // The branches use no else, but a node has a single name, so at most one
                        // branch acts on it.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBCreditCardChargeList.TxnID.ToString()))
                            {
                                creditCardChargeList.TxnID = childNode.InnerText;
                            }
                            // For reference elements only the FullName child is kept, and other
                            // children of the reference are ignored. If FullName occurs more than
                            // once, the last one wins for single-value fields like this.
                            if (childNode.Name.Equals(QBCreditCardChargeList.AccountRef.ToString()))
                            {
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                    {
                                        creditCardChargeList.AccountFullName = node_1.InnerText;
                                    }
                                }
                            }
                            // The payee's FullName goes to PayeeEntityFullName. A PayeeEntityRef
                            // with no FullName child leaves that property unset.
                            if (childNode.Name.Equals(QBCreditCardChargeList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                    {
                                        creditCardChargeList.PayeeEntityFullName = node_1.InnerText;
                                    }
                                }
                            }
                            // TxnDate is rewritten for display. It is parsed with the current
                            // culture, then written as MM/dd/yyyy when the region name is exactly
                            // "United States" and as dd/MM/yyyy otherwise.
                            if (childNode.Name.Equals(QBCreditCardChargeList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childNode.InnerText);
                                    // This is an exact, case-sensitive match on the DisplayName
                                    // text read above, so any other spelling of the region falls
                                    // to the day-first format.
                                    if (Region == "United States")
                                        creditCardChargeList.TxnDate = dt.ToString("MM/dd/yyyy");
                                    else
                                        creditCardChargeList.TxnDate = dt.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    // Text that Convert.ToDateTime cannot parse is kept unchanged,
                                    // so the record does not fail. TxnDate can therefore hold
                                    // either the rewritten date or the original string.
                                    creditCardChargeList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBCreditCardChargeList.Amount.ToString()))
                            {
                                // Convert.ToDecimal uses the invariant culture and throws on
                                // non-numeric text. One bad amount stops the entire parse, not
                                // just this record.
                                creditCardChargeList.Amount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Currency keeps only its FullName, like the other references. A
                            // CurrencyRef with no FullName leaves CurrencyFullName unset.
                            if (childNode.Name.Equals(QBCreditCardChargeList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                    {
                                        creditCardChargeList.CurrencyFullName = node_1.InnerText;
                                    }
                                }
                            }
                            // ExchangeRate and AmountInHomeCurrency are parsed with the invariant
                            // culture, so a period is the decimal point: "1.25" gives 1.25 on a
                            // machine with any culture. Non-numeric text throws and ends the
                            // parse, just as Amount does.
                            if (childNode.Name.Equals(QBCreditCardChargeList.ExchangeRate.ToString()))
                            {
                                creditCardChargeList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBCreditCardChargeList.AmountInHomeCurrency.ToString()))
                            {
                                creditCardChargeList.AmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // RefNumber, Memo and IsTaxIncluded are copied as raw text.
                            // IsTaxIncluded stays a string and is not turned into a bool.
                            if (childNode.Name.Equals(QBCreditCardChargeList.RefNumber.ToString()))
                            {
                                creditCardChargeList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBCreditCardChargeList.Memo.ToString()))
                            {
                                creditCardChargeList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBCreditCardChargeList.IsTaxIncluded.ToString()))
                            {
                                creditCardChargeList.IsTaxIncluded = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                    {
                                        creditCardChargeList.SalesTaxCodeFullName = node_1.InnerText;
                                    }
                                }
                            }
                            // Each ExpenseLineRet adds exactly one entry to every Exp list: a
                            // value when the field is present, or a null from checkExpNullEntries
                            // when it is not. Example: with two expense lines where only the
                            // second has a Memo, ExpMemo becomes [null, memo2], and index 1 of
                            // every Exp list describes the second line.
                            if (childNode.Name.Equals(QBCreditCardChargeList.ExpenseLineRet.ToString()))
                            {
                                // Padding runs before the values are read. A field gets either a
                                // null here or a value below, never both, so one line still adds
                                // one entry per list.
                                this.checkExpNullEntries(childNode, ref creditCardChargeList);
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        // IDs longer than 36 characters keep only their first 36
                                        // and are then trimmed, so a 40-character ID loses its
                                        // last 4 characters. IDs of 36 characters or fewer are
                                        // stored as they are, without trimming.
                                        if (node_1.InnerText.Length > 36)
                                            creditCardChargeList.ExpTxnLineID.Add(node_1.InnerText.Remove(36, node_1.InnerText.Length - 36).Trim());
                                        else
                                            creditCardChargeList.ExpTxnLineID.Add(node_1.InnerText);
                                    }
                                    // A reference field adds an entry only when it holds a
                                    // FullName child, while the padding helper only checks that
                                    // the reference element exists. Index alignment therefore
                                    // relies on each reference that is present carrying a
                                    // FullName.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCheckList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ExpAccountfullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    // Line amounts are parsed like the header Amount, with the
                                    // invariant culture. One bad value throws out of the whole
                                    // parse.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Amount.ToString()))
                                    {
                                        creditCardChargeList.ExpAmount.Add(Convert.ToDecimal(node_1.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Memo.ToString()))
                                    {
                                        creditCardChargeList.ExpMemo.Add(node_1.InnerText);
                                    }
                                    // Customer, class, sales tax code and sales rep references
                                    // each store only their FullName in the matching Exp list, one
                                    // entry per line.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ExpCustomerFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ExpClassName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ExpSalesTaxCodefullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    // BillableStatus is a plain text element, stored as it is
                                    // rather than read through a FullName child.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString()))
                                    {
                                        creditCardChargeList.ExpBillableStatus.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ExpSalesRepRef.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                }
                                expLn++;
                            }
                            // Only ItemLineRet elements that are direct children of the record
                            // reach this branch; item lines nested in a group go to the GroupLine
                            // lists instead. The same one-entry-per-list rule holds, with
                            // checkNullEntries padding these lists. SerialNumber, LotNumber, Desc,
                            // Quantity, UOM and Cost have no Item prefix but belong only to these
                            // direct item lines.
                            if (childNode.Name.Equals(QBCreditCardChargeList.ItemLineRet.ToString()))
                            {

                                this.checkNullEntries(childNode, ref creditCardChargeList);
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    // Item line IDs get the same cut to their first 36 characters
                                    // as expense line IDs.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        if (node_1.InnerText.Length > 36)
                                            creditCardChargeList.ItemTxnLineID.Add(node_1.InnerText.Remove(36, node_1.InnerText.Length - 36).Trim());
                                        else
                                            creditCardChargeList.ItemTxnLineID.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.SerialNumber.ToString()))
                                    {
                                        creditCardChargeList.SerialNumber.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.LotNumber.ToString()))
                                    {
                                        creditCardChargeList.LotNumber.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Desc.ToString()))
                                    {
                                        creditCardChargeList.Desc.Add(node_1.InnerText);
                                    }
                                    // Quantity and Cost are parsed with the invariant culture, so
                                    // "2.5" gives 2.5. A missing element gets a null from
                                    // checkNullEntries instead of a number.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Quantity.ToString()))
                                    {
                                        creditCardChargeList.Quantity.Add(Convert.ToDecimal(node_1.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.UnitOfMeasure.ToString()))
                                    {
                                        creditCardChargeList.UOM.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Cost.ToString()))
                                    {
                                        creditCardChargeList.Cost.Add(Convert.ToDecimal(node_1.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.Amount.ToString()))
                                    {
                                        creditCardChargeList.ItemAmount.Add(Convert.ToDecimal(node_1.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemCustomerFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemClassFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemSalesTaxCodeFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString()))
                                    {
                                        creditCardChargeList.ItemBillableStatus.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemSalesRepRef.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                }
                                ItemLn++;
                            }
                            // A group line adds one GroupTxnLineID and one ItemGroupFullName when
                            // those are present, with no null padding, and its nested item lines
                            // are flattened into the GroupLine lists. GroupLineCount records how
                            // many nested lines each group had, so a reader can split the flat
                            // lists back into groups.
                            if (childNode.Name.Equals(QBCreditCardChargeList.ItemGroupLineRet.ToString()))
                            {
                                // Counts only the ItemLineRet children of this one group and
                                // starts again at zero for each group.
                                int inGrpLine = 0;
                                foreach (XmlNode node_1 in childNode.ChildNodes)
                                {
                                    if (node_1.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        // Group IDs get the same cut to their first 36 characters
                                        // as other line IDs.
                                        if (node_1.InnerText.Length > 36)
                                            creditCardChargeList.GroupTxnLineID.Add(node_1.InnerText.Remove(36, node_1.InnerText.Length - 36).Trim());
                                        else
                                            creditCardChargeList.GroupTxnLineID.Add(node_1.InnerText);
                                    }
                                    if (node_1.Name.Equals(QBCreditCardChargeList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            if (node_2.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                            {
                                                creditCardChargeList.ItemGroupFullName.Add(node_2.InnerText);
                                            }
                                        }
                                    }
                                    // Each nested item line is padded by
                                    // checkGroupLineNullEntries, which keeps the GroupLine lists
                                    // aligned across all groups of the record.
                                    if (node_1.Name.Equals(QBCreditCardChargeList.ItemLineRet.ToString()))
                                    {
                                        this.checkGroupLineNullEntries(node_1, ref creditCardChargeList);
                                        foreach (XmlNode node_2 in node_1.ChildNodes)
                                        {
                                            // Nested line IDs are cut to 36 characters like the
                                            // others and then go to GroupLineTxnLineID.
                                            if (node_2.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                            {
                                                if (node_2.InnerText.Length > 36)
                                                    creditCardChargeList.GroupLineTxnLineID.Add(node_2.InnerText.Remove(36, node_2.InnerText.Length - 36).Trim());
                                                else
                                                    creditCardChargeList.GroupLineTxnLineID.Add(node_2.InnerText);
                                            }

                                            if (node_2.Name.Equals(QBCreditCardChargeList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode node_3 in node_2.ChildNodes)
                                                {
                                                    if (node_3.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                                    {
                                                        creditCardChargeList.GroupLineItemFullName.Add(node_3.InnerText);
                                                    }
                                                }
                                            }
                                            // Group item lines have no SerialNumber or LotNumber
                                            // branch, unlike direct item lines, so those elements
                                            // are skipped here.
                                            if (node_2.Name.Equals(QBCreditCardChargeList.Desc.ToString()))
                                            {
                                                creditCardChargeList.GroupLineDesc.Add(node_2.InnerText);
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.Quantity.ToString()))
                                            {
                                                creditCardChargeList.GroupLineQuantity.Add(Convert.ToDecimal(node_2.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.UnitOfMeasure.ToString()))
                                            {
                                                creditCardChargeList.GroupLineUOM.Add(node_2.InnerText);
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.Cost.ToString()))
                                            {
                                                creditCardChargeList.GroupLineCost.Add(Convert.ToDecimal(node_2.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.Amount.ToString()))
                                            {
                                                creditCardChargeList.GroupLineAmount.Add(Convert.ToDecimal(node_2.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                            {
                                                foreach (XmlNode node_3 in node_2.ChildNodes)
                                                {
                                                    if (node_3.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                                    {
                                                        creditCardChargeList.GroupLineCustomerFullName.Add(node_3.InnerText);
                                                    }
                                                }
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode node_3 in node_2.ChildNodes)
                                                {
                                                    if (node_3.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                                    {
                                                        creditCardChargeList.GroupLineClassFullName.Add(node_3.InnerText);
                                                    }
                                                }
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode node_3 in node_2.ChildNodes)
                                                {
                                                    if (node_3.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                                    {
                                                        creditCardChargeList.GroupLineSalesTaxCodeFullName.Add(node_3.InnerText);
                                                    }
                                                }
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString()))
                                            {
                                                creditCardChargeList.GroupLineBillableStatus.Add(node_2.InnerText);
                                            }
                                            if (node_2.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                            {
                                                foreach (XmlNode node_3 in node_2.ChildNodes)
                                                {
                                                    if (node_3.Name.Equals(QBCreditCardChargeList.FullName.ToString()))
                                                    {
                                                        creditCardChargeList.GroupLineSalesRepRef.Add(node_3.InnerText);
                                                    }
                                                }
                                            }
                                        }
                                        inGrpLine++;
                                    }
                                }
                                // Example: a record whose group A holds 2 item lines and whose
                                // group B holds 3 gets GroupLineCount = [2, 3] and 5 entries in
                                // each GroupLine list. The first 2 entries belong to A and the
                                // next 3 to B. A group with no item lines adds 0.
                                creditCardChargeList.GroupLineCount.Add(inGrpLine);

                                inGrp++;
                            }
                        }
                        // The record joins the collection only after all its children are read. An
                        // exception during the loop leaves this record out, while records added
                        // earlier stay.
                        this.Add(creditCardChargeList);
                    }
                    else
                        return null;
                }
                // Clears the parsed document once every record has been copied out. The records
                // keep the extracted strings and numbers, not references to nodes.
                xmldoc.RemoveAll();
            }
            // Returns this same instance, so the caller's result and the collection object are
            // one; later calls keep appending to it.
            return this;
        }
        //Group Line
        private void checkGroupLineNullEntries(XmlNode childNode, ref CreditCardCreditList creditCardChargeList)
        {
            // Adds a null to each GroupLine list whose field is missing from one nested item line.
            // The "./" prefix limits SelectSingleNode to direct children. It pads the same twelve
            // fields the parser reads for group item lines, so one nested line yields one entry
            // per list.
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.TxnLineID.ToString()) == null)
            {
                creditCardChargeList.GroupLineTxnLineID.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.ItemRef.ToString()) == null)
            {
                creditCardChargeList.GroupLineItemFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.Desc.ToString()) == null)
            {
                creditCardChargeList.GroupLineDesc.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.Quantity.ToString()) == null)
            {
                creditCardChargeList.GroupLineQuantity.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.UnitOfMeasure.ToString()) == null)
            {
                creditCardChargeList.GroupLineUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.Cost.ToString()) == null)
            {
                creditCardChargeList.GroupLineCost.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.Amount.ToString()) == null)
            {
                creditCardChargeList.GroupLineAmount.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.CustomerRef.ToString()) == null)
            {
                creditCardChargeList.GroupLineCustomerFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.ClassRef.ToString()) == null)
            {
                creditCardChargeList.GroupLineClassFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.SalesTaxCodeRef.ToString()) == null)
            {
                creditCardChargeList.GroupLineSalesTaxCodeFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.BillableStatus.ToString()) == null)
            {
                creditCardChargeList.GroupLineBillableStatus.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.SalesRepRef.ToString()) == null)
            {
                creditCardChargeList.GroupLineSalesRepRef.Add(null);
            }
        }
        //ItemLine
        private void checkNullEntries(XmlNode node, ref CreditCardCreditList creditCardChargeList)
        {
            // Pads the fourteen item-line lists in the same way for one direct ItemLineRet. A
            // field that is present is not padded; if it occurs twice the parser adds two values,
            // so each field is expected once per line.
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.TxnLineID.ToString()) == null)
            {
                creditCardChargeList.ItemTxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.ItemRef.ToString()) == null)
            {
                creditCardChargeList.ItemFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.SerialNumber.ToString()) == null)
            {
                creditCardChargeList.SerialNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.LotNumber.ToString()) == null)
            {
                creditCardChargeList.LotNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Desc.ToString()) == null)
            {
                creditCardChargeList.Desc.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Quantity.ToString()) == null)
            {
                // Quantity, Cost and Amount receive null here even though they otherwise hold
                // parsed decimals, so readers of these lists must handle null entries.
                creditCardChargeList.Quantity.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.UnitOfMeasure.ToString()) == null)
            {
                creditCardChargeList.UOM.Add(null);
            }

            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Cost.ToString()) == null)
            {
                creditCardChargeList.Cost.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Amount.ToString()) == null)
            {
                creditCardChargeList.ItemAmount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.CustomerRef.ToString()) == null)
            {
                creditCardChargeList.ItemCustomerFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.ClassRef.ToString()) == null)
            {
                creditCardChargeList.ItemClassFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.SalesTaxCodeRef.ToString()) == null)
            {
                creditCardChargeList.ItemSalesTaxCodeFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.BillableStatus.ToString()) == null)
            {
                creditCardChargeList.ItemBillableStatus.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.SalesRepRef.ToString()) == null)
            {
                creditCardChargeList.ItemSalesRepRef.Add(null);
            }

        }

        //ExpLine
        private void checkExpNullEntries(XmlNode node, ref CreditCardCreditList creditCardChargeList)
        {
            // Pads the nine Exp lists for one ExpenseLineRet. Example: a line with only TxnLineID
            // and Amount adds null to the other seven lists, then the parser adds the ID and the
            // amount, giving one entry in all nine.
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.TxnLineID.ToString()) == null)
            {
                creditCardChargeList.ExpTxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.AccountRef.ToString()) == null)
            {
                creditCardChargeList.ExpAccountfullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Amount.ToString()) == null)
            {
                creditCardChargeList.ExpAmount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.Memo.ToString()) == null)
            {
                creditCardChargeList.ExpMemo.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.CustomerRef.ToString()) == null)
            {
                creditCardChargeList.ExpCustomerFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.ClassRef.ToString()) == null)
            {
                creditCardChargeList.ExpClassName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.SalesTaxCodeRef.ToString()) == null)
            {
                creditCardChargeList.ExpSalesTaxCodefullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.BillableStatus.ToString()) == null)
            {
                creditCardChargeList.ExpBillableStatus.Add(null);
            }
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.SalesRepRef.ToString()) == null)
            {
                creditCardChargeList.ExpSalesRepRef.Add(null);
            }
        }
        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName)
        {
            // Unfiltered fetch with the same request name as PopulateCreditCardCreditAllDataList.
            // Both feed the same parser and append to this collection.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, DateTime FromDate, DateTime ToDate,
                string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // The overloads below differ only in which filter arguments they forward; this one
            // passes a date range, a RefNumber range and a list of entity names. How the filters
            // shape the request is decided inside QBCommonUtilities.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, DateTime FromDate, DateTime ToDate,
                string FromRefnum, string ToRefnum)
        {
            // Forwards the date range and RefNumber range, without the entity filter.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            // Forwards the date range and the entity filter, without a RefNumber range.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Forwards the date range only.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromDate, ToDate);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // Forwards the RefNumber range and the entity filter, without dates.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Forwards the RefNumber range only.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromRefnum, ToRefnum);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Populate the collection with CreditCardCreditList
        /// </summary>
        public Collection<CreditCardCreditList> PopulateCreditCardCreditEntityFilter(string QBFileName, List<string> entityFilter)
        {
            // Forwards the entity filter only, through the separate
            // GetListFromQuickBookEntityFilter method rather than a GetListFromQuickBook overload.
            string creditCardChargeListXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("CreditCardCreditQueryRq", QBFileName, entityFilter);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Takes the end of the range as a string rather than a DateTime and fetches through
        /// ModifiedGetListFromQuickBook. The parsing that follows is the same as for the other
        /// Populate methods.
        /// </summary>
        public Collection<CreditCardCreditList> ModifiedPopulateCreditCardCreditList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string creditCardChargeListXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardCreditQueryRq", QBFileName, FromDate, ToDate);
            return this.GetCreditCardCreditList(creditCardChargeListXmlList);
        }

        /// <summary>
        /// Holds the raw XML text of the latest response that loaded in GetCreditCardCreditList. It
        /// starts empty and is not reset by an empty response.
        /// </summary>
        private string XmlFileData = string.Empty;
        /// <summary>
        /// Returns that stored text. After several Populate calls it reflects only the latest
        /// response that loaded, even though the collection may hold records from earlier calls
        /// too.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }
}
