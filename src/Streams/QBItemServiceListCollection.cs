/*
 * Fetches service items from a QuickBooks company file as qbXML, parses each ItemServiceRet
 * element into a QBItemServiceList and appends it to this collection. Each of the three
 * PopulateItemServiceList overloads picks a query helper in QBCommonUtilities according to its
 * date arguments and the inactive filter, then runs the same parsing walk over the response. The
 * raw response text is kept in XmlFileData so GetXmlFileData can hand it back after a populate
 * call. Before each item, parsing checks the item loader background worker of the open
 * TransactionImporter form and returns null once cancellation is pending.
 */
using DataProcessingBlocks;
using System.Xml;
using System.Collections.ObjectModel;
using System;
using TransactionImporter;
namespace Streams
{
    /// <summary>
    /// The collection is never cleared by these methods, so every populate call appends to whatever
    /// earlier calls added. Running two queries in a row therefore yields both result sets,
    /// including any item returned by both.
    /// </summary>
    public class QBItemServiceListCollection : Collection<QBItemServiceList>
    {
        #region Public Methods

        /// <summary>
        /// This method is use for get list of  service item based on Quick Book File and date range 
        /// of Quick Book and return it as an QBItemServiceList Collections
        /// </summary>
        /// <param name="QBFileName">Quick Book File Name</param>
        /// <param name="FromDate">From Modified Date</param>
        /// ///<param name="ToDate">To Modified Date</param>
        /// //<param name="inActiveFilter">If true , service item is inactive</param>
        /// <returns>Collection of service item</returns>
        public Collection<QBItemServiceList> PopulateItemServiceList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            // Index of the next DataExtName/DataExtValue slot to fill on the current item. It is
            // reset to 0 for every ItemServiceRet and moves forward by one for each DataExtRet
            // child.
            int dataExtData = 0;
            string responseData = string.Empty;
            // When inActiveFilter is false the plain date query is used, otherwise the
            // inactive-filter variant. Both receive the request name "ItemServiceQueryRq", the
            // file name and both date bounds. ToDate is passed on as the given string.
            if (!inActiveFilter)
            {
                responseData = QBCommonUtilities.GetListFromQuickBookByDate("ItemServiceQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                responseData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemServiceQueryRq", QBFileName, FromDate, ToDate);
            }

            // The worker is found through the open form named TransactionImporter, so that form
            // must be open when this runs. If it is not, the lookup yields null and this line
            // throws before any parsing. The query above has already run by this point, so a
            // pending cancellation does not stop the query itself.
            System.ComponentModel.BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemServiceList objQBItemServiceList;

