/*
 * Loads price levels from a QuickBooks PriceLevelQueryRq reply into this collection. The
 * PopulatePriceLevelList overloads differ only in which QBCommonUtilities query helper they call,
 * chosen by their date arguments and inActiveFilter. Each then parses the XML string, turns every
 * PriceLevelRet element into a PriceLevelList, appends it to this instance and returns this
 * instance. The load polls the item-loader BackgroundWorker of the open TransactionImporter form
 * once per record so the user can cancel. The last reply that parsed is kept in XmlFileData for
 * GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using System.Xml;
using System.Windows;
using System.Collections.ObjectModel;
using System.Data.Common;

using System.Windows.Forms;

namespace Streams
{
    #region PriceLevelListCollection Class

    /// <summary>
    /// PriceLevelList List
    /// </summary>
    public class PriceLevelListCollection : Collection<PriceLevelList>
    {
        /// <summary>
        /// Raw XML of the most recent reply that parsed, set only once LoadXml has accepted it; an
        /// empty reply leaves the previous value in place, and it is string.Empty before any load.
        /// </summary>
        private string XmlFileData = string.Empty;

        #region Public Methods

        #region Populate PriceLevelList

        /// <summary>
        /// Created a New method for ondemand Query loading.
        /// Populated the FromDate and ToDate From Ondemand Query on 26th Oct 2010
        /// </summary>
        /// <param name="QBFileName">string</param>
        /// <param name="FromDate">Datetime</param>
        /// <param name="ToDate">Datetime</param>
        /// <returns>PriceLevelList Collection</returns>
        /// 
        public Collection<PriceLevelList> PopulatePriceLevelList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            // Items are only ever added, never cleared, so calling any overload twice on one
            // instance holds both result sets, duplicates included.
            string XMLFileData = string.Empty;
            // inActiveFilter chooses the ForInActiveFilter helper; both helpers receive the same
            // FromDate and ToDate.
            if (!inActiveFilter)
            {
                // The string ToDate is passed on without parsing, so its format is whatever the
                // caller supplied.
                XMLFileData = QBCommonUtilities.GetListFromQuickBookModifiedDate("PriceLevelQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookModifiedDateForInActiveFilter("PriceLevelQueryRq", QBFileName, FromDate, ToDate);
            }



            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // An empty reply skips parsing and returns the collection as it was. The worker lookup
            // above runs first, so the TransactionImporter form must be open even then, or reading
            // backgroundWorkerQBItemLoader from the null form throws.
            if (XMLFileData != string.Empty)
            {
                // LoadXml throws on malformed text before XmlFileData is touched, so the stored
                // reply is always one that parsed.
                xmlDoc.LoadXml(XMLFileData);

                // Stored before records are read, so GetXmlFileData returns this reply even if the
                // loop is cancelled or a CustomPrice value fails to parse.
                XmlFileData = XMLFileData;
                // GetElementsByTagName matches PriceLevelRet at any depth and in document order,
                // so records are added in the order the reply lists them.
                foreach (XmlNode xmlNodePriceLevel in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBPriceLevelList.PriceLevelRet.ToString()))
                {
                    // Cancellation is checked once per record, before it is built. On cancel the
                    // method returns null at once and skips RemoveAll, while records added earlier
                    // in this call stay in the collection.
                    if (!worker.CancellationPending)
                    {
                        // i counts the PriceLevelPerItemRet entries of this record only and is the
                        // shared index into all four arrays.
                        int i = 0;
                        #region Retrieve PriceLevelList Details
                        PriceLevelList PriceLevelListModified = new PriceLevelList();
                        // Arrays are sized by the record's child count, which includes every
                        // PriceLevelPerItemRet, so i cannot run past the end. Example: ListID,
                        // TimeCreated, TimeModified, EditSequence, Name, IsActive, PriceLevelType
                        // and three per-item entries give 10 children, arrays of length 10, slots
                        // 0 to 2 filled and 3 to 9 left null.
                        PriceLevelListModified.CustomPrice = new decimal?[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.CustomPricePercent = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.ItemRef = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.LineID = new string[xmlNodePriceLevel.ChildNodes.Count];
                        // Each child is compared by exact, case-sensitive name against every known
                        // tag; a name that appears twice keeps the last value, and unknown
                        // children are ignored.
                        foreach (XmlNode xmlNodePriceLevelDetails in xmlNodePriceLevel.ChildNodes)
                        {
                            // Scalar fields are copied as InnerText with no trimming or
                            // conversion; for an element with children this is the joined text of
                            // all descendants.
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ListID.ToString()))
                            {
                                PriceLevelListModified.ListID = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeCreated.ToString()))
                            {
                                PriceLevelListModified.TimeCreated = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeModified.ToString()))
                            {
                                PriceLevelListModified.TimeModified = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.EditSequence.ToString()))
                            {
                                PriceLevelListModified.EditSequence = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.Name.ToString()))
                            {
                                PriceLevelListModified.Name = xmlNodePriceLevelDetails.InnerText;
                            }


                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.IsActive.ToString()))
                            {
                                PriceLevelListModified.IsActive = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelType.ToString()))
                            {
                                PriceLevelListModified.PriceLevelType = xmlNodePriceLevelDetails.InnerText;
                            }
                            // PriceLevelFixedPercentage stays text, unlike the per-item
                            // CustomPrice, which is parsed.
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelFixedPercentage.ToString()))
                            {
                                PriceLevelListModified.PriceLevelFixedPercentage = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CurrencyRef.ToString()))
                            {
                                PriceLevelListModified.CurrencyRef = xmlNodePriceLevelDetails.InnerText;
                            }
                            // Each PriceLevelPerItemRet child fills one slot i across ItemRef,
                            // CustomPrice and CustomPricePercent.
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelPerItemRet.ToString()))
                            {
                                foreach (XmlNode xmlNodeCustomPriceLevelDetails in xmlNodePriceLevelDetails.ChildNodes)
                                {


                                    // Only the FullName child of ItemRef is read; other children
                                    // of ItemRef are ignored.
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode xmlNodeItemName in xmlNodeCustomPriceLevelDetails.ChildNodes)
                                        {
                                            if (xmlNodeItemName.Name.Equals(DataProcessingBlocks.QBPriceLevelList.FullName.ToString()))
                                            {

                                                // If ItemRef holds more than one FullName, the last
                                                // one overwrites the slot.
                                                PriceLevelListModified.ItemRef[i] = xmlNodeItemName.InnerText;

                                            }
                                        }
                                    }
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPrice.ToString()))
                                    {
                                        // Convert.ToDecimal reads the text with the invariant
                                        // culture, so "12.50" is read the same on every machine.
                                        // Any exception here ends the whole load.
                                        PriceLevelListModified.CustomPrice[i] = System.Convert.ToDecimal(xmlNodeCustomPriceLevelDetails.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    // Percent is stored as text; when an entry carries only a
                                    // percent, its CustomPrice slot stays null.
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPricePercent.ToString()))
                                    {
                                        PriceLevelListModified.CustomPricePercent[i] = xmlNodeCustomPriceLevelDetails.InnerText;
                                    }
                                }
                                // Advancing after the entry's children keeps the values of one
                                // entry at the same index. Example: the second
                                // PriceLevelPerItemRet writes slot 1, and i becomes 2.
                                i++;
                            }
                          
                        }
                        // Added regardless of which fields were found in the record.
                        this.Add(PriceLevelListModified);
                        #endregion
                    }
                    else
                    {
                        return null;
                    }
                }
                // Clears the parsed document once every record is read; the raw text stays in
                // XmlFileData.
                xmlDoc.RemoveAll();
            }

            // Returns this instance, not a copy, so the caller's result and the collection are the
            // same object.
            return this;
        }


        /// <summary>
        /// Same parsing as the overload above, but the query carries no date bounds; inActiveFilter
        /// alone picks between GetListFromQuickBook and GetListFromQuickBookForInactive.
        /// </summary>
        public Collection<PriceLevelList> PopulatePriceLevelList(string QBFileName, bool inActiveFilter)
        {
            string XMLFileData = string.Empty;
            if (!inActiveFilter)
            {
                // No date bounds are passed, so the reply covers every price level the helper
                // returns.
                XMLFileData = QBCommonUtilities.GetListFromQuickBook("PriceLevelQueryRq", QBFileName);
            }
            else
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookForInactive("PriceLevelQueryRq", QBFileName);
            }



            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // An empty reply returns the collection unchanged, with XmlFileData left as it was.
            if (XMLFileData != string.Empty)
            {
                xmlDoc.LoadXml(XMLFileData);

                // Overwrites the reply kept by any earlier load on this instance, even though
                // earlier records stay in the collection.
                XmlFileData = XMLFileData;
                foreach (XmlNode xmlNodePriceLevel in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBPriceLevelList.PriceLevelRet.ToString()))
                {
                    // On cancel the null return only signals the stop; records already appended by
                    // this call remain in the collection.
                    if (!worker.CancellationPending)
                    {
                        int i = 0;
                        #region Retrieve PriceLevelList Details
                        PriceLevelList PriceLevelListModified = new PriceLevelList();
                        // Same sizing rule: the child count bounds the number of per-item entries,
                        // so unused slots stay null.
                        PriceLevelListModified.CustomPrice = new decimal?[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.CustomPricePercent = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.ItemRef = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.LineID = new string[xmlNodePriceLevel.ChildNodes.Count];
                        foreach (XmlNode xmlNodePriceLevelDetails in xmlNodePriceLevel.ChildNodes)
                        {
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ListID.ToString()))
                            {
                                PriceLevelListModified.ListID = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeCreated.ToString()))
                            {
                                PriceLevelListModified.TimeCreated = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeModified.ToString()))
                            {
                                PriceLevelListModified.TimeModified = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.EditSequence.ToString()))
                            {
                                PriceLevelListModified.EditSequence = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.Name.ToString()))
                            {
                                PriceLevelListModified.Name = xmlNodePriceLevelDetails.InnerText;
                            }


                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.IsActive.ToString()))
                            {
                                PriceLevelListModified.IsActive = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelType.ToString()))
                            {
                                PriceLevelListModified.PriceLevelType = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelFixedPercentage.ToString()))
                            {
                                PriceLevelListModified.PriceLevelFixedPercentage = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CurrencyRef.ToString()))
                            {
                                PriceLevelListModified.CurrencyRef = xmlNodePriceLevelDetails.InnerText;
                            }
                            // Per-item entries are the only children that advance i; scalar
                            // children such as Name count toward the array size but never write a
                            // slot.
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelPerItemRet.ToString()))
                            {
                                foreach (XmlNode xmlNodeCustomPriceLevelDetails in xmlNodePriceLevelDetails.ChildNodes)
                                {


                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode xmlNodeItemName in xmlNodeCustomPriceLevelDetails.ChildNodes)
                                        {
                                            if (xmlNodeItemName.Name.Equals(DataProcessingBlocks.QBPriceLevelList.FullName.ToString()))
                                            {

                                                // Written at the current i, the same index this
                                                // entry's price values use.
                                                PriceLevelListModified.ItemRef[i] = xmlNodeItemName.InnerText;

                                            }
                                        }
                                    }
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPrice.ToString()))
                                    {
                                        // Parsing uses the invariant culture, and a value that
                                        // fails to parse throws and stops the load.
                                        PriceLevelListModified.CustomPrice[i] = System.Convert.ToDecimal(xmlNodeCustomPriceLevelDetails.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPricePercent.ToString()))
                                    {
                                        PriceLevelListModified.CustomPricePercent[i] = xmlNodeCustomPriceLevelDetails.InnerText;
                                    }
                                }
                                // Incremented once per PriceLevelPerItemRet, whether or not the
                                // entry had ItemRef, CustomPrice or CustomPricePercent, so an
                                // empty entry leaves a null slot in each array.
                                i++;
                            }
                          
                        }
                        this.Add(PriceLevelListModified);
                        #endregion
                    }
                    else
                    {
                        return null;
                    }
                }
                // Releases the parsed nodes; not reached when the load is cancelled.
                xmlDoc.RemoveAll();
            }

            return this;
        }

        /// <summary>
        /// Dated overload taking both bounds as DateTime; it calls the same ModifiedDate helpers as
        /// the string ToDate overload and parses identically.
        /// </summary>
        public Collection<PriceLevelList> PopulatePriceLevelList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string XMLFileData = string.Empty;
            // The flag only switches the helper; the loop below reads IsActive as text without
            // filtering on it.
            if (!inActiveFilter)
            {
                // Both bounds are DateTime here, unlike the first overload, which passes ToDate as
                // a string.
                XMLFileData = QBCommonUtilities.GetListFromQuickBookModifiedDate("PriceLevelQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                XMLFileData = QBCommonUtilities.GetListFromQuickBookModifiedDateForInActiveFilter("PriceLevelQueryRq", QBFileName, FromDate, ToDate);
            }



            //Obtain the worker object
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //Create and load the XML document from XML file string which is obtained from Quickbooks.
            XmlDocument xmlDoc = new XmlDocument();
            // Only string.Empty counts as no data; any other text must be well-formed XML or
            // LoadXml throws and nothing is added.
            if (XMLFileData != string.Empty)
            {
                xmlDoc.LoadXml(XMLFileData);

                // Set after LoadXml succeeds, so malformed text leaves the earlier reply in place.
                XmlFileData = XMLFileData;
                foreach (XmlNode xmlNodePriceLevel in xmlDoc.GetElementsByTagName(DataProcessingBlocks.QBPriceLevelList.PriceLevelRet.ToString()))
                {
                    // CancellationPending is read before each record, so a cancel takes effect
                    // between records, never inside one.
                    if (!worker.CancellationPending)
                    {
                        // Reset to 0 for each PriceLevelRet, so slot numbering restarts per
                        // record.
                        int i = 0;
                        #region Retrieve PriceLevelList Details
                        PriceLevelList PriceLevelListModified = new PriceLevelList();
                        PriceLevelListModified.CustomPrice = new decimal?[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.CustomPricePercent = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.ItemRef = new string[xmlNodePriceLevel.ChildNodes.Count];
                        PriceLevelListModified.LineID = new string[xmlNodePriceLevel.ChildNodes.Count];
                        foreach (XmlNode xmlNodePriceLevelDetails in xmlNodePriceLevel.ChildNodes)
                        {
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ListID.ToString()))
                            {
                                PriceLevelListModified.ListID = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeCreated.ToString()))
                            {
                                PriceLevelListModified.TimeCreated = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.TimeModified.ToString()))
                            {
                                PriceLevelListModified.TimeModified = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.EditSequence.ToString()))
                            {
                                PriceLevelListModified.EditSequence = xmlNodePriceLevelDetails.InnerText;
                            }

                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.Name.ToString()))
                            {
                                PriceLevelListModified.Name = xmlNodePriceLevelDetails.InnerText;
                            }


                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.IsActive.ToString()))
                            {
                                PriceLevelListModified.IsActive = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelType.ToString()))
                            {
                                PriceLevelListModified.PriceLevelType = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelFixedPercentage.ToString()))
                            {
                                PriceLevelListModified.PriceLevelFixedPercentage = xmlNodePriceLevelDetails.InnerText;
                            }
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CurrencyRef.ToString()))
                            {
                                PriceLevelListModified.CurrencyRef = xmlNodePriceLevelDetails.InnerText;
                            }
                            // Children of the per-item entry are walked one level down; ItemRef
                            // goes one more level to reach FullName.
                            if (xmlNodePriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.PriceLevelPerItemRet.ToString()))
                            {
                                foreach (XmlNode xmlNodeCustomPriceLevelDetails in xmlNodePriceLevelDetails.ChildNodes)
                                {


                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode xmlNodeItemName in xmlNodeCustomPriceLevelDetails.ChildNodes)
                                        {
                                            if (xmlNodeItemName.Name.Equals(DataProcessingBlocks.QBPriceLevelList.FullName.ToString()))
                                            {

                                                // ItemRef[i] takes the FullName text; ItemRef's
                                                // other children are skipped.
                                                PriceLevelListModified.ItemRef[i] = xmlNodeItemName.InnerText;

                                            }
                                        }
                                    }
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPrice.ToString()))
                                    {
                                        // Parsing uses the invariant culture, and a value that
                                        // fails to parse throws and stops the load.
                                        PriceLevelListModified.CustomPrice[i] = System.Convert.ToDecimal(xmlNodeCustomPriceLevelDetails.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    if (xmlNodeCustomPriceLevelDetails.Name.Equals(DataProcessingBlocks.QBPriceLevelList.CustomPricePercent.ToString()))
                                    {
                                        // A percent and a price can both be set for one entry;
                                        // neither replaces the other.
                                        PriceLevelListModified.CustomPricePercent[i] = xmlNodeCustomPriceLevelDetails.InnerText;
                                    }
                                }
                                i++;
                            }
                          
                        }
                        // Appended even when the record had no per-item entries; its arrays then
                        // hold only null slots.
                        this.Add(PriceLevelListModified);
                        #endregion
                    }
                    else
                    {
                        return null;
                    }
                }
                xmlDoc.RemoveAll();
            }

            // A completed load and an empty reply both return this instance; only cancellation
            // returns null.
            return this;
        }


        #endregion
        /// <summary>
        /// Gets the Xml file data.
        /// </summary>
        /// <returns></returns>
        public string GetXmlFileData()
        {
            // Returns the stored reply text, which is the last reply that parsed, even if that
            // load was then cancelled; before any load it is string.Empty.
            return this.XmlFileData;
        }

        #endregion


    }
    #endregion
}
