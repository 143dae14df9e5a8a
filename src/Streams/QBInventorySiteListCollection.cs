/*
 * Queries the company file named by QBFileName for its inventory sites and turns the XML reply
 * into either a list of site full names or InventorySiteList objects appended to this collection.
 * Each populate overload picks a QBCommonUtilities fetch helper from inActiveFilter and, when
 * given, a date range. It returns this unchanged when the reply is null or empty. Otherwise it
 * walks every InventorySiteRet element and copies the recognised child elements into a new object.
 * Every method reads backgroundWorkerQBItemLoader from the open TransactionImporter form and
 * checks it for a pending cancel once per site. The raw reply is cached in XmlFileData for
 * GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataProcessingBlocks;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;

namespace Streams
{
    /// <summary>
    /// A collection of InventorySiteList objects that the populate methods fill and then return.
    /// Nothing here clears it, so calling a populate method twice on the same instance appends a
    /// second set of sites after the first rather than replacing it.
    /// </summary>
    public class QBInventorySiteListCollection : Collection<InventorySiteList>
    {
        /// <summary>
        /// Raw XML of the most recent non-empty reply loaded by this instance. It is string.Empty
        /// until a fetch succeeds and can be read back through GetXmlFileData.
        /// GetAllInventorySiteList sets it to null again before returning.
        /// </summary>
        string XmlFileData=string.Empty;
        /// <summary>
        /// Returns the distinct FullName values of the InventorySiteRet elements, in document
        /// order, as a new list. It returns an empty list when the reply is null or empty. This
        /// collection gets no items from this method.
        /// </summary>
        public List<string> GetAllInventorySiteList(string QBFileName)
        {
            string StrInventorySiteListXml;
            // Used only for the Contains check that keeps each name once. It always holds the same
            // names, in the same order, as CustomerName.
            List<string> lstInventorySiteList = new List<string>();

            // The list actually returned, including on the early empty return. It receives each
            // name at the same moment lstInventorySiteList does.
            List<string> CustomerName = new List<string>();

            // Uses the plain query helper with no inactive or date variant, so its scope may
            // differ from what a populate overload fetches.
            StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBook("InventorySiteQueryRq", QBFileName);

            XmlDocument inventorySiteListDoc = new XmlDocument();
            // A null or empty reply means there is nothing to parse. Checking first means LoadXml
            // is only ever reached with non-empty text.
            if (StrInventorySiteListXml == string.Empty || StrInventorySiteListXml == null)
            {
                return CustomerName;
            }

            inventorySiteListDoc.LoadXml(StrInventorySiteListXml);
            // The cache lasts only while this method runs. The assignment near the end sets it to
            // null, so GetXmlFileData returns null after this method completes normally.
            this.XmlFileData = StrInventorySiteListXml;

            // Looks up the open TransactionImporter form by name. If that form is not open, the
            // OpenForms indexer yields null and this member access throws before any site is read.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            // GetElementsByTagName matches elements at any depth whose name equals the text of the
            // InventorySiteRet enum member.
            foreach (XmlNode InventorySiteListNode in inventorySiteListDoc.GetElementsByTagName(QBInventorySiteList.InventorySiteRet.ToString()))
            {
                // A pending cancel does not leave the loop. Each remaining site is skipped, and
                // the names gathered before the cancel are still returned.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    foreach (XmlNode InventorySiteListChildNode in InventorySiteListNode.ChildNodes)
                    {
                        // Only direct children named FullName count. Because of the Contains
                        // check, a name that repeats within one site or across sites is kept once:
                        // sites named A, B, A produce [A, B].
                        if (InventorySiteListChildNode.Name.Equals(QBInventorySiteList.FullName.ToString()) && !lstInventorySiteList.Contains(InventorySiteListChildNode.InnerText))
                        {
                            lstInventorySiteList.Add(InventorySiteListChildNode.InnerText);
                            string CustName = InventorySiteListChildNode.InnerText;
                            CustomerName.Add(CustName);
                        }
                    }
                }
            }
            // Drops the references to the reply text, the cached copy and the parsed document
            // before returning. After this, GetXmlFileData returns null.
            StrInventorySiteListXml = null;
            this.XmlFileData = null;
            inventorySiteListDoc = null;
            return CustomerName;
        }


        /// <summary>
        /// Adds one InventorySiteList per InventorySiteRet to this collection and returns this.
        /// With inActiveFilter false it fetches through GetListFromQuickBook; with true it uses
        /// GetListFromQuickBookForInactive. The result is this unchanged on an empty reply and null
        /// if a cancel is found pending. The NoOptimization attribute tells the JIT not to optimise
        /// this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public Collection<InventorySiteList> PopulateInventorySiteList(string QBFileName, Boolean inActiveFilter)
        {
            string StrInventorySiteListXml = string.Empty;

            // Both branches send the same InventorySiteQueryRq request name. Only the helper, and
            // so the sites it asks for, differs.
            if (!inActiveFilter)
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBook("InventorySiteQueryRq", QBFileName);
            }
            else
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookForInactive("InventorySiteQueryRq", QBFileName);
            }

            XmlDocument inventorySiteListDoc = new XmlDocument();
            // Returning this, not a new collection, leaves any items from earlier calls in place.
            // XmlFileData also keeps its previous value here.
            if (StrInventorySiteListXml == string.Empty || StrInventorySiteListXml == null)
            {
                return this;
            }
            inventorySiteListDoc.LoadXml(StrInventorySiteListXml);
            // Unlike GetAllInventorySiteList, this method leaves the cached reply in place after
            // returning.
            this.XmlFileData = StrInventorySiteListXml;

            // Index of the next custom-field slot on the site being built. It is reset at the top
            // of each site, so every object's DataExtName and DataExtValue arrays are filled from
            // index 0.
            int CountDataExt = 0;

            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            foreach (XmlNode InventorySiteListNode in inventorySiteListDoc.GetElementsByTagName(QBXmlInventorySiteList.InventorySiteRet.ToString()))
            {
                CountDataExt = 0;
                // Cancellation is checked once per site, before that site is built. When it is
                // set, the else branch returns null, but the sites already added in this call stay
                // in the collection.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    // A fresh object for each site. Any field whose element is absent keeps
                    // whatever value InventorySiteList starts with.
                    InventorySiteList objInventorySiteList = new InventorySiteList();
                    // Each child is tested against every field name in turn, not as an else-if
                    // chain. If a tag appears twice under one site, the later occurrence
                    // overwrites the earlier one.
                    foreach (XmlNode InventorySiteListChildNode in InventorySiteListNode.ChildNodes)
                    {
                        #region populate InventorySiteList Data
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ListID.ToString()))
                        {
                            objInventorySiteList.ListID = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Name.ToString()))
                        {
                            objInventorySiteList.Name = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsActive.ToString()))
                        {
                            objInventorySiteList.IsActive = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteDesc.ToString()))
                        {
                            objInventorySiteList.SiteDesc = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Contact.ToString()))
                        {
                            objInventorySiteList.Contact = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Phone.ToString()))
                        {
                            objInventorySiteList.Phone = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Fax.ToString()))
                        {
                            objInventorySiteList.Fax = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Email.ToString()))
                        {
                            objInventorySiteList.Email = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsDefaultSite.ToString()))
                        {
                            objInventorySiteList.IsDefaultSite = InventorySiteListChildNode.InnerText;
                        }
                        // SiteAddress is a nested element. Its Addr1 to Addr5, City, State,
                        // PostalCode and Country children fill the matching Site-prefixed
                        // properties, and any other child is ignored.
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteAddress.ToString()))
                        {
                            foreach (XmlNode SiteAddressChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr1.ToString()))
                                {
                                    objInventorySiteList.SiteAddr1 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr2.ToString()))
                                {
                                    objInventorySiteList.SiteAddr2 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr3.ToString()))
                                {
                                    objInventorySiteList.SiteAddr3 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr4.ToString()))
                                {
                                    objInventorySiteList.SiteAddr4 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr5.ToString()))
                                {
                                    objInventorySiteList.SiteAddr5 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.City.ToString()))
                                {
                                    objInventorySiteList.SiteCity = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.State.ToString()))
                                {
                                    objInventorySiteList.SiteState = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.PostalCode.ToString()))
                                {
                                    objInventorySiteList.SitePostalCode = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Country.ToString()))
                                {
                                    objInventorySiteList.SiteCountry = SiteAddressChildNode.InnerText;
                                }
                            }
                        }
                        // Only the FullName inside ParentSiteRef is kept. Other children of the
                        // reference are not copied.
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ParentSiteRef.ToString()))
                        {
                            foreach (XmlNode ParentSiteRefChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (ParentSiteRefChildNode.Name.Equals(QBXmlInventorySiteList.FullName.ToString()))
                                {
                                    objInventorySiteList.ParentSiteRefFullName = ParentSiteRefChildNode.InnerText;
                                }
                            }
                        }
                        // Each DataExtRet fills slot CountDataExt of the DataExtName and
                        // DataExtValue arrays. A value is stored only when the name is non-empty,
                        // and the index advances either way, so each slot keeps its DataExtRet
                        // position. Example: an empty-named first entry and a named second entry
                        // leave slot 0 untouched and fill slot 1.
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.DataExtRet.ToString()))
                        {
                            // The "./DataExtName" path selects a direct child of this DataExtRet
                            // only, not a descendant elsewhere in the site.
                            if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText))
                            {
                                objInventorySiteList.DataExtName[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    objInventorySiteList.DataExtValue[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            CountDataExt++;
                        }
                        #endregion
                    }
                    // Added only after all children are read, so the object is complete when it
                    // enters the collection.
                    this.Add(objInventorySiteList);
                }
                else
                {
                    return null;
                }
            }
            // Returns the same instance the caller holds, now holding the new sites after any
            // earlier ones.
            return this;
        }

        /// <summary>
        /// Same parsing as the first populate overload; only the fetch differs. FromDate and ToDate
        /// go to GetListFromQuickBookByDate, or to GetListFromQuickBookByDateForInActiveFilter when
        /// inActiveFilter is true. The body repeats the field mapping of the other overloads, so a
        /// field added to one must be added to all three.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public Collection<InventorySiteList> PopulateInventorySiteList(string QBFileName, DateTime FromDate, DateTime ToDate, Boolean inActiveFilter)
        {
            string StrInventorySiteListXml = string.Empty;

            if (!inActiveFilter)
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookByDate("InventorySiteQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("InventorySiteQueryRq", QBFileName, FromDate, ToDate);
            }
            XmlDocument inventorySiteListDoc = new XmlDocument();

            // An empty reply, for example a date range with no matching sites, returns this
            // without changing the collection or XmlFileData.
            if (StrInventorySiteListXml == string.Empty || StrInventorySiteListXml == null)
            {
                return this;
            }
            inventorySiteListDoc.LoadXml(StrInventorySiteListXml);
            this.XmlFileData = StrInventorySiteListXml;

            int CountDataExt = 0;

            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            // Elements are matched by the QBXmlInventorySiteList member text, the same enum the
            // other populate overloads use.
            foreach (XmlNode InventorySiteListNode in inventorySiteListDoc.GetElementsByTagName(QBXmlInventorySiteList.InventorySiteRet.ToString()))
            {
                CountDataExt = 0;
                // As in the first overload, the cancel check happens per site, and the
                // already-added sites remain when null is returned.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    InventorySiteList objInventorySiteList = new InventorySiteList();
                    foreach (XmlNode InventorySiteListChildNode in InventorySiteListNode.ChildNodes)
                    {
                        #region populate InventorySiteList Data
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ListID.ToString()))
                        {
                            objInventorySiteList.ListID = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Name.ToString()))
                        {
                            objInventorySiteList.Name = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsActive.ToString()))
                        {
                            objInventorySiteList.IsActive = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteDesc.ToString()))
                        {
                            objInventorySiteList.SiteDesc = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Contact.ToString()))
                        {
                            objInventorySiteList.Contact = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Phone.ToString()))
                        {
                            objInventorySiteList.Phone = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Fax.ToString()))
                        {
                            objInventorySiteList.Fax = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Email.ToString()))
                        {
                            objInventorySiteList.Email = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsDefaultSite.ToString()))
                        {
                            objInventorySiteList.IsDefaultSite = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteAddress.ToString()))
                        {
                            foreach (XmlNode SiteAddressChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr1.ToString()))
                                {
                                    objInventorySiteList.SiteAddr1 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr2.ToString()))
                                {
                                    objInventorySiteList.SiteAddr2 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr3.ToString()))
                                {
                                    objInventorySiteList.SiteAddr3 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr4.ToString()))
                                {
                                    objInventorySiteList.SiteAddr4 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr5.ToString()))
                                {
                                    objInventorySiteList.SiteAddr5 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.City.ToString()))
                                {
                                    objInventorySiteList.SiteCity = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.State.ToString()))
                                {
                                    objInventorySiteList.SiteState = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.PostalCode.ToString()))
                                {
                                    objInventorySiteList.SitePostalCode = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Country.ToString()))
                                {
                                    objInventorySiteList.SiteCountry = SiteAddressChildNode.InnerText;
                                }
                            }
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ParentSiteRef.ToString()))
                        {
                            foreach (XmlNode ParentSiteRefChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (ParentSiteRefChildNode.Name.Equals(QBXmlInventorySiteList.FullName.ToString()))
                                {
                                    objInventorySiteList.ParentSiteRefFullName = ParentSiteRefChildNode.InnerText;
                                }
                            }
                        }
                        // Same slot rule as above: the index advances for every DataExtRet, even
                        // when its name is empty and nothing is stored.
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.DataExtRet.ToString()))
                        {
                            if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText))
                            {
                                objInventorySiteList.DataExtName[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    objInventorySiteList.DataExtValue[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            CountDataExt++;
                        }
                        #endregion
                    }
                    this.Add(objInventorySiteList);
                }
                else
                {
                    // Null tells the caller the load was cancelled. The partly filled collection
                    // is still reachable through the instance itself.
                    return null;
                }
            }
            return this;
        }

        /// <summary>
        /// Variant whose ToDate is a string, passed unchanged to the same two date helpers, while
        /// FromDate stays a DateTime. Everything after the fetch matches the other populate
        /// overloads, including returning this on an empty reply and null on cancel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public Collection<InventorySiteList> PopulateInventorySiteList(string QBFileName, DateTime FromDate, string ToDate, Boolean inActiveFilter)
        {
            string StrInventorySiteListXml = string.Empty;

            if (!inActiveFilter)
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookByDate("InventorySiteQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("InventorySiteQueryRq", QBFileName, FromDate, ToDate);
            }

            XmlDocument inventorySiteListDoc = new XmlDocument();

            // The null-or-empty guard runs before LoadXml here too, so an empty reply never
            // reaches the parser.
            if (StrInventorySiteListXml == string.Empty || StrInventorySiteListXml == null)
            {
                return this;
            }
            inventorySiteListDoc.LoadXml(StrInventorySiteListXml);
            this.XmlFileData = StrInventorySiteListXml;

            int CountDataExt = 0;

            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            foreach (XmlNode InventorySiteListNode in inventorySiteListDoc.GetElementsByTagName(QBXmlInventorySiteList.InventorySiteRet.ToString()))
            {
                CountDataExt = 0;
                // A pending cancel makes this overload return null at the first site reached after
                // the cancel.
                if (!backgroundWorkerQBItemLoader.CancellationPending)
                {
                    InventorySiteList objInventorySiteList = new InventorySiteList();
                    foreach (XmlNode InventorySiteListChildNode in InventorySiteListNode.ChildNodes)
                    {
                        #region populate InventorySiteList Data
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ListID.ToString()))
                        {
                            objInventorySiteList.ListID = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Name.ToString()))
                        {
                            objInventorySiteList.Name = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsActive.ToString()))
                        {
                            objInventorySiteList.IsActive = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteDesc.ToString()))
                        {
                            objInventorySiteList.SiteDesc = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Contact.ToString()))
                        {
                            objInventorySiteList.Contact = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Phone.ToString()))
                        {
                            objInventorySiteList.Phone = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Fax.ToString()))
                        {
                            objInventorySiteList.Fax = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.Email.ToString()))
                        {
                            objInventorySiteList.Email = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.IsDefaultSite.ToString()))
                        {
                            objInventorySiteList.IsDefaultSite = InventorySiteListChildNode.InnerText;
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.SiteAddress.ToString()))
                        {
                            foreach (XmlNode SiteAddressChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr1.ToString()))
                                {
                                    objInventorySiteList.SiteAddr1 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr2.ToString()))
                                {
                                    objInventorySiteList.SiteAddr2 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr3.ToString()))
                                {
                                    objInventorySiteList.SiteAddr3 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr4.ToString()))
                                {
                                    objInventorySiteList.SiteAddr4 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Addr5.ToString()))
                                {
                                    objInventorySiteList.SiteAddr5 = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.City.ToString()))
                                {
                                    objInventorySiteList.SiteCity = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.State.ToString()))
                                {
                                    objInventorySiteList.SiteState = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.PostalCode.ToString()))
                                {
                                    objInventorySiteList.SitePostalCode = SiteAddressChildNode.InnerText;
                                }
                                if (SiteAddressChildNode.Name.Equals(QBXmlInventorySiteList.Country.ToString()))
                                {
                                    objInventorySiteList.SiteCountry = SiteAddressChildNode.InnerText;
                                }
                            }
                        }
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.ParentSiteRef.ToString()))
                        {
                            foreach (XmlNode ParentSiteRefChildNode in InventorySiteListChildNode.ChildNodes)
                            {
                                if (ParentSiteRefChildNode.Name.Equals(QBXmlInventorySiteList.FullName.ToString()))
                                {
                                    objInventorySiteList.ParentSiteRefFullName = ParentSiteRefChildNode.InnerText;
                                }
                            }
                        }
                        // DataExtRet children fill the arrays by position, with CountDataExt reset
                        // to 0 for each site above.
                        if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteList.DataExtRet.ToString()))
                        {
                            if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText))
                            {
                                objInventorySiteList.DataExtName[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtName").InnerText;
                                if (!string.IsNullOrEmpty(InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    objInventorySiteList.DataExtValue[CountDataExt] = InventorySiteListChildNode.SelectSingleNode("./DataExtValue").InnerText;
                                }
                            }
                            CountDataExt++;
                        }
                        #endregion
                    }
                    this.Add(objInventorySiteList);
                }
                else
                {
                    // Sites already appended in this call stay in the collection even though null
                    // is returned.
                    return null;
                }
            }
            return this;
        }

        /// <summary>
        /// Returns the cached reply text. It is string.Empty before any non-empty fetch, the latest
        /// populate reply after one, and null after GetAllInventorySiteList.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }
}
