/*
 * Pulls item records out of QuickBooks qbXML responses and turns them into either dropdown name
 * lists or a collection of QBItemList objects. GetAllItemsList requests every item and reads the
 * service, inventory, non-inventory and other-charge nodes in that order. Each set goes to
 * GetItemList for plain names and to a per-kind builder that appends a kind label. The labelled
 * lists are kept in the fields and published, with a leading "<None>", on the shared
 * CommonUtilities instance. The three PopulateItemList overloads query inventory items only, map
 * each ItemInventoryRet onto a new QBItemList added to this collection, and keep the raw response
 * for GetXmlFileData. Every loop checks the loader BackgroundWorker on the open
 * TransactionImporter form, so that form must exist before any of these methods run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

namespace Streams
{
   /// <summary>
   /// Collection of QBItemList objects that the PopulateItemList overloads fill in place and
   /// return; the string-list fields beside it belong to the dropdown path through GetAllItemsList.
   /// </summary>
   public class QBItemListCollection : Collection<QBItemList>
   {
        /// <summary>
        /// Labelled service names; starts empty and is replaced by the list built in the latest
        /// GetAllItemsList call that received a non-empty response.
        /// </summary>
        private System.Collections.Generic.List<string> serviceItemList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Labelled inventory-part names, replaced in the same way by GetAllItemsList.
        /// </summary>
        private System.Collections.Generic.List<string> inventoryItemList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Labelled non-inventory-part names, replaced in the same way by GetAllItemsList.
        /// </summary>
        private System.Collections.Generic.List<string> nonInventoryItemList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Labelled other-charge names, replaced in the same way by GetAllItemsList.
        /// </summary>
        private System.Collections.Generic.List<string> otherItemList = new System.Collections.Generic.List<string>();


        /// <summary>
        /// Get all Item List for Dropdown
        /// </summary>
        private System.Collections.Generic.List<string> GetItemList(BackgroundWorker bkWorker, XmlNodeList ItemNodeList, System.Collections.Generic.List<string> itemList)
        {
            // Walks each node in the given list and collects the text of its direct FullName child
            // into itemList, which is updated in place and also returned, so callers can thread
            // one list through several node lists.
            foreach (XmlNode ItemNode in ItemNodeList)
            {
                // Once cancellation is pending, the remaining nodes are skipped without leaving
                // the loop, so the list returned holds only the names gathered before the flag was
                // set.
                if (!bkWorker.CancellationPending)
                {
                    QBItemList bm = new QBItemList();
                    foreach (XmlNode ItemNodeChildList in ItemNode.ChildNodes)
                    {
                        // Only direct children of the item node are checked; a FullName nested
                        // inside a reference element such as ParentRef is a grandchild and is not
                        // picked up here.
                        if (ItemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            // Duplicate names are dropped, so a name found under two item kinds
                            // appears once; service "Labor" followed by inventory "Labor" leaves a
                            // single "Labor" entry.
                            if (!itemList.Contains(ItemNodeChildList.InnerText))
                            {
                                itemList.Add(ItemNodeChildList.InnerText);
                            }
                        }
                    }
                }

            }
            // Returns the same list instance that was passed in, now holding any newly found
            // names.
            return itemList;
        }

        /// <summary>
        /// Builds the service entries for the combined dropdown with the same walk and cancellation
        /// handling as GetItemList, but stores each name with a kind label appended.
        /// </summary>
        private System.Collections.Generic.List<string> GetServiceItemList(BackgroundWorker bkWorker, XmlNodeList ItemNodeList, System.Collections.Generic.List<string> itemList)
        {
            foreach (XmlNode ItemNode in ItemNodeList)
            {
                if (!bkWorker.CancellationPending)
                {
                    QBItemList bm = new QBItemList();
                    foreach (XmlNode ItemNodeChildList in ItemNode.ChildNodes)
                    {
                        if (ItemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            if (!itemList.Contains(ItemNodeChildList.InnerText))
                            {
                                // With a FullName of "Labor" the stored entry is "Labor     :
                                // Service", five spaces on each side of the colon, so the combined
                                // list shows the kind beside each name.
                                string ItemValue = ItemNodeChildList.InnerText + "     :     Service";
                                itemList.Add(ItemValue);
                                
                            }

                        }
                    }
                }

            }
            // Returns the caller's list, now extended with the labelled service names.
            return itemList;
        }

        /// <summary>
        /// Same walk as GetServiceItemList, applied to the ItemInventoryRet nodes and labelling
        /// each name as an inventory part.
        /// </summary>
        private System.Collections.Generic.List<string> GetInventoryItemList(BackgroundWorker bkWorker, XmlNodeList ItemNodeList, System.Collections.Generic.List<string> itemList)
        {
            foreach (XmlNode ItemNode in ItemNodeList)
            {
                if (!bkWorker.CancellationPending)
                {
                    QBItemList bm = new QBItemList();
                    foreach (XmlNode ItemNodeChildList in ItemNode.ChildNodes)
                    {
                        if (ItemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            if (!itemList.Contains(ItemNodeChildList.InnerText))
                            {
                                // For a FullName "Widget" this stores "Widget     :     Inventory
                                // Part".
                                string ItemValue = ItemNodeChildList.InnerText + "     :     Inventory Part" ;
                                itemList.Add(ItemValue);
                            }
                        }
                    }
                }

            }
            return itemList;
        }

        /// <summary>
        /// Same walk again, applied to the ItemNonInventoryRet nodes and labelling each name as a
        /// non-inventory part.
        /// </summary>
        private System.Collections.Generic.List<string> GetNonInventoryItemList(BackgroundWorker bkWorker, XmlNodeList ItemNodeList, System.Collections.Generic.List<string> itemList)
        {
            foreach (XmlNode ItemNode in ItemNodeList)
            {
                if (!bkWorker.CancellationPending)
                {
                    QBItemList bm = new QBItemList();
                    foreach (XmlNode ItemNodeChildList in ItemNode.ChildNodes)
                    {
                        if (ItemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            if (!itemList.Contains(ItemNodeChildList.InnerText))
                            {
                                // For a FullName "Box" this stores "Box     :     Non-inventory
                                // Part".
                                string ItemValue = ItemNodeChildList.InnerText + "     :     Non-inventory Part";
                                itemList.Add(ItemValue);

                            }
                        }
                    }
                }

            }
            return itemList;
        }

        /// <summary>
        /// Same walk again, applied to the ItemOtherChargeRet nodes and labelling each name as an
        /// other charge.
        /// </summary>
        private System.Collections.Generic.List<string> GetOtherItemList(BackgroundWorker bkWorker, XmlNodeList ItemNodeList, System.Collections.Generic.List<string> itemList)
        {
            foreach (XmlNode ItemNode in ItemNodeList)
            {
                if (!bkWorker.CancellationPending)
                {
                    QBItemList bm = new QBItemList();
                    foreach (XmlNode ItemNodeChildList in ItemNode.ChildNodes)
                    {
                        if (ItemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            if (!itemList.Contains(ItemNodeChildList.InnerText))
                            {
                                // For a FullName "Freight" this stores "Freight     :     Other
                                // Charge".
                                string ItemValue = ItemNodeChildList.InnerText + "     :     Other Charge";
                                itemList.Add(ItemValue);

                            }
                        }
                    }
                }

            }
            return itemList;
        }

        /// <summary>
        /// Raw response text from the latest PopulateItemList call that received a non-empty
        /// response; it stays empty until then and is read back through GetXmlFileData.
        /// </summary>
        private string XmlFileData = string.Empty;


        /// <summary>
        /// Get all Item List for Dropdown 
        /// </summary>
        public System.Collections.Generic.List<string> GetAllItemsList(string QBFileName)
        {
            // Sends an ItemQueryRq for the named company file through QBCommonUtilities; the reply
            // is parsed below as XML unless it is empty or null.
            string response = QBCommonUtilities.GetListFromQuickBook("ItemQueryRq", QBFileName);

            System.Collections.Generic.List<string> itemlists = new System.Collections.Generic.List<string>();
            // These locals share the field names and shadow them; the per-kind builders fill these
            // fresh lists, and the results are then assigned to the fields, replacing whatever an
            // earlier call left there.
            System.Collections.Generic.List<string> serviceItemList = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> inventoryItemList = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> nonInventoryItemList = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> otherItemList = new System.Collections.Generic.List<string>();
            XmlDocument getAllDataDoc = new XmlDocument();

            // On an empty or null response the method returns an empty list before touching the
            // shared CommonUtilities values, so a combined list stored by an earlier call stays in
            // place.
            if (response == string.Empty || response == null)
            {
                return itemlists;

            }

            getAllDataDoc.LoadXml(response);
            // The cast needs the TransactionImporter form to be open; its
            // backgroundWorkerQBItemLoader is the worker whose cancellation flag every builder
            // checks.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // GetElementsByTagName matches at any depth in the response, so every ItemServiceRet
            // element is found wherever it sits.
            XmlNodeList ServiceItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemServiceRet.ToString());
            // Every node list passes through GetItemList with the same itemlists instance, so
            // plain names from all four kinds land in one deduplicated list in service, inventory,
            // non-inventory, other-charge order.
            itemlists = this.GetItemList(bkWorker, ServiceItemNodeList, itemlists);
            // The builder receives the local list and returns it, so after this line the field
            // refers to that same new list.
            this.serviceItemList = this.GetServiceItemList(bkWorker, ServiceItemNodeList, serviceItemList);


            XmlNodeList InventoryItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemInventoryRet.ToString());
            itemlists = this.GetItemList(bkWorker, InventoryItemNodeList, itemlists);
           // Inventory parts are read second, so in the combined list they follow all service
           // entries.
           this.inventoryItemList= this.GetInventoryItemList(bkWorker, InventoryItemNodeList, inventoryItemList);

            XmlNodeList NonInventoryItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemNonInventoryRet.ToString());
            itemlists = this.GetItemList(bkWorker, NonInventoryItemNodeList, itemlists);
            this.nonInventoryItemList = this.GetNonInventoryItemList(bkWorker, NonInventoryItemNodeList, nonInventoryItemList);

            // Other charges are the last kind read; item kinds under any tag other than these four
            // are not included in either list.
            XmlNodeList OtherItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemOtherChargeRet.ToString());
            itemlists = this.GetItemList(bkWorker, OtherItemNodeList, itemlists);
            this.otherItemList = this.GetOtherItemList(bkWorker, OtherItemNodeList, otherItemList);

            // Concatenates the labelled lists in kind order and then puts "<None>" at index 0;
            // with one service "A" and one inventory part "B" the result is "<None>", "A     :
            // Service", "B     :     Inventory Part".
            System.Collections.Generic.List<string> CombinedItemList = new System.Collections.Generic.List<string>();
            CombinedItemList.AddRange(this.serviceItemList);
            CombinedItemList.AddRange(this.inventoryItemList);
            CombinedItemList.AddRange(this.nonInventoryItemList);
            CombinedItemList.AddRange(this.otherItemList);
            CombinedItemList.Insert(0, "<None>");
            // Stores the combined list on the shared CommonUtilities instance, replacing the
            // previous one, so other code reads it from there rather than from this method's
            // return value.
            DataProcessingBlocks.CommonUtilities.GetInstance().CombinedItemList = CombinedItemList;
            // A new, empty 100 by 2 string array is created and stored on the same shared instance
            // on every call, replacing any earlier array.
            string[,] CombinedItemListArray= new string[100, 2];
            DataProcessingBlocks.CommonUtilities.GetInstance().CombinedItemListArray = CombinedItemListArray;

           // Returns the plain, unlabelled names, which differ from the labelled combined list
           // stored above and do not start with "<None>".
           return itemlists;
        }

        /// <summary>
        ///  A collection of Item objects
        /// </summary>
        public System.Collections.ObjectModel.Collection<QBItemList> PopulateItemList(string QBFileName, DateTime FromDate, string ToDate,bool inActiveFilter)
        {
            // Slot in bm.DataExtName and bm.DataExtValue for the next custom field; it is reset to
            // 0 for each item node.
            Int32 customFieldIndex = 0;
            string response = string.Empty; 

           // The flag only chooses which QBCommonUtilities helper is called; both send
           // ItemInventoryQueryRq with the same file name and bounds, FromDate as a DateTime and
           // ToDate as the string given.
           if(!inActiveFilter)
                 {
                         response = QBCommonUtilities.GetListFromQuickBookByDate("ItemInventoryQueryRq", QBFileName, FromDate, ToDate);
                 }
            else
                {
                     response = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemInventoryQueryRq", QBFileName, FromDate, ToDate);
                }
          

            // Requires the TransactionImporter form to be open; its loader worker's cancellation
            // flag is checked before each item is mapped.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemList bm;
            XmlDocument getAllDataDoc = new XmlDocument();
            // Only a non-empty response is parsed; otherwise nothing is added and the collection
            // is returned with whatever it already held.
            if (response != string.Empty)
            {
                getAllDataDoc.LoadXml(response);
                // Keeps the raw text so GetXmlFileData can return it once this call is done.
                XmlFileData = response;
                // Only ItemInventoryRet elements are mapped, matching the inventory query sent
                // above.
                XmlNodeList ItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemInventoryRet.ToString());
                foreach (XmlNode itemNode in ItemNodeList)
                {
                    // Restarting at 0 makes each item's custom fields fill its own arrays from the
                    // first slot.
                    customFieldIndex = 0;
                // When cancellation is pending the method returns null at once; items added before
                // that point stay in this collection.
                if (!bkWorker.CancellationPending)
                {
                    // A fresh QBItemList for each inventory node; properties whose tags are absent
                    // keep whatever values QBItemList starts with.
                    bm = new QBItemList();
                    foreach (XmlNode itemNodeChildList in itemNode.ChildNodes)
                    {
                      
                        // Each direct child is tested against every tag in turn; the checks are
                        // independent ifs, so a tag that appears twice leaves the later value.
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Name.ToString()))
                        {
                            bm.Name = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.BarCodeValue.ToString()))
                        {
                            bm.BarCodeValue = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ListID.ToString()))
                        {
                            bm.ListId = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeCreated.ToString()))
                        {
                            bm.TimeCreated = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeModified.ToString()))
                        {
                            bm.TimeModified = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                        {
                            bm.FullName = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesDesc.ToString()))
                        {
                            bm.SalesDesc = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesPrice.ToString()))
                        {
                            bm.SalesPrice = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseDesc.ToString()))
                        {
                            bm.PurchaseDesc = itemNodeChildList.InnerText;
                        }
                        // The text of the Sublevel tag is stored in SublevelFullName.
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Sublevel.ToString()))
                        {
                            bm.SublevelFullName = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseCost.ToString()))
                        {
                            bm.PurchaseCost = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ReorderPoint.ToString()))
                        {
                            bm.ReorderPoint = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnHand.ToString()))
                        {
                            bm.QuantityOnHand = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AverageCost.ToString()))
                        {
                            bm.AverageCost = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnOrder.ToString()))
                        {
                            bm.QuantityOnOrder = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnSalesOrder.ToString()))
                        {
                            bm.QuantityOnSalesOrder = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IsActive.ToString()))
                        {
                            bm.IsActive = itemNodeChildList.InnerText;
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ManufacturerPartNumber.ToString()))
                        {
                            bm.ManufacturerPartNumber = itemNodeChildList.InnerText;
                        }

                        // Reference elements carry their name in a nested FullName child, so these
                        // blocks look one level deeper and copy that text; a reference without a
                        // FullName child leaves the property unset.
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.UnitOfMeasureSetRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.UnitOfMeasureSetRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ParentRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.ParentRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.SalesTaxCodeRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IncomeAccountRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.IncomeAccountRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.COGSAccountRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.COGSAccountRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PrefVendorRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.PrefVendorRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AssetAccountRef.ToString()))
                        {
                            foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                            {
                                if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                {
                                    bm.AssetAccountRefFullName = itemNodeChild.InnerText;
                                }
                            }
                        }

                        // Each DataExtRet holds one custom field; the name is stored only when its
                        // DataExtName text is non-empty, and the value only when the name was
                        // stored and its DataExtValue text is non-empty.
                        if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                        {
                            if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtName").InnerText))
                            {
                                bm.DataExtName[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText))
                                    bm.DataExtValue[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText;
                            }
                            // The index advances for every DataExtRet, even one whose name was
                            // empty, so slots follow element order: if the first is unnamed and
                            // the second named, slot 0 stays untouched and the second lands in
                            // slot 1.
                            customFieldIndex++;
                        }
                    }
                    // Items are appended to this collection itself; nothing clears it first, so
                    // repeated calls on one instance accumulate items.
                    this.Add(bm);
                  }
                  else { return null; }
                  }
                // Clears the parsed document's nodes once every item has been read.
                getAllDataDoc.RemoveAll();
            }
            // Returns this same collection, not a copy, holding earlier items followed by those
            // from this call.
            return this;

        }


      /// <summary>
      /// A collection of Item objects
      /// </summary>
        public System.Collections.ObjectModel.Collection<QBItemList> PopulateItemList(string QBFileName, bool inActiveFilter)
        {
            // Same index rule as the date-range overloads: it restarts at 0 for each item and
            // counts every DataExtRet.
            Int32 customFieldIndex = 0;
            string response = string.Empty;

            // No date bounds here; the flag picks GetListFromQuickBookForInactive over
            // GetListFromQuickBook for the same ItemInventoryQueryRq.
            if (!inActiveFilter)
            {
                 response = QBCommonUtilities.GetListFromQuickBook("ItemInventoryQueryRq", QBFileName);
            }
            else
            {
                 response = QBCommonUtilities.GetListFromQuickBookForInactive("ItemInventoryQueryRq", QBFileName);
            }
               

            // Needs the TransactionImporter form to be open; its loader worker supplies the
            // cancellation flag checked per item.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemList bm;
            XmlDocument getAllDataDoc = new XmlDocument();
            // An empty response leaves both the collection and XmlFileData unchanged.
            if (response != string.Empty)
            {
                getAllDataDoc.LoadXml(response);
                // Saved before mapping, so XmlFileData holds this response even if the loop then
                // returns null on cancellation.
                XmlFileData = response;
                XmlNodeList ItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemInventoryRet.ToString());
                foreach (XmlNode itemNode in ItemNodeList)
                {
                    customFieldIndex = 0;
                    // On cancellation this returns null immediately, and the items already added
                    // stay in the collection.
                    if (!bkWorker.CancellationPending)
                    {
                        bm = new QBItemList();
                        foreach (XmlNode itemNodeChildList in itemNode.ChildNodes)
                        {

                            // The tag-to-property mapping matches the other two overloads line for
                            // line, so a change to one property's handling has to be made in all
                            // three.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Name.ToString()))
                            {
                                bm.Name = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.BarCodeValue.ToString()))
                            {
                                bm.BarCodeValue = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ListID.ToString()))
                            {
                                bm.ListId = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeCreated.ToString()))
                            {
                                bm.TimeCreated = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeModified.ToString()))
                            {
                                bm.TimeModified = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                            {
                                bm.FullName = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesDesc.ToString()))
                            {
                                bm.SalesDesc = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesPrice.ToString()))
                            {
                                bm.SalesPrice = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseDesc.ToString()))
                            {
                                bm.PurchaseDesc = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Sublevel.ToString()))
                            {
                                bm.SublevelFullName = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseCost.ToString()))
                            {
                                bm.PurchaseCost = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ReorderPoint.ToString()))
                            {
                                bm.ReorderPoint = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnHand.ToString()))
                            {
                                bm.QuantityOnHand = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AverageCost.ToString()))
                            {
                                bm.AverageCost = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnOrder.ToString()))
                            {
                                bm.QuantityOnOrder = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnSalesOrder.ToString()))
                            {
                                bm.QuantityOnSalesOrder = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IsActive.ToString()))
                            {
                                bm.IsActive = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ManufacturerPartNumber.ToString()))
                            {
                                bm.ManufacturerPartNumber = itemNodeChildList.InnerText;
                            }

                            // Only the FullName inside each reference is kept; any other child of
                            // the reference element is ignored.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.UnitOfMeasureSetRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ParentRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.ParentRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.SalesTaxCodeRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IncomeAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.IncomeAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.COGSAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.COGSAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PrefVendorRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.PrefVendorRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AssetAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.AssetAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }

                            // Custom fields go into parallel arrays at the same index, so
                            // DataExtName[i] and DataExtValue[i] describe one field.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    bm.DataExtName[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText))
                                        bm.DataExtValue[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // Incremented after every DataExtRet, so the n-th DataExtRet of an
                                // item always uses slot n-1.
                                customFieldIndex++;
                            }
                        }
                        // Adds the finished item to this collection; earlier contents are kept.
                        this.Add(bm);
                    }
                    else { return null; }
                }
                // Empties the document's nodes after the loop, once all items have been mapped.
                getAllDataDoc.RemoveAll();
            }
            // Returns this collection itself with the new items appended.
            return this;

        }

        /// <summary>
        /// A collection of Item objects
        /// </summary>
        public System.Collections.ObjectModel.Collection<QBItemList> PopulateItemList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            // Slot for the next custom field of the current item, reset per item below.
            Int32 customFieldIndex = 0;
            string response = string.Empty;

            // Takes ToDate as a DateTime instead of a string; otherwise the choice of query helper
            // matches the first overload.
            if (!inActiveFilter)
            {
                response = QBCommonUtilities.GetListFromQuickBookByDate("ItemInventoryQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                response = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemInventoryQueryRq", QBFileName, FromDate, ToDate);
            }


            // The TransactionImporter form must be open for this cast; its loader worker's
            // cancellation flag stops the mapping.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemList bm;
            XmlDocument getAllDataDoc = new XmlDocument();
            // On an empty response nothing is parsed and XmlFileData keeps its earlier value.
            if (response != string.Empty)
            {
                getAllDataDoc.LoadXml(response);
                // Raw text is saved for GetXmlFileData before any items are mapped.
                XmlFileData = response;
                XmlNodeList ItemNodeList = getAllDataDoc.GetElementsByTagName(DataProcessingBlocks.QBXmlItemList.ItemInventoryRet.ToString());
                foreach (XmlNode itemNode in ItemNodeList)
                {
                    // customFieldIndex restarts at 0 so each item's custom fields fill its own
                    // arrays from the first slot.
                    customFieldIndex = 0;
                    // Returns null as soon as cancellation is pending, leaving any items added so
                    // far in the collection.
                    if (!bkWorker.CancellationPending)
                    {
                        bm = new QBItemList();
                        foreach (XmlNode itemNodeChildList in itemNode.ChildNodes)
                        {

                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Name.ToString()))
                            {
                                bm.Name = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.BarCodeValue.ToString()))
                            {
                                bm.BarCodeValue = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ListID.ToString()))
                            {
                                bm.ListId = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeCreated.ToString()))
                            {
                                bm.TimeCreated = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.TimeModified.ToString()))
                            {
                                bm.TimeModified = itemNodeChildList.InnerText;
                            }
                            // This FullName is the item node's own direct child; FullName elements
                            // inside reference elements are handled separately below and go to the
                            // RefFullName properties.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                            {
                                bm.FullName = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesDesc.ToString()))
                            {
                                bm.SalesDesc = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesPrice.ToString()))
                            {
                                bm.SalesPrice = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseDesc.ToString()))
                            {
                                bm.PurchaseDesc = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.Sublevel.ToString()))
                            {
                                bm.SublevelFullName = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PurchaseCost.ToString()))
                            {
                                bm.PurchaseCost = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ReorderPoint.ToString()))
                            {
                                bm.ReorderPoint = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnHand.ToString()))
                            {
                                bm.QuantityOnHand = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AverageCost.ToString()))
                            {
                                bm.AverageCost = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnOrder.ToString()))
                            {
                                bm.QuantityOnOrder = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.QuantityOnSalesOrder.ToString()))
                            {
                                bm.QuantityOnSalesOrder = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IsActive.ToString()))
                            {
                                bm.IsActive = itemNodeChildList.InnerText;
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ManufacturerPartNumber.ToString()))
                            {
                                bm.ManufacturerPartNumber = itemNodeChildList.InnerText;
                            }

                            // Nested FullName text of each reference element is copied into the
                            // matching RefFullName property.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.UnitOfMeasureSetRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.ParentRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.ParentRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.SalesTaxCodeRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.IncomeAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.IncomeAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.COGSAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.COGSAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.PrefVendorRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.PrefVendorRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.AssetAccountRef.ToString()))
                            {
                                foreach (XmlNode itemNodeChild in itemNodeChildList.ChildNodes)
                                {
                                    if (itemNodeChild.Name.Equals(DataProcessingBlocks.QBXmlItemList.FullName.ToString()))
                                    {
                                        bm.AssetAccountRefFullName = itemNodeChild.InnerText;
                                    }
                                }
                            }

                            // A DataExtRet with an empty name stores nothing but still consumes a
                            // slot, as the increment below shows.
                            if (itemNodeChildList.Name.Equals(DataProcessingBlocks.QBXmlItemList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    bm.DataExtName[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText))
                                        bm.DataExtValue[customFieldIndex] = itemNodeChildList.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // Keeps slot numbers aligned with the order of DataExtRet elements
                                // within the item.
                                customFieldIndex++;
                            }
                        }
                        // Appends the item to this collection, after any items from earlier calls.
                        this.Add(bm);
                    }
                    else { return null; }
                }
            }
            // Returns this collection, holding items from this call appended after any earlier
            // ones.
            return this;

        }


        /// <summary>
        /// Returns the raw response saved by the most recent PopulateItemList call that received a
        /// non-empty response, or an empty string if none has.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