            // Only created here; it gets content only when the response is non-empty.
            XmlDocument xmlDoc = new XmlDocument();
            // An empty response skips all parsing. The method then returns this unchanged, and
            // XmlFileData keeps the text of any earlier call.
            if (responseData != string.Empty)
            {
                // Malformed response text makes LoadXml throw, and nothing catches it here, so the
                // exception reaches the caller with the collection unchanged by this call.
                xmlDoc.LoadXml(responseData);
                // The raw text is stored before parsing begins. If the walk later stops on
                // cancellation, GetXmlFileData still returns this response.
                XmlFileData = responseData;

                // GetElementsByTagName finds matching elements at any depth and in document order.
                // The tag name comes from the enum member's ToString, so the enum member name must
                // equal the qbXML element name exactly.
                foreach (XmlNode xmlNode in xmlDoc.GetElementsByTagName(QBXmlItemServiceList.ItemServiceRet.ToString()))
                {
                    // The index starts over for each item, so every item's extension data begins
                    // at slot 0 however many DataExtRet elements the previous item had.
                    dataExtData = 0;
                    // Cancellation is checked once per item, before that item is built. A request
                    // that arrives while an item is being parsed takes effect at the next
                    // ItemServiceRet.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // A fresh object for each item. Any field whose element is missing from
                        // the XML keeps whatever default QBItemServiceList gives it.
                        objQBItemServiceList = new QBItemServiceList();
                        // Every direct child is compared with each known name in turn, and the
                        // comparison is exact and case-sensitive. Children with unknown names are
                        // ignored. If a name appears twice, the later element overwrites the
                        // earlier value.
                        foreach (XmlNode xmlSubNode in xmlNode.ChildNodes)
                        {
                            // Values are copied as InnerText strings. Nothing here parses dates,
                            // numbers or prices, so TimeCreated and TimeModified keep the text
                            // form they have in the response.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Name.ToString()))
                            {
                                objQBItemServiceList.Name = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ListID.ToString()))
                            {
                                objQBItemServiceList.ListID = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeCreated.ToString()))
                            {
                                objQBItemServiceList.TimeCreated = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeModified.ToString()))
                            {
                                objQBItemServiceList.TimeModified = xmlSubNode.InnerText;
                            }
                            // FullName at this level is the item's own full name. The same enum
                            // member is used inside the reference blocks below, where loop depth
                            // decides which field receives the value.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                            {
                                objQBItemServiceList.FullName = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.BarCodeValue.ToString()))
                            {
                                objQBItemServiceList.BarCodeValue = xmlSubNode.InnerText;
                            }
                            // For reference elements only the FullName child is read, and siblings
                            // such as a ListID are ignored. For example, a ParentRef whose
                            // FullName child reads "Labor" sets ParentRefFullName to "Labor".
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ParentRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.ParentRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            // Sublevel is kept as text, like every other value.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Sublevel.ToString()))
                            {
                                objQBItemServiceList.Sublevel = xmlSubNode.InnerText;
                            }
                            // UnitOfMeasureSetRef follows the same one-level reference pattern:
                            // only its FullName is kept.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.UnitOfMeasureSetRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            // The sales tax code is recorded only by the FullName inside
                            // SalesTaxCodeRef.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.SalesTaxCodeRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            // SalesOrPurchase fills Desc, Price and AccountRefFullName, while
                            // SalesAndPurchase fills a separate set of fields. An item that
                            // carries only one of these blocks leaves the other block's fields at
                            // their defaults.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesOrPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Desc.ToString()))
                                    {
                                        objQBItemServiceList.Desc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Price.ToString()))
                                    {
                                        objQBItemServiceList.Price = xmlSubSubNode.InnerText;
                                    }
                                    // AccountRef sits one level deeper than the other values in
                                    // this block, so a third nested loop is needed to reach its
                                    // FullName.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.AccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            // SalesAndPurchase holds separate sales and purchase sides. Each child
                            // maps to its own field, so sales values and purchase values never
                            // overwrite each other.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesAndPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesDesc.ToString()))
                                    {
                                        objQBItemServiceList.SalesDesc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesPrice.ToString()))
                                    {
                                        objQBItemServiceList.SalesPrice = xmlSubSubNode.InnerText;
                                    }
                                    // The income account is taken from the FullName inside
                                    // IncomeAccountRef, three levels below ItemServiceRet.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.IncomeAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.IncomeAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseDesc.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseDesc = xmlSubSubNode.InnerText;
                                    }
                                    // PurchaseCost is stored as text, exactly as it appears in the
                                    // response.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseCost.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseCost = xmlSubSubNode.InnerText;
                                    }
                                    // The purchase tax code uses the same nested reference
                                    // pattern, and only its FullName is kept.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PurchaseTaxCodeRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    // The expense account's FullName goes to
                                    // ExpenseAccountRefFullName.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.ExpenseAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.ExpenseAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    // The preferred vendor is recorded by the FullName inside
                                    // PrefVendorRef.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PrefVendorRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PrefVendorRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }

                            //Item helper
                            if (xmlSubNode.Name.Equals(QBXmlItemList.DataExtRet.ToString()))
                            {
                                // DataExtRet is matched using the QBXmlItemList enum rather than
                                // QBXmlItemServiceList. The name is read from the child element
                                // DataExtName through a relative XPath, and a slot is filled only
                                // when that name is non-empty.
                                if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // The name goes into the slot at the running index. This
                                    // relies on the DataExtName array already existing on the new
                                    // item with room at that index.
                                    objQBItemServiceList.DataExtName[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtName").InnerText;
                                    // The value is stored only when it is non-empty. Otherwise the
                                    // matching DataExtValue slot keeps its default while the name
                                    // slot is filled.
                                    if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtValue").InnerText))
                                        objQBItemServiceList.DataExtValue[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // The index advances even when the name was empty, so slot
                                // positions follow element order. For example, with three
                                // DataExtRet elements whose second name is empty, slots 0 and 2
                                // are filled, slot 1 is left untouched and the index ends at 3.
                                dataExtData++;
                            }
                        }
                        // The item is appended only after all of its children have been read, so
                        // the collection holds only fully walked items.
                        Add(objQBItemServiceList);
                    }
                    else
                    {
                        // On cancellation the method returns null rather than the collection.
                        // Items added earlier in this loop stay in the collection, and RemoveAll
                        // below is skipped, so the document keeps its loaded nodes.
                        return null;
                    }
                }
                // Once every item has been read, the loaded nodes are removed from the document.
                // The raw text remains available through XmlFileData.
                xmlDoc.RemoveAll();
            }


            // The method returns the collection itself, so the result and this instance are the
            // same object, holding earlier contents plus this call's items.
            return this;
        }

        /// <summary>
        /// This method is use for get service item list based on Quick Book File and return it
        /// as an QBItemServiceList Collections
        /// </summary>
        /// <param name="QBFileName">Quick Book File Name</param>
        /// /// /// <param name="inActiveFilter">If true , service item is inactive</param>
        /// <returns>Collection of service item</returns>
        public Collection<QBItemServiceList> PopulateItemServiceList(string QBFileName, bool inActiveFilter)
        {
            // Serves the same slot-index role as in the date-range overloads, reset per item
            // below.
            int dataExtData = 0;
            string responseData = string.Empty;
            // This overload applies no date bounds. The flag chooses between GetListFromQuickBook
            // and GetListFromQuickBookForInactive, each given only the request name and the file
            // name.
            if (!inActiveFilter)
            {
                responseData = QBCommonUtilities.GetListFromQuickBook("ItemServiceQueryRq", QBFileName);
            }
            else
            {
                responseData = QBCommonUtilities.GetListFromQuickBookForInactive("ItemServiceQueryRq", QBFileName);
            }

            // This lookup likewise requires the TransactionImporter form to be open. The same
            // worker's cancellation flag controls every overload, so one cancel request stops
            // whichever overload is running.
            System.ComponentModel.BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemServiceList objQBItemServiceList;

            XmlDocument xmlDoc = new XmlDocument();
            // With no dates to narrow the query, the response can hold every service item in the
            // file. An empty reply still leaves the collection and XmlFileData as they were.
            if (responseData != string.Empty)
            {
                xmlDoc.LoadXml(responseData);
                // This call overwrites any response text stored by an earlier call, whichever
                // overload made it.
                XmlFileData = responseData;

                // The walk here matches the date-range overloads field for field, so a change to
                // the qbXML mapping has to be made in all three methods to keep their results
                // alike.
                foreach (XmlNode xmlNode in xmlDoc.GetElementsByTagName(QBXmlItemServiceList.ItemServiceRet.ToString()))
                {
                    dataExtData = 0;
                    // Checked per item, as in the other overloads. With a large unfiltered list,
                    // this check is the only point where a cancel request takes effect.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // Unset fields keep the defaults of QBItemServiceList.
                        objQBItemServiceList = new QBItemServiceList();
                        foreach (XmlNode xmlSubNode in xmlNode.ChildNodes)
                        {
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Name.ToString()))
                            {
                                objQBItemServiceList.Name = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ListID.ToString()))
                            {
                                objQBItemServiceList.ListID = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeCreated.ToString()))
                            {
                                objQBItemServiceList.TimeCreated = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeModified.ToString()))
                            {
                                objQBItemServiceList.TimeModified = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                            {
                                objQBItemServiceList.FullName = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.BarCodeValue.ToString()))
                            {
                                objQBItemServiceList.BarCodeValue = xmlSubNode.InnerText;
                            }
                            // Of a ParentRef, only the parent's FullName is kept.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ParentRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.ParentRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Sublevel.ToString()))
                            {
                                objQBItemServiceList.Sublevel = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.UnitOfMeasureSetRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.SalesTaxCodeRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            // SalesOrPurchase fills the single description, price and account
                            // fields, apart from the SalesAndPurchase fields.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesOrPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Desc.ToString()))
                                    {
                                        objQBItemServiceList.Desc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Price.ToString()))
                                    {
                                        objQBItemServiceList.Price = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.AccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            // SalesAndPurchase is handled apart from SalesOrPurchase. Its sales
                            // side and purchase side each fill their own fields.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesAndPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesDesc.ToString()))
                                    {
                                        objQBItemServiceList.SalesDesc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesPrice.ToString()))
                                    {
                                        objQBItemServiceList.SalesPrice = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.IncomeAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.IncomeAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseDesc.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseDesc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseCost.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseCost = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PurchaseTaxCodeRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.ExpenseAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.ExpenseAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PrefVendorRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PrefVendorRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            //Item helper
                            if (xmlSubNode.Name.Equals(QBXmlItemList.DataExtRet.ToString()))
                            {
                                // Extension entries are read through relative XPath. Entries with
                                // an empty name are skipped, but they still use up an index.
                                if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    objQBItemServiceList.DataExtName[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtValue").InnerText))
                                        objQBItemServiceList.DataExtValue[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // Incremented for every DataExtRet, so the slot number equals the
                                // element's position among this item's DataExtRet children.
                                dataExtData++;
                            }
                        }
                        // The item is added only after its whole subtree has been read.
                        Add(objQBItemServiceList);
                    }
                    else
                    {
                        // A null result means the load was cancelled. Items parsed before that
                        // point remain in the collection.
                        return null;
                    }
                }
                // Runs only when the walk finished without cancellation.
                xmlDoc.RemoveAll();
            }


            // Returns this same instance with the new items appended.
            return this;
        }

        /// <summary>
        /// This method is use for get service item list based on Quick Book File and range of modified date
        /// and return it as an QBItemServiceList Collections
        /// </summary>
        /// <param name="QBFileName">Quick Book File Name</param>
        /// <param name="FromDate">From Modified Date</param>
        /// <param name="ToDate">To Modified Date</param>
        /// <param name="inActiveFilter">If true , service item is inactive</param>
        /// <returns>Collection of service item</returns>
        public Collection<QBItemServiceList> PopulateItemServiceList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            // Slot index for the current item's extension data, restarted for each ItemServiceRet.
            int dataExtData = 0;
            string responseData = string.Empty;
            // This overload takes both bounds as DateTime values and otherwise makes the same
            // choice of helper by inactiveFilter.
            if (!inActiveFilter)
            {
                // Both DateTime bounds are passed through unchanged. How they restrict the query
                // is decided inside QBCommonUtilities.
                responseData = QBCommonUtilities.GetListFromQuickBookByDate("ItemServiceQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                responseData = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemServiceQueryRq", QBFileName, FromDate, ToDate);
            }

            // This overload also depends on the open TransactionImporter form for its cancellation
            // flag.
            System.ComponentModel.BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            QBItemServiceList objQBItemServiceList;

            XmlDocument xmlDoc = new XmlDocument();
            // An empty reply returns this collection untouched and leaves the stored XML text as
            // it was.
            if (responseData != string.Empty)
            {
                xmlDoc.LoadXml(responseData);
                // The stored text is replaced before parsing, so it reflects this response even if
                // the walk is cancelled.
                XmlFileData = responseData;

                // Each ItemServiceRet anywhere in the response, in document order, becomes one
                // collection entry.
                foreach (XmlNode xmlNode in xmlDoc.GetElementsByTagName(QBXmlItemServiceList.ItemServiceRet.ToString()))
                {
                    dataExtData = 0;
                    // A pending cancellation ends the method at the start of the next item.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // Each item starts from the defaults of QBItemServiceList, and only
                        // elements present in the XML overwrite them.
                        objQBItemServiceList = new QBItemServiceList();
                        // Children are compared by exact name, and unmatched children are skipped
                        // without error.
                        foreach (XmlNode xmlSubNode in xmlNode.ChildNodes)
                        {
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Name.ToString()))
                            {
                                objQBItemServiceList.Name = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ListID.ToString()))
                            {
                                objQBItemServiceList.ListID = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeCreated.ToString()))
                            {
                                objQBItemServiceList.TimeCreated = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.TimeModified.ToString()))
                            {
                                objQBItemServiceList.TimeModified = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                            {
                                objQBItemServiceList.FullName = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.BarCodeValue.ToString()))
                            {
                                objQBItemServiceList.BarCodeValue = xmlSubNode.InnerText;
                            }
                            // Only the FullName of the parent reference is kept.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.ParentRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.ParentRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.Sublevel.ToString()))
                            {
                                objQBItemServiceList.Sublevel = xmlSubNode.InnerText;
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.UnitOfMeasureSetRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.UnitOfMeasureSetRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                    {
                                        objQBItemServiceList.SalesTaxCodeRefFullName = xmlSubSubNode.InnerText;
                                    }
                                }
                            }
                            // These values go to Desc, Price and AccountRefFullName, which are
                            // distinct from the SalesAndPurchase fields.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesOrPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Desc.ToString()))
                                    {
                                        objQBItemServiceList.Desc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.Price.ToString()))
                                    {
                                        objQBItemServiceList.Price = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.AccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            // The sales and purchase halves each fill their own fields, so neither
                            // side overwrites the other.
                            if (xmlSubNode.Name.Equals(QBXmlItemServiceList.SalesAndPurchase.ToString()))
                            {
                                foreach (XmlNode xmlSubSubNode in xmlSubNode.ChildNodes)
                                {
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesDesc.ToString()))
                                    {
                                        objQBItemServiceList.SalesDesc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.SalesPrice.ToString()))
                                    {
                                        objQBItemServiceList.SalesPrice = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.IncomeAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.IncomeAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseDesc.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseDesc = xmlSubSubNode.InnerText;
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseCost.ToString()))
                                    {
                                        objQBItemServiceList.PurchaseCost = xmlSubSubNode.InnerText;
                                    }
                                    // The purchase tax code keeps only its FullName, like every
                                    // other reference.
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PurchaseTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PurchaseTaxCodeRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.ExpenseAccountRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.ExpenseAccountRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                    if (xmlSubSubNode.Name.Equals(QBXmlItemServiceList.PrefVendorRef.ToString()))
                                    {
                                        foreach (XmlNode xmlSubSubSubNode in xmlSubSubNode.ChildNodes)
                                        {
                                            if (xmlSubSubSubNode.Name.Equals(QBXmlItemServiceList.FullName.ToString()))
                                            {
                                                objQBItemServiceList.PrefVendorRefFullName = xmlSubSubSubNode.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                            //Item helper
                            if (xmlSubNode.Name.Equals(QBXmlItemList.DataExtRet.ToString()))
                            {
                                // An extension entry is stored only when its DataExtName text is
                                // non-empty.
                                if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // The name goes into the slot matching this entry's position
                                    // among the item's DataExtRet elements.
                                    objQBItemServiceList.DataExtName[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(xmlSubNode.SelectSingleNode("./DataExtValue").InnerText))
                                        objQBItemServiceList.DataExtValue[dataExtData] = xmlSubNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                                // The index advances whether or not the entry was stored, which
                                // keeps slot numbers aligned with element order.
                                dataExtData++;
                            }
                        }
                        // The item is appended after its full subtree has been read.
                        Add(objQBItemServiceList);
                    }
                    else
                    {
                        // Cancellation returns null. Earlier items stay in the collection, and the
                        // document is not cleared.
                        return null;
                    }
                }
                // The document's nodes are released after a completed walk. XmlFileData still
                // holds the text.
                xmlDoc.RemoveAll();
            }

            // Returns this same collection, now including this call's items after any earlier
            // ones.
            return this;
        }

        /// <summary>
        /// This method is use for get XML File string
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns the text of the last non-empty response loaded by any overload, even if that
            // load was then cancelled. Before any such load, this is the empty string.
            return XmlFileData;
        }
        #endregion
        #region Private Field

        /// <summary>
        /// Starts empty and is written only by the populate methods, each time they receive a
        /// non-empty response.
        /// </summary>
        private String XmlFileData = string.Empty;

        #endregion
    }
}
