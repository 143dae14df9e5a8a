/*
 * Queries the accounting company file for non-inventory items and turns each ItemNonInventoryRet
 * element of the returned XML into a QBNonInventoryItemList stored in this collection. The three
 * PopulateNonInventoryItemList overloads share one parsing body and differ only in which
 * QBCommonUtilities query they call: by date range or unfiltered, each with an inactive-filter
 * variant chosen by a flag. Every overload keeps the raw response in XmlFileData, which
 * GetXmlFileData hands back afterwards. Each overload also polls the TransactionImporter form's
 * item-loader BackgroundWorker so a cancel request abandons parsing. Items are appended without
 * clearing, so repeated calls on one instance accumulate results.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using TransactionImporter;


namespace Streams
{
    /// <summary>
    /// The collection is its own result container: each populate overload adds parsed items to this
    /// instance and returns it, so the caller receives the same object it called on, not a copy.
    /// </summary>
    public class QBNonInventoryItemListCollection : Collection<QBNonInventoryItemList>
    {
        /// <summary>
        /// Holds the raw XML of the most recent non-empty response. It starts as an empty string
        /// and is replaced only when a query returns text, so a later empty response leaves the
        /// previous value in place.
        /// </summary>
        string XmlFileData = string.Empty;

        /// <summary>
        /// Method to Populate QBNonInventoryItemList Collection
        /// </summary>
        public Collection<QBNonInventoryItemList> PopulateNonInventoryItemList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            // Slot position for the next custom field of the item being parsed; it is reset to 0
            // at the start of every item below.
            int DataValue = 0;

            string OutputXMLStr = string.Empty;
            // When inActiveFilter is false the plain date query runs; when true the
            // inactive-filter variant is called with the same request name, file name and dates.
            // FromDate is a DateTime here while ToDate arrives as a string and is passed on
            // unchanged.
            if (inActiveFilter==false)
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBookByDate("ItemNonInventoryQueryRq", QBFileName, FromDate, ToDate);
            else
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemNonInventoryQueryRq", QBFileName, FromDate, ToDate);
            // Looks up the open form registered under the name TransactionImporter and takes its
            // item-loader worker. This method therefore expects that form to be open and of that
            // type, and the worker's CancellationPending flag is the only cancel signal checked
            // during parsing.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            QBNonInventoryItemList QBNonInventoryItemLists;
            XmlDocument outputXMLDoc = new XmlDocument();
            // An empty response skips parsing entirely and the method returns this unchanged,
            // still holding any items from earlier calls.
            if (OutputXMLStr != string.Empty)
            {
                // LoadXml throws an XmlException on malformed text, which propagates to the caller
                // before any item from this response is added.
                outputXMLDoc.LoadXml(OutputXMLStr);

                // Saved before items are parsed, so GetXmlFileData reflects this response even if
                // parsing is later cancelled.
                XmlFileData = OutputXMLStr;

                // GetElementsByTagName matches the element name at any depth of the response, in
                // document order, so every ItemNonInventoryRet becomes one item wherever it is
                // nested.
                XmlNodeList itemsNodeList = outputXMLDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlNonInventoryItemList.ItemNonInventoryRet.ToString());

                foreach (XmlNode itemNode in itemsNodeList)
                {
                    // Resetting here makes custom-field slots start at 0 for each item; the first
                    // DataExtRet of every item lands in slot 0, not after the previous item's
                    // fields.
                    DataValue = 0;
                    // Cancellation is checked once per item, before parsing it. Items already
                    // added stay in this collection even though the method then returns null.
                    if (!worker.CancellationPending)
                    {
                        // A fresh object per item keeps values from one item out of the next; any
                        // element absent from the XML leaves its property at whatever
                        // QBNonInventoryItemList sets by default.
                        QBNonInventoryItemLists = new QBNonInventoryItemList();

                        // Only direct children are walked. Each is compared by exact,
                        // case-sensitive name against the enum member's text, and elements that
                        // match no branch are ignored.
                        foreach (XmlNode subnode in itemNode.ChildNodes)
                        {

                            // If an element repeats, the later occurrence wins because each branch
                            // simply assigns InnerText over the earlier value.
                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Name.ToString()))
                                QBNonInventoryItemLists.Name = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ListID.ToString()))
                                QBNonInventoryItemLists.ListID = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeCreated.ToString()))
                                QBNonInventoryItemLists.TimeCreated = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeModified.ToString()))
                                QBNonInventoryItemLists.TimeModified = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                QBNonInventoryItemLists.FullName = subnode.InnerText;
                             else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.BarCodeValue.ToString()))
                                QBNonInventoryItemLists.BarCodeValue = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ParentRef.ToString()))
                            {
                                // From the parent reference only its FullName child is kept; any
                                // other child of the reference is skipped.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.ParentRefFullName = data.InnerText;

                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Sublevel.ToString()))
                                QBNonInventoryItemLists.Sublevel = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ManufacturerPartNumber.ToString()))
                                QBNonInventoryItemLists.ManufacturerPartNumber = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.UnitOfMeasureSetRef.ToString()))
                            {
                                // As with ParentRef, the unit-of-measure reference contributes
                                // only its FullName.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.UnitOfMeasureSetRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesTaxCodeRef.ToString()))
                            {
                                // The sales tax code reference is likewise reduced to its
                                // FullName.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.SalesTaxCodeRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesOrPurchase.ToString()))
                            {
                                // The SalesOrPurchase block fills Desc, Price and
                                // AccountRefFullName, which are separate from the SalesAndPurchase
                                // properties below; an item carrying only this block leaves those
                                // other properties untouched.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Desc.ToString()))
                                        QBNonInventoryItemLists.Desc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Price.ToString()))
                                        QBNonInventoryItemLists.Price = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.AccountRef.ToString()))
                                    {
                                        // Third level of nesting: under AccountRef only FullName
                                        // is read.
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.AccountRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesAndPurchase.ToString()))
                            {
                                // The SalesAndPurchase block splits the two sides into distinct
                                // properties: description, price and income account for sales;
                                // description, cost, expense account and preferred vendor for
                                // purchases.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesDesc.ToString()))
                                        QBNonInventoryItemLists.SalesDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesPrice.ToString()))
                                        QBNonInventoryItemLists.SalesPrice = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.IncomeAccountRef.ToString()))
                                    {
                                        // Only the income account's FullName is stored.
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.IncomeAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseDesc.ToString()))
                                        QBNonInventoryItemLists.PurchaseDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseCost.ToString()))
                                        QBNonInventoryItemLists.PurchaseCost = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ExpenseAccountRef.ToString()))
                                    {
                                        // Only the expense account's FullName is stored.
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.ExpenseAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PrefVendorRef.ToString()))
                                    {
                                        // Only the preferred vendor's FullName is stored.
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.PrefVendorRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }
                            // This test is a separate if rather than another else branch, so it is
                            // evaluated for every child. Its element name comes from the
                            // QBXmlItemList enum rather than QBXmlNonInventoryItemList.
                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                            {
                                // Each DataExtRet is expected to contain DataExtName and
                                // DataExtValue children, since InnerText is read straight from the
                                // SelectSingleNode result. A blank name means neither slot is
                                // written for this field.
                                if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // Name and value share the index DataValue, so DataExtName and
                                    // DataExtValue stay aligned field by field.
                                    QBNonInventoryItemLists.DataExtName[DataValue] = subnode.SelectSingleNode("./DataExtName").InnerText;
                                    // A named field with a blank value keeps its name, while the
                                    // value slot at the same index is left as it was.
                                    if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        QBNonInventoryItemLists.DataExtValue[DataValue] = subnode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // The index advances even when the name is blank, so slots follow
                                // DataExtRet order: with three DataExtRet children whose second
                                // name is empty, slots 0 and 2 are filled and slot 1 is left
                                // untouched.
                                DataValue++;
                            }


                        }
                        // The item is added only after all its children are read, so an exception
                        // while reading a child means that item never enters the collection.
                        this.Add(QBNonInventoryItemLists);
                      
                    }
                    else
                    {
                        // Returning null signals cancellation to the caller; the XmlDocument is
                        // not cleared on this path.
                        return null;
                    }

                    

                }
                // RemoveAll drops the parsed nodes once every item is built; the raw text stays
                // available through XmlFileData.
                outputXMLDoc.RemoveAll();
              
            }

            // Returns this instance, holding the items from this call plus any added by earlier
            // calls.
            return this;

        }

        /// <summary>
        /// Method to Populate QBNonInventoryItemList Collection
        /// </summary>
        public Collection<QBNonInventoryItemList> PopulateNonInventoryItemList(string QBFileName,bool inActiveFilter)
        {
            // Same parse as the date overloads but with no date filter; the custom-field index
            // again restarts at 0 for every item.
            int DataValue = 0;

            string OutputXMLStr = string.Empty;
            // inActiveFilter picks between the unfiltered query and its inactive variant; both
            // receive only the request name and the file name.
            if(inActiveFilter==false)
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBook("ItemNonInventoryQueryRq", QBFileName);
            else
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBookForInactive("ItemNonInventoryQueryRq", QBFileName);
            // Requires the TransactionImporter form to be open, exactly as the date overloads do.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            QBNonInventoryItemList QBNonInventoryItemLists;
            XmlDocument outputXMLDoc = new XmlDocument();
            // An empty string short-circuits to returning this with whatever it already held, and
            // XmlFileData keeps its earlier value.
            if (OutputXMLStr != string.Empty)
            {
                outputXMLDoc.LoadXml(OutputXMLStr);
                // Stored before parsing begins, so the raw text is available through
                // GetXmlFileData even after a cancelled run.
                XmlFileData = OutputXMLStr;
                // Matches ItemNonInventoryRet at any depth, in document order.
                XmlNodeList itemsNodeList = outputXMLDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlNonInventoryItemList.ItemNonInventoryRet.ToString());

                foreach (XmlNode itemNode in itemsNodeList)
                {
                    DataValue = 0;
                    // Checked per item; a cancel between items returns null but leaves the items
                    // parsed so far in this collection.
                    if (!worker.CancellationPending)
                    {
                        QBNonInventoryItemLists = new QBNonInventoryItemList();

                        // The field mapping below matches the first overload branch for branch, so
                        // a change to one branch needs the same change in all three overloads.
                        foreach (XmlNode subnode in itemNode.ChildNodes)
                        {

                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Name.ToString()))
                                QBNonInventoryItemLists.Name = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ListID.ToString()))
                                QBNonInventoryItemLists.ListID = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeCreated.ToString()))
                                QBNonInventoryItemLists.TimeCreated = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeModified.ToString()))
                                QBNonInventoryItemLists.TimeModified = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                QBNonInventoryItemLists.FullName = subnode.InnerText;
                             else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.BarCodeValue.ToString()))
                                QBNonInventoryItemLists.BarCodeValue = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ParentRef.ToString()))
                            {
                                // Only the parent reference's FullName is kept.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.ParentRefFullName = data.InnerText;

                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Sublevel.ToString()))
                                QBNonInventoryItemLists.Sublevel = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ManufacturerPartNumber.ToString()))
                                QBNonInventoryItemLists.ManufacturerPartNumber = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.UnitOfMeasureSetRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.SalesTaxCodeRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesOrPurchase.ToString()))
                            {
                                // Single-sided pricing block mapped to Desc, Price and
                                // AccountRefFullName.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Desc.ToString()))
                                        QBNonInventoryItemLists.Desc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Price.ToString()))
                                        QBNonInventoryItemLists.Price = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.AccountRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesAndPurchase.ToString()))
                            {
                                // Two-sided block: sales and purchase values are stored
                                // separately, including income and expense account names and the
                                // preferred vendor's FullName.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesDesc.ToString()))
                                        QBNonInventoryItemLists.SalesDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesPrice.ToString()))
                                        QBNonInventoryItemLists.SalesPrice = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.IncomeAccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.IncomeAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseDesc.ToString()))
                                        QBNonInventoryItemLists.PurchaseDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseCost.ToString()))
                                        QBNonInventoryItemLists.PurchaseCost = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ExpenseAccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.ExpenseAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PrefVendorRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.PrefVendorRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }

                            // Runs for every child regardless of the chain above; with two
                            // DataExtRet children the item gets slots 0 and 1.
                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                            {
                                // A blank DataExtName leaves both slots at this index unwritten,
                                // and the DataExtName and DataExtValue children are read without a
                                // presence check.
                                if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    QBNonInventoryItemLists.DataExtName[DataValue] = subnode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        QBNonInventoryItemLists.DataExtValue[DataValue] = subnode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Counting every DataExtRet, named or not, keeps each slot number
                                // equal to the field's position among the item's DataExtRet
                                // elements.
                                DataValue++;
                            }
                        }
                        // Added only after all of its children have been read.
                        this.Add(QBNonInventoryItemLists);
                    }
                    else
                    {
                        // Null tells the caller the load was cancelled, even though earlier items
                        // remain in this collection.
                        return null;
                    }

                  
                }
                // Clears the document after a full pass; this step is skipped when cancellation
                // returns early.
                outputXMLDoc.RemoveAll();

            }

            // Returns the collection itself, so the caller's reference and this instance are the
            // same object.
            return this;

        }
        /// <summary>
        /// Date-range overload taking both bounds as DateTime. Apart from the type of ToDate it
        /// mirrors the first overload, including the inactive-filter switch, per-item cancel check
        /// and custom-field indexing.
        /// </summary>
        public Collection<QBNonInventoryItemList> PopulateNonInventoryItemList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            int DataValue = 0;

            string OutputXMLStr = string.Empty;
            // Both branches pass the same DateTime bounds; which query runs depends only on
            // inActiveFilter.
            if(inActiveFilter==false)
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBookByDate("ItemNonInventoryQueryRq", QBFileName, FromDate, ToDate);
            else
            OutputXMLStr = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemNonInventoryQueryRq", QBFileName, FromDate, ToDate);
            // Expects the TransactionImporter form to be open so its item-loader worker can be
            // polled for cancellation.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            QBNonInventoryItemList QBNonInventoryItemLists;
            XmlDocument outputXMLDoc = new XmlDocument();
            // No response text means no parsing and no change to XmlFileData.
            if (OutputXMLStr != string.Empty)
            {
                outputXMLDoc.LoadXml(OutputXMLStr);
                // Overwrites any XML kept from earlier calls on this instance.
                XmlFileData = OutputXMLStr;
                // Every ItemNonInventoryRet, at any depth, becomes one item.
                XmlNodeList itemsNodeList = outputXMLDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlNonInventoryItemList.ItemNonInventoryRet.ToString());

                foreach (XmlNode itemNode in itemsNodeList)
                {
                    // Custom-field slots restart at 0 for each item.
                    DataValue = 0;
                    // A pending cancel stops parsing before the next item and returns null.
                    if (!worker.CancellationPending)
                    {
                        QBNonInventoryItemLists = new QBNonInventoryItemList();

                        // Direct children only, compared case-sensitively by exact name.
                        foreach (XmlNode subnode in itemNode.ChildNodes)
                        {

                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Name.ToString()))
                                QBNonInventoryItemLists.Name = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ListID.ToString()))
                                QBNonInventoryItemLists.ListID = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeCreated.ToString()))
                                QBNonInventoryItemLists.TimeCreated = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.TimeModified.ToString()))
                                QBNonInventoryItemLists.TimeModified = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                QBNonInventoryItemLists.FullName = subnode.InnerText;
                             else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.BarCodeValue.ToString()))
                                QBNonInventoryItemLists.BarCodeValue = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ParentRef.ToString()))
                            {
                                // Only FullName from the parent reference is kept.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.ParentRefFullName = data.InnerText;

                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Sublevel.ToString()))
                                QBNonInventoryItemLists.Sublevel = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ManufacturerPartNumber.ToString()))
                                QBNonInventoryItemLists.ManufacturerPartNumber = subnode.InnerText;
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.UnitOfMeasureSetRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                        QBNonInventoryItemLists.SalesTaxCodeRefFullName = data.InnerText;


                                }
                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesOrPurchase.ToString()))
                            {
                                // Single-sided block filling Desc, Price and AccountRefFullName.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Desc.ToString()))
                                        QBNonInventoryItemLists.Desc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.Price.ToString()))
                                        QBNonInventoryItemLists.Price = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.AccountRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }
                            else if (subnode.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesAndPurchase.ToString()))
                            {
                                // Two-sided block filling the separate sales and purchase
                                // properties.
                                foreach (XmlNode data in subnode.ChildNodes)
                                {

                                    if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesDesc.ToString()))
                                        QBNonInventoryItemLists.SalesDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.SalesPrice.ToString()))
                                        QBNonInventoryItemLists.SalesPrice = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.IncomeAccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.IncomeAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseDesc.ToString()))
                                        QBNonInventoryItemLists.PurchaseDesc = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PurchaseCost.ToString()))
                                        QBNonInventoryItemLists.PurchaseCost = data.InnerText;
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.ExpenseAccountRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.ExpenseAccountRefFullName = d.InnerText;


                                        }
                                    }
                                    else if (data.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.PrefVendorRef.ToString()))
                                    {
                                        foreach (XmlNode d in data.ChildNodes)
                                        {

                                            if (d.Name.Equals(DataProcessingBlocks.QBXmlNonInventoryItemList.FullName.ToString()))
                                                QBNonInventoryItemLists.PrefVendorRefFullName = d.InnerText;


                                        }
                                    }
                                }

                            }

                            // As in the other overloads, the index counts every DataExtRet child
                            // of the current item.
                            if (subnode.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                            {
                                // A blank DataExtName skips both writes at this index.
                                if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    QBNonInventoryItemLists.DataExtName[DataValue] = subnode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(subnode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        QBNonInventoryItemLists.DataExtValue[DataValue] = subnode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // For example, an item whose DataExtRet names are A, empty and C
                                // stores them at slots 0 and 2, leaving slot 1 untouched.
                                DataValue++;
                            }


                        }
                        // The item enters the collection only after every child is processed.
                        this.Add(QBNonInventoryItemLists);

                    }
                    else
                    {
                        // Null marks cancellation; items already added remain.
                        return null;
                    }

                }
                // Clears the parsed document after a complete pass.
                outputXMLDoc.RemoveAll();

            }

            // Returns this instance with all accumulated items.
            return this;

        }
        /// <summary>
        /// To get data of XmlFileData
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns the raw text of the last non-empty response from any populate overload on
            // this instance, or an empty string if none has arrived yet.
            return XmlFileData;

        }
    }
}
