/*
 * Queries QuickBooks for inventory assembly items and turns each ItemInventoryAssemblyRet element
 * of the qbXML response into a QBItemInventoryAssemblyList, which it appends to this collection.
 * The three PopulateInventoryAssemblyItemList overloads repeat the same parsing steps and differ
 * in which QBCommonUtilities query produces the response. That query is a date range with a string
 * or DateTime end, or no date range, and inActiveFilter picks the active or inactive variant of
 * each. Every call that gets a non-empty response stores the raw text in XmlFileData, which
 * GetXmlFileData returns later. Parsing checks the item-loader BackgroundWorker on the open
 * TransactionImporter form before each item and returns null once cancellation is pending.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using TransactionImporter;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// Because it derives from Collection&lt;T&gt;, an instance is both the parser and its result.
    /// Each populate method adds items to itself and returns itself, and it never clears first, so
    /// items from every earlier call on the same instance stay in the collection alongside the new
    /// ones.
    /// </summary>
    public class QBItemInventoryAssemblyCollection : Collection<QBItemInventoryAssemblyList>
    {
        /// <summary>
        /// Raw qbXML text of the most recent non-empty response from any of the three overloads. It
        /// stays String.Empty until such a response arrives, and a later call whose query returns
        /// empty leaves the older text in place.
        /// </summary>
        String XmlFileData = String.Empty;

        /// <summary>
        /// Date-range query whose end bound is passed as a string while the start is a DateTime. It
        /// returns this collection with the new items appended, or the unchanged collection when
        /// the response is empty. It returns null when the loader worker is cancelled partway, and
        /// items parsed before that point are already in the collection.
        /// </summary>
        public Collection<QBItemInventoryAssemblyList> PopulateInventoryAssemblyItemList(String QBFileName, DateTime FromDate, String ToDate, bool inActiveFilter)
        {
            // Counts the DataExtRet elements of the item being parsed. It is reset per item, so
            // each assembly's custom fields fill their name and value slots from 0.
            int i = 0;

            string resp = String.Empty;
            // false runs the plain by-date query and true its inactive-filter variant. Both
            // receive the same ItemInventoryAssemblyQueryRq request name, file name and date
            // bounds, so only the helper choice changes.
            if (!inActiveFilter)
            {
                resp = QBCommonUtilities.GetListFromQuickBookByDate("ItemInventoryAssemblyQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                resp = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemInventoryAssemblyQueryRq", QBFileName, FromDate, ToDate);
            }

            // Application.OpenForms returns null for a name that is not open, so this line needs
            // the TransactionImporter form open or the field access throws. It runs after the
            // query, so the QuickBooks call has already happened by the time the worker is
            // fetched.
            BackgroundWorker Backgroundworker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            
            QBItemInventoryAssemblyList QBItemInventoryAssemblyListObj;

            XmlDocument outputXMLDocItem = new XmlDocument();

            // An empty response skips parsing entirely: nothing is added, XmlFileData keeps its
            // earlier text, and the method falls through to return the collection as it was.
            if (resp != string.Empty)
            {
                // LoadXml throws an XmlException on text that is not well-formed XML. That
                // exception leaves the method before XmlFileData is updated, so the field only
                // ever holds text that parsed.
                outputXMLDocItem.LoadXml(resp);
                XmlFileData = resp;

                // GetElementsByTagName finds ItemInventoryAssemblyRet elements at any depth, in
                // document order. Each element name is compared with the enum member's name
                // exactly, including case, here and in every test below.
                foreach (XmlNode oNode in outputXMLDocItem.GetElementsByTagName(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyRet.ToString()))
                {
                    // Reset at the start of each item rather than once above, so one item's
                    // custom-field count never carries into the next.
                    i = 0;
                    // Cancellation is checked once per item, before parsing starts. An item
                    // already being parsed is always finished and added before the next check.
                    if (!Backgroundworker.CancellationPending)
                    {
                        QBItemInventoryAssemblyListObj = new QBItemInventoryAssemblyList();
                        // Slot for the current ItemInventoryAssemblyLine within this item. With
                        // three lines, the first line's component name and quantity go to slot 0,
                        // the second to 1 and the third to 2.
                        int index = 0;

                        // Sized by the item's total child count, which is at least its number of
                        // ItemInventoryAssemblyLine children, so every line index fits. The other
                        // two overloads do not allocate this array.
                        QBItemInventoryAssemblyListObj.ItemInventoryFullName = new string[oNode.ChildNodes.Count];
                        // Each child is tested against every field name with separate ifs, not
                        // else-if. The names differ, so at most one branch matches, and if an
                        // element repeats, its later value overwrites the earlier one.
                        foreach (XmlNode childNode in oNode.ChildNodes)
                        {
                            // Plain fields copy InnerText unchanged, so prices, costs, quantities,
                            // flags and timestamps stay as the strings QuickBooks sent. Only the
                            // per-line Quantity further down is parsed into a number.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Name.ToString()))
                                QBItemInventoryAssemblyListObj.Name = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ListID.ToString()))
                                QBItemInventoryAssemblyListObj.ListID = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeCreated.ToString()))
                                QBItemInventoryAssemblyListObj.TimeCreated = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeModified.ToString()))
                                QBItemInventoryAssemblyListObj.TimeModified = childNode.InnerText;

                            // This FullName is a direct child of the item itself. The FullName
                            // elements nested inside the reference blocks below are matched only
                            // inside their own loops and go to their own properties.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                QBItemInventoryAssemblyListObj.FullName = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BarCodeValue.ToString()))
                                QBItemInventoryAssemblyListObj.BarCodeValue = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IsActive.ToString()))
                                QBItemInventoryAssemblyListObj.IsActive = childNode.InnerText;

                            // A reference block is read only for its FullName child, and its other
                            // children are not kept. When the item has no ParentRef,
                            // ParentRefFullName is not assigned here at all.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ParentRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.ParentRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Sublevel.ToString()))
                                QBItemInventoryAssemblyListObj.Sublevel = childNode.InnerText;

                            // UnitOfMeasureSetRef and the tax, income, cost-of-goods, vendor and
                            // asset references that follow all use the same FullName-only reading
                            // as ParentRef.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.UnitOfMeasureSetRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.SalesTaxCodeRefFullName = subChildNode.InnerText;
                                }
                            }

                            // Descriptions are copied with their text intact; unlike the per-line
                            // component names below, they are not shortened.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesDesc.ToString()))
                                QBItemInventoryAssemblyListObj.SalesDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesPrice.ToString()))
                                QBItemInventoryAssemblyListObj.SalesPrice = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IncomeAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.IncomeAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseDesc.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseCost.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseCost = childNode.InnerText;


                            // As with the references above, a missing block leaves its property
                            // unassigned rather than setting an empty string.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.COGSAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.COGSAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PrefVendorRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.PrefVendorRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AssetAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.AssetAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            // Build point and the stock quantities are kept as text.
                            // QuantityOnHand is stored in the property QunatityOnHand, so readers
                            // of the value must use that property name.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BuildPoint.ToString()))
                                QBItemInventoryAssemblyListObj.BuildPoint = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnHand.ToString()))
                                QBItemInventoryAssemblyListObj.QunatityOnHand = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AverageCost.ToString()))
                                QBItemInventoryAssemblyListObj.AverageCost = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnOrder = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnSalesOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnSalesOrder = childNode.InnerText;


                            // One ItemInventoryAssemblyLine describes one component of the
                            // assembly. Its ItemInventoryRef name and its Quantity both land in
                            // the same index slot.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyLine.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryRef.ToString()))
                                    {
                                        // Only the FullName inside ItemInventoryRef is kept; other
                                        // children of the reference are passed over.
                                        foreach (XmlNode subChildNode1 in subChildNode.ChildNodes)
                                        {
                                            // This if has no braces. The length check below is its
                                            // whole body, so only FullName children are stored.
                                            if (subChildNode1.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                                if (subChildNode1.InnerText.Length > 159)
                                                {
                                                    // Names over 159 characters keep their first 159 and
                                                    // then have surrounding whitespace trimmed. A
                                                    // 200-character name becomes Remove(159, 41) and
                                                    // then Trim. A name of 159 characters or fewer is
                                                    // stored untrimmed.
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText.Remove(159, subChildNode1.InnerText.Length - 159).Trim();
                                                }
                                                else
                                                {
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText;
                                                }

                                        }
                                    }
                                    // Quantity is a sibling of ItemInventoryRef in the same line,
                                    // so it shares that line's index. The Quantity array is
                                    // indexed without being sized here, so it must already hold a
                                    // slot for every line of the item.
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Convert.ToDecimal parses with the invariant culture.
                                            // Text it cannot parse is swallowed by the empty
                                            // catch, so the slot keeps its earlier value and the
                                            // item is still added.
                                            QBItemInventoryAssemblyListObj.Quantity[index] = Convert.ToDecimal(subChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch {}
                                    }
                                }
                                // Advances once per assembly line even when the line lacks a
                                // reference or a quantity. The skipped slot is then left as it
                                // was, and later lines keep their positions.
                                index++;
                            }

                            // Each DataExtRet carries one custom field, and i is its position
                            // among this item's DataExtRet elements.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.DataExtRet.ToString()))
                            {
                                // Each DataExtRet must contain DataExtName and DataExtValue
                                // children, because SelectSingleNode returns null when the path
                                // finds nothing. An empty name stores neither the name nor the
                                // value but still advances i.
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    QBItemInventoryAssemblyListObj.DataExtName[i] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    // With a non-empty name and an empty value, the name is stored
                                    // and the matching DataExtValue slot keeps whatever it held.
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                        QBItemInventoryAssemblyListObj.DataExtValue[i] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // Advancing on every DataExtRet keeps slot i paired with the i-th
                                // custom field even when some of them are skipped.
                                i++;
                            }
                        }
                        // The object is added only after all of its children have been read, so
                        // the collection never holds a partly filled item from this loop.
                        this.Add(QBItemInventoryAssemblyListObj);
                    }
                    else
                        return null;
                }

                // Runs only after the loop has finished with the live node list from
                // GetElementsByTagName, since emptying the document earlier would change that list
                // during iteration. The cancellation path returns before reaching it.
                outputXMLDocItem.RemoveAll();
            }
            // Returns the collection itself, so the caller sees items from earlier calls as well
            // as those just parsed.
            return this;
        }

        /// <summary>
        /// Queries all assembly items with no date bounds, and inActiveFilter picks the plain list
        /// query or its inactive variant. Parsing, cancellation and return values match the first
        /// overload. ItemInventoryFullName is not sized here, so a new QBItemInventoryAssemblyList
        /// must already provide that array with room for each assembly line.
        /// </summary>
        public Collection<QBItemInventoryAssemblyList> PopulateInventoryAssemblyItemList(String QBFileName, bool inActiveFilter)
        {
            // Plays the role i plays in the first overload: the custom-field slot, reset for each
            // item.
            int k = 0;

            string resp = String.Empty;
            if (!inActiveFilter) //For Active Filter
            {
                // Neither helper takes date arguments, so every assembly item the chosen query
                // returns is parsed.
                resp = QBCommonUtilities.GetListFromQuickBook("ItemInventoryAssemblyQueryRq", QBFileName);
            }
            else //For InActive Filter
            {
                resp = QBCommonUtilities.GetListFromQuickBookForInactive("ItemInventoryAssemblyQueryRq", QBFileName); 
            }

            // Fetched after the query, so the form must be open by the time the QuickBooks
            // response comes back.
            BackgroundWorker Backgroundworker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            
            QBItemInventoryAssemblyList QBItemInventoryAssemblyListObj;
            
            XmlDocument outputXMLDocItem = new XmlDocument();

            if (resp != string.Empty)
            {
                // Malformed response text raises an XmlException here, before XmlFileData is
                // touched.
                outputXMLDocItem.LoadXml(resp);
                XmlFileData = resp;

                foreach (XmlNode oNode in outputXMLDocItem.GetElementsByTagName(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyRet.ToString()))
                {
                    // Reset per item, so each assembly's DataExtName and DataExtValue slots start
                    // at 0.
                    k = 0;
                    // Declared before the cancel check but still once per item, so line slots
                    // restart at 0 for each assembly.
                    int index = 0;
                    if (!Backgroundworker.CancellationPending)
                    {
                        // Unlike the first overload, no ItemInventoryFullName array is created
                        // after this.
                        QBItemInventoryAssemblyListObj = new QBItemInventoryAssemblyList();

                        // Same independent name tests as the first overload; a child that matches
                        // no name is ignored.
                        foreach (XmlNode childNode in oNode.ChildNodes)
                        {
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Name.ToString()))
                                QBItemInventoryAssemblyListObj.Name = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ListID.ToString()))
                                QBItemInventoryAssemblyListObj.ListID = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeCreated.ToString()))
                                QBItemInventoryAssemblyListObj.TimeCreated = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeModified.ToString()))
                                QBItemInventoryAssemblyListObj.TimeModified = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                QBItemInventoryAssemblyListObj.FullName = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BarCodeValue.ToString()))
                                QBItemInventoryAssemblyListObj.BarCodeValue = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IsActive.ToString()))
                                QBItemInventoryAssemblyListObj.IsActive = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ParentRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.ParentRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Sublevel.ToString()))
                                QBItemInventoryAssemblyListObj.Sublevel = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.UnitOfMeasureSetRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.SalesTaxCodeRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesDesc.ToString()))
                                QBItemInventoryAssemblyListObj.SalesDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesPrice.ToString()))
                                QBItemInventoryAssemblyListObj.SalesPrice = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IncomeAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.IncomeAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseDesc.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseCost.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseCost = childNode.InnerText;


                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.COGSAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.COGSAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PrefVendorRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.PrefVendorRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AssetAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.AssetAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BuildPoint.ToString()))
                                QBItemInventoryAssemblyListObj.BuildPoint = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnHand.ToString()))
                                QBItemInventoryAssemblyListObj.QunatityOnHand = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AverageCost.ToString()))
                                QBItemInventoryAssemblyListObj.AverageCost = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnOrder = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnSalesOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnSalesOrder = childNode.InnerText;

                            // The line slot index is shared by the component name and its
                            // quantity, so both arrays must be at least as long as the item's line
                            // count.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyLine.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryRef.ToString()))
                                    {
                                        foreach (XmlNode subChildNode1 in subChildNode.ChildNodes)
                                        {
                                            if (subChildNode1.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                                if (subChildNode1.InnerText.Length > 159)
                                                {
                                                    // Same 159-character cut as the first overload:
                                                    // longer names keep their first 159 characters and
                                                    // then lose surrounding whitespace.
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText.Remove(159, subChildNode1.InnerText.Length - 159).Trim();
                                                }
                                                else
                                                {
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText;
                                                }

                                        }
                                    }
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // As in the first overload, text that fails to parse
                                            // leaves the slot unchanged and the item is still
                                            // added.
                                            QBItemInventoryAssemblyListObj.Quantity[index] = Convert.ToDecimal(subChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch { }
                                    }
                                }
                                // Counts every assembly line, so line N always maps to slot N-1
                                // regardless of what the line contained.
                                index++;
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.DataExtRet.ToString()))
                            {
                                // A DataExtRet missing either child makes the InnerText access
                                // fail, because SelectSingleNode yields null.
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    QBItemInventoryAssemblyListObj.DataExtName[k] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                        QBItemInventoryAssemblyListObj.DataExtValue[k] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // Advances for every DataExtRet, stored or skipped, keeping slot
                                // numbers in step with document order.
                                k++;
                            }
                        }
                        // The item is added only after its children are read, and only if no
                        // cancellation was seen before it started.
                        this.Add(QBItemInventoryAssemblyListObj);
                    }
                    else
                        return null;
                }
                // Skipped when the loop returns null on cancellation, in which case the parsed
                // document is simply dropped with the method.
                outputXMLDocItem.RemoveAll();
            }
            // The same instance comes back, so repeated calls keep growing one collection.
            return this;
        }

        /// <summary>
        /// Date-range query with both bounds as DateTime. It is otherwise the same as the first
        /// overload, which passes the end bound as a string to the same helpers. Like the no-date
        /// overload, it does not size ItemInventoryFullName, so the new object must supply that
        /// array.
        /// </summary>
        public Collection<QBItemInventoryAssemblyList> PopulateInventoryAssemblyItemList(String QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            // Custom-field slot counter for the current item, reset for each assembly.
            int k = 0;

            string resp = String.Empty;
            // inActiveFilter chooses between the by-date helper and its inactive-filter variant,
            // and both receive the same two DateTime bounds.
            if (!inActiveFilter)
            {
                resp = QBCommonUtilities.GetListFromQuickBookByDate("ItemInventoryAssemblyQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                resp = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemInventoryAssemblyQueryRq", QBFileName, FromDate, ToDate);
            }

            // Requires the TransactionImporter form to be open; otherwise the OpenForms lookup
            // yields null and this access throws.
            BackgroundWorker Backgroundworker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            QBItemInventoryAssemblyList QBItemInventoryAssemblyListObj;

            XmlDocument outputXMLDocItem = new XmlDocument();

            // An empty response returns the collection unchanged and leaves XmlFileData holding
            // the previous response.
            if (resp != string.Empty)
            {
                outputXMLDocItem.LoadXml(resp);
                XmlFileData = resp;

                // Ret elements are taken from anywhere in the document, in document order, by
                // exact element name.
                foreach (XmlNode oNode in outputXMLDocItem.GetElementsByTagName(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyRet.ToString()))
                {
                    k = 0;
                    int index = 0;
                    // The worker is polled before each item, so one item is always completed
                    // before cancellation can stop the loop.
                    if (!Backgroundworker.CancellationPending)
                    {
                        QBItemInventoryAssemblyListObj = new QBItemInventoryAssemblyList();

                        // Children are matched by independent name tests; a repeated element
                        // leaves its last value.
                        foreach (XmlNode childNode in oNode.ChildNodes)
                        {
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Name.ToString()))
                                QBItemInventoryAssemblyListObj.Name = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ListID.ToString()))
                                QBItemInventoryAssemblyListObj.ListID = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeCreated.ToString()))
                                QBItemInventoryAssemblyListObj.TimeCreated = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.TimeModified.ToString()))
                                QBItemInventoryAssemblyListObj.TimeModified = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                QBItemInventoryAssemblyListObj.FullName = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BarCodeValue.ToString()))
                                QBItemInventoryAssemblyListObj.BarCodeValue = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IsActive.ToString()))
                                QBItemInventoryAssemblyListObj.IsActive = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ParentRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.ParentRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Sublevel.ToString()))
                                QBItemInventoryAssemblyListObj.Sublevel = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.UnitOfMeasureSetRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.SalesTaxCodeRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesDesc.ToString()))
                                QBItemInventoryAssemblyListObj.SalesDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.SalesPrice.ToString()))
                                QBItemInventoryAssemblyListObj.SalesPrice = childNode.InnerText;

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.IncomeAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.IncomeAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseDesc.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseDesc = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PurchaseCost.ToString()))
                                QBItemInventoryAssemblyListObj.PurchaseCost = childNode.InnerText;


                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.COGSAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.COGSAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.PrefVendorRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.PrefVendorRefFullName = subChildNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AssetAccountRef.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                        QBItemInventoryAssemblyListObj.AssetAccountRefFullName = subChildNode.InnerText;
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.BuildPoint.ToString()))
                                QBItemInventoryAssemblyListObj.BuildPoint = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnHand.ToString()))
                                QBItemInventoryAssemblyListObj.QunatityOnHand = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.AverageCost.ToString()))
                                QBItemInventoryAssemblyListObj.AverageCost = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnOrder = childNode.InnerText;
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.QuantityOnSalesOrder.ToString()))
                                QBItemInventoryAssemblyListObj.QuantityOnSalesOrder = childNode.InnerText;


                            // Each assembly line writes its component name and quantity at the
                            // current index, then the index moves on once.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryAssemblyLine.ToString()))
                            {
                                foreach (XmlNode subChildNode in childNode.ChildNodes)
                                {
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.ItemInventoryRef.ToString()))
                                    {
                                        foreach (XmlNode subChildNode1 in subChildNode.ChildNodes)
                                        {
                                            if (subChildNode1.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.FullName.ToString()))
                                                if (subChildNode1.InnerText.Length > 159)
                                                {
                                                    // Longer than 159 characters: keep the first 159,
                                                    // then Trim. For example, 170 characters become
                                                    // Remove(159, 11) followed by Trim.
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText.Remove(159, subChildNode1.InnerText.Length - 159).Trim();
                                                }
                                                else
                                                {
                                                    QBItemInventoryAssemblyListObj.ItemInventoryFullName[index] = subChildNode1.InnerText;
                                                }

                                        }
                                    }
                                    if (subChildNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Parsed with the invariant culture, so a decimal
                                            // point is expected whatever the machine's regional
                                            // settings are.
                                            QBItemInventoryAssemblyListObj.Quantity[index] = Convert.ToDecimal(subChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        catch { }
                                    }
                                }
                                index++;
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBXmlItemInventoryAssemblyList.DataExtRet.ToString()))
                            {
                                // Stores the custom field only when its name is non-empty; the
                                // slot counter still advances below.
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    QBItemInventoryAssemblyListObj.DataExtName[k] = childNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                        QBItemInventoryAssemblyListObj.DataExtValue[k] = childNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                k++;
                            }
                        }
                        // The collection grows in the same order as the Ret elements in the
                        // response.
                        this.Add(QBItemInventoryAssemblyListObj);
                    }
                    else
                        return null;
                }
                // Clears the parsed document only after the node-list loop is complete.
                outputXMLDocItem.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Returns the raw response text saved by the latest populate call that received a
        /// non-empty response, or String.Empty before any such call. A call that was cancelled
        /// after its response arrived still leaves that text here.
        /// </summary>
        public String GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
