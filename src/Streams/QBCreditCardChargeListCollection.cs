/*
 * Turns a QuickBooks CreditCardChargeQueryRq response into CreditCardChargeList records held in
 * this collection. Each public Populate or ModifiedPopulate overload asks QBCommonUtilities for
 * the response XML with its own set of filters and passes the text to
 * GetCreditCardCahrgeValuesFromXML. That method builds one record per CreditCardChargeRet element
 * and appends it. Header fields become single values, while expense lines, item lines and item
 * group lines are flattened into parallel lists on the record. Before each line is read, one of
 * the three check helpers adds a null to every list whose element that line lacks, so position n
 * in each list belongs to the same line when each child appears at most once. The raw text of the
 * latest parse is kept for GetXmlFileData, and a background worker on the open importer form can
 * stop the parse between records.
 */
using DataProcessingBlocks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// The instance itself is the result. Every Populate overload appends to it and returns this,
    /// and nothing here clears it, so calling two overloads on one instance leaves the records of
    /// both responses in it.
    /// </summary>
    public class QBCreditCardChargeListCollection : Collection<CreditCardChargeList>
    {
        /// <summary>
        /// Holds the raw response text of the most recent non-empty parse; an empty response leaves
        /// the previous value in place. It is read back through GetXmlFileData.
        /// </summary>
        string XmlFileData = string.Empty;
        /// <summary>
        /// This method will be used to get the credit card purchase details 
        /// </summary>
        /// <param name="CreditCardChargeXmlList">Response file with data list</param>
        public void GetCreditCardCahrgeValuesFromXML(string CreditCardChargeXmlList)
        {
            // Finds the importer form by its name among the open forms and takes its item loader
            // worker, so the parse can watch that worker's cancellation flag. This lookup and cast
            // run before the empty-input check, so the form has to be open even when there is
            // nothing to parse.
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            CreditCardChargeList qbCreditCardChargeList;
            // One document per call. It is emptied by RemoveAll once every record has been read.
            XmlDocument creditCardChargeXmldoc = new XmlDocument();
            string regionName = string.Empty;
            // The current region's display name decides the output date layout used below. It is
            // read once per call, not once per record.
            regionName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;


            // An empty response adds no records and leaves XmlFileData unchanged.
            if (CreditCardChargeXmlList != string.Empty)
            {

                // LoadXml parses the whole response up front, so malformed XML throws here before
                // any record is added.
                creditCardChargeXmldoc.LoadXml(CreditCardChargeXmlList);

                // Stored only after LoadXml has succeeded, so XmlFileData is not overwritten by
                // text that failed to parse.
                XmlFileData = CreditCardChargeXmlList;

                // GetElementsByTagName matches elements with this name at any depth and in
                // document order, so records are appended in the order the response lists them.
                foreach (XmlNode oNodes in creditCardChargeXmldoc.GetElementsByTagName(QBCreditCardChargeList.CreditCardChargeRet.ToString()))
                {
                    // Once cancellation is requested, each remaining element is skipped without
                    // being added, and records already added stay in the collection. The loop
                    // still walks to the end of the node list.
                    if (!worker.CancellationPending)
                    {
                        int itemDataExtRetFlag = 0, groupLineCount = 0, itemCount = 0, expenseCount = 0;

                        // A fresh record for each transaction. The element's direct children are
                        // matched one by one against the expected names, and a child with an
                        // unknown name is ignored.
                        qbCreditCardChargeList = new CreditCardChargeList();
                        //  Read the values
                        foreach (XmlNode childNodes in oNodes.ChildNodes)
                        {
                            // Single-valued header fields are assigned, not appended, so if the
                            // same child appeared twice the later one would win.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.TxnID.ToString())) { qbCreditCardChargeList.TxnID = childNodes.InnerText; }
                            // Only the FullName child of the account reference is kept; other
                            // children of the reference are passed over.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.AccountRef.ToString()))
                            {
                                foreach (XmlNode accountNode in childNodes.ChildNodes)
                                {
                                    if (accountNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.AccountFullName = accountNode.InnerText; }
                                }
                            }

                            // Follows the same pattern as the account reference: the payee's
                            // FullName becomes PayeeEntityFullName.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode accountNode in childNodes.ChildNodes)
                                {
                                    if (accountNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.PayeeEntityFullName = accountNode.InnerText; }
                                }
                            }

                            // The date is parsed and rewritten in a layout that depends on the
                            // region. If parsing fails, the original text is kept instead.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture of the
                                    // running thread.
                                    DateTime dt = Convert.ToDateTime(childNodes.InnerText);
                                    // An exact match on this display name puts the month first.
                                    // For month 4 and day 5, this branch yields 04/05/yyyy, and
                                    // any other region name yields 05/04/yyyy.
                                    if (regionName == "United States") { qbCreditCardChargeList.TxnDate = dt.ToString("MM/dd/yyyy"); }
                                    else { qbCreditCardChargeList.TxnDate = dt.ToString("dd/MM/yyyy"); }                                    
                                }
                                catch {
                                    // The fallback keeps the raw element text, so an unparsable
                                    // date still reaches the record and the load goes on.
                                    qbCreditCardChargeList.TxnDate = childNodes.InnerText;
                                }
                            }
                            // Convert.ToDecimal uses the invariant culture and is not guarded, so a
                            // malformed amount throws and stops the whole load, not just this
                            // record.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.Amount.ToString())) { qbCreditCardChargeList.Amount = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            // Like the other references, CurrencyRef contributes only its
                            // FullName.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode accountNode in childNodes.ChildNodes)
                                {
                                    if (accountNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.CurrencyFullName = accountNode.InnerText; }
                                }
                            }
                            // The invariant culture makes the period the decimal separator
                            // whatever the machine settings are, so "1.25" parses to 1.25.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.ExchangeRate.ToString())) { qbCreditCardChargeList.ExchangeRate = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }

                            // Parsed the same way as ExchangeRate. Each of the three header
                            // decimals is taken as sent; nothing here checks one against another.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.AmountInHomeCurrency.ToString())) { qbCreditCardChargeList.AmountInHomeCurrency = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            // The reference number and memo are kept as raw strings, with no
                            // trimming or length cap.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.RefNumber.ToString())) { qbCreditCardChargeList.RefNumber = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBCreditCardChargeList.Memo.ToString())) { qbCreditCardChargeList.Memo = childNodes.InnerText; }
                            // IsTaxIncluded is kept as the element's text and is not converted to
                            // a boolean.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.IsTaxIncluded.ToString())) { qbCreditCardChargeList.IsTaxIncluded = childNodes.InnerText; }
                            // At header level the tax code FullName goes to the single
                            // SalesTaxCodeFullName field. The same element inside a line goes to a
                            // per-line list instead.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode salesTaxCodeNode in childNodes.ChildNodes)
                                {
                                    if (salesTaxCodeNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.SalesTaxCodeFullName = salesTaxCodeNode.InnerText; }
                                }
                            }

                            // Code added to support DataExt in case when transactions have no lines
                            if (childNodes.Name.Equals(QBCreditCardChargeList.ExpenseLineRet.ToString()))
                            {
                                // Padding and reading together add exactly one entry to each
                                // expense list per line, as long as each child appears once. For
                                // example, a line holding only TxnLineID and Amount gives values
                                // to ExpTxnLineID and ExpAmount. The other seven expense lists
                                // receive null, and so do both DataExt lists.
                                checkExpNullEntries(childNodes, ref qbCreditCardChargeList);
                                // Children of the expense line are read in whatever order they
                                // appear, and each matched name appends to its own list.
                                foreach (XmlNode expenseLineNodes in childNodes.ChildNodes)
                                {
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        // A line ID longer than 36 characters keeps only its first
                                        // 36 and is then trimmed, so a 40-character ID loses its
                                        // last 4 characters. A shorter ID is stored as is, without
                                        // trimming.
                                        if (expenseLineNodes.InnerText.Length > 36)
                                            qbCreditCardChargeList.ExpTxnLineID.Add(expenseLineNodes.InnerText.Remove(36, expenseLineNodes.InnerText.Length - 36).Trim());
                                        else
                                            qbCreditCardChargeList.ExpTxnLineID.Add(expenseLineNodes.InnerText);
                                    }

                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode accountNode in expenseLineNodes.ChildNodes)
                                        {
                                            // Inside an expense account reference, the FullName
                                            // name is taken from QBCheckList rather than
                                            // QBCreditCardChargeList. The value is appended to
                                            // ExpAccountfullName.
                                            if (accountNode.Name.Equals(QBCheckList.FullName.ToString())) { qbCreditCardChargeList.ExpAccountfullName.Add(accountNode.InnerText); }
                                        }
                                    }

                                    // A per-line amount goes to ExpAmount, separate from the
                                    // header Amount set earlier, even though both come from
                                    // elements with the same name. Which one is set depends only
                                    // on the nesting level.
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.Amount.ToString())) { qbCreditCardChargeList.ExpAmount.Add(Convert.ToDecimal(expenseLineNodes.InnerText, CultureInfo.InvariantCulture)); }

                                    // A memo at this level belongs to the line: it appends to
                                    // ExpMemo and leaves the header Memo untouched.
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.Memo.ToString())) { qbCreditCardChargeList.ExpMemo.Add(expenseLineNodes.InnerText); }

                                    // The customer, class, tax code and sales rep references each
                                    // add only their FullName to the matching Exp list.
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode customerNode in expenseLineNodes.ChildNodes)
                                        {
                                            if (customerNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ExpCustomerFullName.Add(customerNode.InnerText); }
                                        }
                                    }

                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode classNode in expenseLineNodes.ChildNodes)
                                        {
                                            if (classNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ExpClassName.Add(classNode.InnerText); }
                                        }
                                    }

                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode salesTaxCodeNode in expenseLineNodes.ChildNodes)
                                        {
                                            if (salesTaxCodeNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ExpSalesTaxCodefullName.Add(salesTaxCodeNode.InnerText); }
                                        }
                                    }

                                    // BillableStatus is stored as text, one entry per line once
                                    // padding is counted.
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString())) { qbCreditCardChargeList.ExpBillableStatus.Add(expenseLineNodes.InnerText); }

                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode salesRepNode in expenseLineNodes.ChildNodes)
                                        {
                                            if (salesRepNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ExpSalesRepRef.Add(salesRepNode.InnerText); }
                                        }
                                    }
                                    // Extension data on an expense line goes into the same
                                    // DataExtName and DataExtValue lists used by the header, item
                                    // lines and group lines. Those two lists therefore mix entries
                                    // from every level, in document order.
                                    if (expenseLineNodes.Name.Equals(QBCreditCardChargeList.DataExtRet.ToString()))  // Added code to support DataExtName and DataExtValue functionality for Credit Card Charge
                                    {
                                        // A DataExtRet whose name is empty adds nothing to either
                                        // list. The value is only looked at once a name is
                                        // present.
                                        if (!string.IsNullOrEmpty(expenseLineNodes.SelectSingleNode("./DataExtName").InnerText))    //Check using XPath Query.
                                        {
                                            qbCreditCardChargeList.DataExtName.Add(expenseLineNodes.SelectSingleNode("./DataExtName").InnerText);  // Get DataExtName
                                            // An empty value is skipped while its name is still
                                            // kept, so DataExtName can grow by one where
                                            // DataExtValue does not.
                                            if (!string.IsNullOrEmpty(expenseLineNodes.SelectSingleNode("./DataExtValue").InnerText))    //Check using XPath Query.
                                            {
                                                qbCreditCardChargeList.DataExtValue.Add(expenseLineNodes.SelectSingleNode("./DataExtValue").InnerText);  // Get DataExtValue
                                            }
                                        }
                                        itemDataExtRetFlag++;                        // counter for DataExtRet in every expense line
                                    }
                                }
                                expenseCount++;
                            }

                            //To get the Item List
                            if (childNodes.Name.Equals(QBCreditCardChargeList.ItemLineRet.ToString()))
                            {
                                // Item-line padding mirrors the expense case over the fourteen
                                // item lists and the DataExt pair. For an item line holding only
                                // ItemRef and Quantity, ItemFullName and Quantity get values and
                                // the other twelve item lists receive null.
                                checkNullEntries(childNodes, ref qbCreditCardChargeList);

                                // Each child of the item line is matched against the item field
                                // names. A name that is read only for expense lines, such as Memo,
                                // is ignored here.
                                foreach (XmlNode Itemnodes in childNodes.ChildNodes)
                                {
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        // The same 36-character cap as for expense line IDs,
                                        // applied to ItemTxnLineID.
                                        if (Itemnodes.InnerText.Length > 36)
                                            qbCreditCardChargeList.ItemTxnLineID.Add(Itemnodes.InnerText.Remove(36, Itemnodes.InnerText.Length - 36).Trim());
                                        else
                                            qbCreditCardChargeList.ItemTxnLineID.Add(Itemnodes.InnerText);
                                    }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemrefNode in Itemnodes.ChildNodes)
                                        {
                                            if (ItemrefNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemFullName.Add(ItemrefNode.InnerText); }
                                        }
                                    }

                                    // Serial and lot numbers are read only for direct item lines;
                                    // nested group lines have no list for them.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.SerialNumber.ToString())) { qbCreditCardChargeList.SerialNumber.Add(Itemnodes.InnerText); }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.LotNumber.ToString())) { qbCreditCardChargeList.LotNumber.Add(Itemnodes.InnerText); }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.Desc.ToString())) { qbCreditCardChargeList.Desc.Add(Itemnodes.InnerText); }

                                    // Quantity, Cost and Amount of an item line are parsed with
                                    // the invariant culture like the header decimals, so "2.5"
                                    // becomes 2.5.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.Quantity.ToString())) { qbCreditCardChargeList.Quantity.Add(Convert.ToDecimal(Itemnodes.InnerText, CultureInfo.InvariantCulture)); }

                                    // The UnitOfMeasure element is stored in the list named UOM.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.UnitOfMeasure.ToString())) { qbCreditCardChargeList.UOM.Add(Itemnodes.InnerText); }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.Cost.ToString())) { qbCreditCardChargeList.Cost.Add(Convert.ToDecimal(Itemnodes.InnerText, CultureInfo.InvariantCulture)); }

                                    // An item line's Amount lands in ItemAmount, not in ExpAmount
                                    // or the header Amount.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.Amount.ToString())) { qbCreditCardChargeList.ItemAmount.Add(Convert.ToDecimal(Itemnodes.InnerText, CultureInfo.InvariantCulture)); }

                                    // Customer, class, tax code and sales rep references on an
                                    // item line keep only their FullName, each in its own Item
                                    // list.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode custNode in Itemnodes.ChildNodes)
                                        {
                                            if (custNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemCustomerFullName.Add(custNode.InnerText); }
                                        }
                                    }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode classNode in Itemnodes.ChildNodes)
                                        {
                                            if (classNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemClassFullName.Add(classNode.InnerText); }
                                        }
                                    }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode SalesTaxCoderefNode in Itemnodes.ChildNodes)
                                        {
                                            if (SalesTaxCoderefNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemSalesTaxCodeFullName.Add(SalesTaxCoderefNode.InnerText); }
                                        }
                                    }

                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString())) { qbCreditCardChargeList.ItemBillableStatus.Add(Itemnodes.InnerText); }


                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode salesRepNode in Itemnodes.ChildNodes)
                                        {
                                            if (salesRepNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemSalesRepRef.Add(salesRepNode.InnerText); }
                                        }
                                    }
                                    // Extension data on an item line shares the DataExtName and
                                    // DataExtValue lists with every other level.
                                    if (Itemnodes.Name.Equals(QBCreditCardChargeList.DataExtRet.ToString()))  // Added code to support DataExtName and DataExtValue functionality for Credit Card Charge
                                    {
                                        if (!string.IsNullOrEmpty(Itemnodes.SelectSingleNode("./DataExtName").InnerText))    //Check using XPath Query.
                                        {
                                            qbCreditCardChargeList.DataExtName.Add(Itemnodes.SelectSingleNode("./DataExtName").InnerText);  // Get DataExtName
                                            if (!string.IsNullOrEmpty(Itemnodes.SelectSingleNode("./DataExtValue").InnerText))    //Check using XPath Query.
                                            {
                                                qbCreditCardChargeList.DataExtValue.Add(Itemnodes.SelectSingleNode("./DataExtValue").InnerText);  // Get DataExtValue
                                            }
                                        }
                                        itemDataExtRetFlag++;                           // counter for DataExtRet in every item line
                                    }
                                }
                                itemCount++;
                            }
                            // Extension data attached directly to the transaction, outside any
                            // line, goes to the same shared lists. No null is added at this level
                            // when it is absent.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.DataExtRet.ToString()))  // Added code to support DataExtName and DataExtValue functionality for Credit Card Charge
                            {
                                if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtName").InnerText))    //Check using XPath Query.
                                {
                                    qbCreditCardChargeList.DataExtName.Add(childNodes.SelectSingleNode("./DataExtName").InnerText);  // Get DataExtName
                                    if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtValue").InnerText))    //Check using XPath Query.
                                    {
                                        qbCreditCardChargeList.DataExtValue.Add(childNodes.SelectSingleNode("./DataExtValue").InnerText);  // Get DataExtValue
                                    }
                                }
                                itemDataExtRetFlag++;
                            }
                            // An item group line contributes its own header values and then any
                            // number of nested item lines, whose values are flattened into the
                            // GroupLine lists.
                            if (childNodes.Name.Equals(QBCreditCardChargeList.ItemGroupLineRet.ToString()))
                            {
                                // Counts the nested item lines of this one group; it starts at
                                // zero for each group element.
                                int groupLineLoopCount = 0;
                                foreach (XmlNode grouplineNodes in childNodes.ChildNodes)
                                {
                                    // The group's own line ID is capped at 36 characters like the
                                    // others. Group header values are not padded, so
                                    // GroupTxnLineID and ItemGroupFullName grow only when the
                                    // element is present.
                                    if (grouplineNodes.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                    {
                                        if (grouplineNodes.InnerText.Length > 36)
                                            qbCreditCardChargeList.GroupTxnLineID.Add(grouplineNodes.InnerText.Remove(36, grouplineNodes.InnerText.Length - 36).Trim());
                                        else
                                            qbCreditCardChargeList.GroupTxnLineID.Add(grouplineNodes.InnerText);
                                    }

                                    // Only the FullName of the group reference is kept, in
                                    // ItemGroupFullName.
                                    if (grouplineNodes.Name.Equals(QBCreditCardChargeList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode itemGroupNode in grouplineNodes.ChildNodes)
                                        {
                                            if (itemGroupNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.ItemGroupFullName.Add(itemGroupNode.InnerText); }
                                        }
                                    }

                                    // Extension data at group level also joins the shared DataExt
                                    // lists, with no null added when a group lacks it.
                                    if (grouplineNodes.Name.Equals(QBCreditCardChargeList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(grouplineNodes.SelectSingleNode("./DataExtName").InnerText))    //Check using XPath Query.
                                        {
                                            qbCreditCardChargeList.DataExtName.Add(grouplineNodes.SelectSingleNode("./DataExtName").InnerText);  // Get DataExtName
                                            if (!string.IsNullOrEmpty(grouplineNodes.SelectSingleNode("./DataExtValue").InnerText))    //Check using XPath Query.
                                            {
                                                qbCreditCardChargeList.DataExtValue.Add(grouplineNodes.SelectSingleNode("./DataExtValue").InnerText);  // Get DataExtValue
                                            }
                                        }
                                        itemDataExtRetFlag++;
                                    }

                                    // Each nested ItemLineRet is one line of the group. It is
                                    // padded and read like a direct item line, but into the
                                    // GroupLine lists.
                                    if (grouplineNodes.Name.Equals(QBCreditCardChargeList.ItemLineRet.ToString()))
                                    {
                                        checkGroupLineNullEntries(grouplineNodes, ref qbCreditCardChargeList);    // Check whether these child nodes exist, if they do not exist then they should be added to creditCheckList is null.
                                        foreach (XmlNode grouplineChildNode in grouplineNodes.ChildNodes)
                                        {
                                            // A nested line ID is capped at 36 characters and
                                            // appended to GroupLineTxnLineID.
                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.TxnLineID.ToString()))
                                            {
                                                if (grouplineChildNode.InnerText.Length > 36)
                                                    qbCreditCardChargeList.GroupLineTxnLineID.Add(grouplineChildNode.InnerText.Remove(36, grouplineChildNode.InnerText.Length - 36).Trim());
                                                else
                                                    qbCreditCardChargeList.GroupLineTxnLineID.Add(grouplineChildNode.InnerText);
                                            }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode itemRefNode in grouplineChildNode.ChildNodes)
                                                {
                                                    if (itemRefNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.GroupLineItemFullName.Add(itemRefNode.InnerText); }
                                                }
                                            }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.Desc.ToString())) { qbCreditCardChargeList.GroupLineDesc.Add(grouplineChildNode.InnerText); }

                                            // Decimals on group lines use the invariant culture,
                                            // like every other amount in this parse.
                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.Quantity.ToString())) { qbCreditCardChargeList.GroupLineQuantity.Add(Convert.ToDecimal(grouplineChildNode.InnerText, CultureInfo.InvariantCulture)); }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.UnitOfMeasure.ToString())) { qbCreditCardChargeList.GroupLineUOM.Add(grouplineChildNode.InnerText); }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.Cost.ToString())) { qbCreditCardChargeList.GroupLineCost.Add(Convert.ToDecimal(grouplineChildNode.InnerText, CultureInfo.InvariantCulture)); }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.Amount.ToString())) { qbCreditCardChargeList.GroupLineAmount.Add(Convert.ToDecimal(grouplineChildNode.InnerText, CultureInfo.InvariantCulture)); }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.CustomerRef.ToString()))
                                            {
                                                foreach (XmlNode custNode in grouplineChildNode.ChildNodes)
                                                {
                                                    if (custNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.GroupLineCustomerFullName.Add(custNode.InnerText); }
                                                }
                                            }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode classNode in grouplineChildNode.ChildNodes)
                                                {
                                                    if (classNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.GroupLineClassFullName.Add(classNode.InnerText); }
                                                }
                                            }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode SalesTaxCoderefNode in grouplineChildNode.ChildNodes)
                                                {
                                                    if (SalesTaxCoderefNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.GroupLineSalesTaxCodeFullName.Add(SalesTaxCoderefNode.InnerText); }
                                                }
                                            }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.BillableStatus.ToString())) { qbCreditCardChargeList.GroupLineBillableStatus.Add(grouplineChildNode.InnerText); }

                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.SalesRepRef.ToString()))
                                            {
                                                foreach (XmlNode salesRepNode in grouplineChildNode.ChildNodes)
                                                {
                                                    if (salesRepNode.Name.Equals(QBCreditCardChargeList.FullName.ToString())) { qbCreditCardChargeList.GroupLineSalesRepRef.Add(salesRepNode.InnerText); }
                                                }
                                            }

                                            // Extension data on a nested line goes to the shared
                                            // DataExt lists as well.
                                            if (grouplineChildNode.Name.Equals(QBCreditCardChargeList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(grouplineChildNode.SelectSingleNode("./DataExtName").InnerText))    //Check using XPath Query.
                                                {
                                                    qbCreditCardChargeList.DataExtName.Add(grouplineChildNode.SelectSingleNode("./DataExtName").InnerText);  // Get DataExtName
                                                    if (!string.IsNullOrEmpty(grouplineChildNode.SelectSingleNode("./DataExtValue").InnerText))    //Check using XPath Query.
                                                    {
                                                        qbCreditCardChargeList.DataExtValue.Add(grouplineChildNode.SelectSingleNode("./DataExtValue").InnerText);  // Get DataExtValue
                                                    }
                                                }
                                                itemDataExtRetFlag++;                           
                                            }
                                        }
                                        // Counted once per nested line whether or not any of its
                                        // children matched. This keeps the count equal to the
                                        // number of padded entries each GroupLine list received
                                        // for this group.
                                        groupLineLoopCount++;
                                    }
                                }
                                // One count per group, in group order. Groups with 2 and then 3
                                // nested lines give GroupLineCount entries 2 and 3 and five
                                // entries in each GroupLine list, the first two of them from the
                                // first group.
                                qbCreditCardChargeList.GroupLineCount.Add(groupLineLoopCount);
                                groupLineCount++;
                            }
                        }
                        // The record is added only after all its children are read, so a decimal
                        // that fails to parse throws before the partly built record joins the
                        // collection.
                        Add(qbCreditCardChargeList);
                    }
                }
                // Clears the parsed document once every record has been built; XmlFileData still
                // keeps the raw text.
                creditCardChargeXmldoc.RemoveAll();
            }
        }
        /// <summary>
        /// Check whether these child nodes exist, if they do not exist then they should be added to creditCheckList is null.
        /// </summary>
        private void checkGroupLineNullEntries(XmlNode childNode, ref CreditCardChargeList creditCardChargeList)
        {
            // Each check asks for a direct child with the given name through a relative XPath. A
            // null result means the nested line lacks that element, so its GroupLine list gets a
            // null placeholder. This helper covers the thirteen fields read from nested group
            // lines and has no serial or lot number check, because those lists are not filled for
            // group lines.
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.TxnLineID.ToString()) == null)
            {
                creditCardChargeList.GroupLineTxnLineID.Add(null);
            }

            // Only the presence of ItemRef is checked, not that of its FullName child.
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

            // A missing DataExtRet adds a null to both shared lists at once, so lines without
            // extension data still leave one entry in each.
            if (childNode.SelectSingleNode("./" + QBCreditCardChargeList.DataExtRet.ToString()) == null)
            {
                creditCardChargeList.DataExtName.Add(null);
                creditCardChargeList.DataExtValue.Add(null);
            }

        }

        /// <summary>
        /// Works like checkGroupLineNullEntries for direct item lines: one relative XPath lookup
        /// per item field, and a null appended to the matching Item list when the element is
        /// absent. It is called once per direct ItemLineRet, before that line's children are read.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref CreditCardChargeList creditCardChargeList)
        {
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.TxnLineID.ToString()) == null)
            {
                creditCardChargeList.ItemTxnLineID.Add(null);
            }

            if (node.SelectSingleNode("./" + QBCreditCardChargeList.ItemRef.ToString()) == null)
            {
                creditCardChargeList.ItemFullName.Add(null);
            }

            // Serial and lot numbers appear here because direct item lines are read for them.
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

            // An absent Amount pads ItemAmount, the list the reading loop fills with item amounts.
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

            // Adds the same null pair as in the group helper.
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.DataExtRet.ToString()) == null)
            {
                creditCardChargeList.DataExtName.Add(null);
                creditCardChargeList.DataExtValue.Add(null);
            }

        }

        /// <summary>
        /// code Added to support DataExt in case when transactions have no lines
        /// </summary>
        private void checkExpNullEntries(XmlNode node, ref CreditCardChargeList creditCardChargeList)
        {
            // Padding for expense lines: one relative XPath lookup for each field the expense loop
            // reads, covering nine lists plus the DataExt pair, each receiving null when its
            // element is missing. It is called once per ExpenseLineRet, before its children are
            // read.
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

            // As in the other helpers, a missing DataExtRet adds nulls to both shared DataExt
            // lists.
            if (node.SelectSingleNode("./" + QBCreditCardChargeList.DataExtRet.ToString()) == null)
            {
                creditCardChargeList.DataExtName.Add(null);
                creditCardChargeList.DataExtValue.Add(null);
            }
        }

        /// <summary>
        /// Method to populate the CreditCardChargeQueryRq
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="entityFilter"> List of accounts to be filtered</param>
        /// <returns></returns> 
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Sends a CreditCardChargeQueryRq with a date range and an entity filter. The response
            // string goes straight to the parser, and the collection itself is returned with the
            // new records after any earlier ones.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Uses a date range without an entity filter; otherwise it works the same as the
            // overload above.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// This variant takes its end date as a string and hands it to ModifiedGetListFromQuickBook
        /// as given; no parsing or checking of that string happens here.
        /// </summary>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }
        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range, entity filter
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="entityFilter">List strings specifies className which is used to filter modified data to only those transactions 
        /// which have lines with classRef which is in the list.</param> 
        /// <returns></returns>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Uses the Modified request builder with DateTime bounds and an entity filter. Parsing
            // and the returned collection are the same as for every other overload.
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string CreditCardChargeXmlList = string.Empty;
            // A string end date through the Modified builder, with no entity filter.
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string CreditCardChargeXmlList = string.Empty;
            // DateTime bounds through the Modified builder, with no filter.
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }
        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Entity Filter
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="entityFilter">List of accounts to be filtered</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Uses only an entity filter, with no date or reference range, through
            // GetListFromQuickBookEntityFilter.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("CreditCardChargeQueryRq", QBFileName, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        ///  Method to populate the Credit Card CahrgeQueryRq along with Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="entityFilter">List of accounts to be filtered</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // A reference-number range plus a filter; the bounds are passed on as strings with no
            // check here.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }
        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string CreditCardChargeXmlList = string.Empty;
            // A reference-number range without a filter.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }
        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with  Date Range and Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Puts the date range, the reference range and the filter together in one request.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Method to populate the All Credit Cards from QuickBook 
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Only the company file name is passed, with no date, reference or entity bounds.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// A Hashtable created with the instance and returned by PopulateCreditCardCreditList.
        /// </summary>
        Hashtable creditTable = new Hashtable();
        /// <summary>
        /// Method to populate the Credit Card CreditList 
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <returns></returns>
        public Hashtable PopulateCreditCardCreditList(string QBFileName)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Sends a CreditCardCreditQueryRq instead of a charge query. The response is parsed by
            // the same method as charge queries, which builds records from CreditCardChargeRet
            // elements and adds them to this collection.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardCreditQueryRq", QBFileName);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            // Returns the creditTable field, not this collection.
            return creditTable;
        }

        /// <summary>
        ///  Method to populate the Credit Card CahrgeQueryRq along with Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> PopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string CreditCardChargeXmlList = string.Empty;
            // Date and reference ranges without a filter.
            CreditCardChargeXmlList = QBCommonUtilities.GetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }
        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range and Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CreditCardChargeXmlList = string.Empty;
            // The Modified builder with a date range, a reference range and a filter.
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Method to populate the Credit Card CahrgeQueryRq along with Date Range and Ref Number Range
        /// </summary>
        /// <param name="QBFileName">QB FileName if user wants to open a specific company file</param>
        /// <param name="FromDate">Get modified data from date</param>
        /// <param name="ToDate">Get modified data to date</param>
        /// <param name="FromRefnum">Get modified data from refnum</param>
        /// <param name="ToRefnum">Get modified data to refnum</param>
        /// <returns></returns>
        public Collection<CreditCardChargeList> ModifiedPopulateCreditCardChargeList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string CreditCardChargeXmlList = string.Empty;
            // The Modified builder with date and reference ranges and no filter.
            CreditCardChargeXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditCardChargeQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCreditCardCahrgeValuesFromXML(CreditCardChargeXmlList);
            return this;
        }

        /// <summary>
        /// Returns the raw response of the last non-empty parse, or an empty string if no non-empty
        /// response has been parsed on this instance.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }

    }
}
