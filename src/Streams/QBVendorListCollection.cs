/*
 * Fetches the vendor list from QuickBooks as an XML response string and turns it into either a
 * list of distinct vendor names or VendorList records appended to this collection. Each method
 * asks QBCommonUtilities for a "VendorQueryRq" response, which can be unfiltered,
 * inactive-filtered or date-bounded. It loads the response into an XmlDocument and walks every
 * VendorRet element, matching each child's tag against the name of a QBVendorList enum member. A
 * background worker on the open TransactionImporter form is checked once per vendor, so a pending
 * cancel stops the work. The raw response is kept in XmlFileData for GetXmlFileData, and
 * GetAllVendorList also hands a "name : Vendor" list to the object CommonUtilities.GetInstance()
 * returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows.Forms; 
using DataProcessingBlocks;

namespace Streams
{
    /// <summary>
    /// Holds VendorList records filled by the PopulateVendorList overloads. No method here clears
    /// the collection. Calling a populate overload twice on the same instance therefore appends the
    /// second batch after the first, and a vendor present in both responses appears twice. Use a
    /// fresh instance for each load when that matters.
    /// </summary>
    public class QBVendorListCollection : Collection<VendorList>
    {
        #region Member Variables

        /// <summary>
        /// Raw XML text of the most recent response that had data. It starts empty and each
        /// populate call that gets a non-empty response overwrites it. GetAllVendorList sets it to
        /// null at its end, so GetXmlFileData shows whichever of these happened last.
        /// </summary>
        string XmlFileData = string.Empty;

        #endregion

        #region GetAllVendorList

        /// <summary>
        /// Returns each distinct vendor Name in document order. As a side effect, it replaces the
        /// shared VendorListWithType list with the same names tagged as vendors. It reads only the
        /// Name child of each vendor and never adds to or changes this collection's items.
        /// </summary>
        public List<string> GetAllVendorList(string QBFileName)
        {
            // Requests every vendor for the given company file, with no date or active filter.
            // This is the same helper call the unfiltered populate overload makes when
            // inActiveFilter is false.
            string resXMLStr = QBCommonUtilities.GetListFromQuickBook("VendorQueryRq", QBFileName);

            // Two lists are kept in step: this one holds the bare names used for deduplication and
            // the return value. VendorListWithType holds the display strings, in the same order
            // and at the same positions.
            List<string> allVendorList = new List<string>();
            List<string> VendorListWithType = new List<string>();

            XmlDocument VendorXmlDoc = new XmlDocument();

            // An empty or null response returns an empty list before any other work. In that case
            // XmlFileData and the shared VendorListWithType keep their previous values, because
            // the early return skips the assignments below.
            if (resXMLStr == string.Empty || resXMLStr==null)
            {
                return allVendorList;
            }


            // XmlDocument.LoadXml throws an XmlException on malformed text. Nothing in this method
            // catches it, so it reaches the caller, and the shared vendor list is not replaced.
            VendorXmlDoc.LoadXml(resXMLStr);
            XmlFileData = resXMLStr;

            // The method requires a form registered in Application.OpenForms under the name
            // "TransactionImporter". The cast and the member access on the next line read its
            // backgroundWorkerQBItemLoader, whose CancellationPending flag is checked for each
            // vendor.
            TransactionImporter.TransactionImporter objTransactionImporter = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            BackgroundWorker bkWorker = objTransactionImporter.backgroundWorkerQBItemLoader;

            // GetElementsByTagName finds VendorRet elements at any depth and returns them in
            // document order. Tags are compared with the enum member's ToString() output using an
            // ordinal, case-sensitive comparison, so the enum spelling must match the XML tag
            // exactly.
            foreach (XmlNode oNodes in VendorXmlDoc.GetElementsByTagName(QBVendorList.VendorRet.ToString()))
            {
                // A pending cancel skips the vendor body, but the outer loop runs to its end
                // without adding anything more. After a cancel, the method still returns normally
                // and publishes the names gathered before the flag was seen.
                if (!bkWorker.CancellationPending)
                {
                    foreach (XmlNode oNode in oNodes.ChildNodes)
                    {

                        // Only the Name child matters here. Every other child of the vendor
                        // element is ignored, so this pass is much lighter than the populate
                        // overloads.
                        if (oNode.Name.Equals(QBVendorList.Name.ToString()))
                        {
                            // Duplicate names keep their first occurrence. For example, names
                            // "ABC", "XYZ", "ABC" produce ["ABC", "XYZ"] and two display strings.
                            // List.Contains uses case-sensitive string equality, so "abc" and
                            // "ABC" both survive.
                            if (!allVendorList.Contains(oNode.InnerText))
                            {
                                allVendorList.Add(oNode.InnerText);

                                // Example: the name "ABC" becomes "ABC     :     Vendor", with
                                // five spaces on each side of the colon. Anything that splits
                                // these entries back into name and type depends on this exact
                                // separator.
                                string NameWithType = oNode.InnerText + "     :     " + "Vendor";
                                VendorListWithType.Add(NameWithType);
                            }
                        }
                    }
                }
            }

            // Replaces the list reference on the shared CommonUtilities instance rather than
            // merging into it. A previous VendorListWithType is discarded, even when this run was
            // cancelled part way and holds fewer names.
            DataProcessingBlocks.CommonUtilities.GetInstance().VendorListWithType = VendorListWithType;

            // Clearing the field makes GetXmlFileData return null after a GetAllVendorList call
            // that received data. The populate overloads, by contrast, leave the response text in
            // place.
            XmlFileData = null;
            VendorXmlDoc = null;
            resXMLStr = null;

            return allVendorList;
        }

        #endregion

        #region Populate function for Vendor with date filter - ok
        /// <summary>
        /// Date-filtered load in which ToDate arrives as a string. It appends one VendorList per
        /// VendorRet to this collection and returns this instance. It returns null if a cancel is
        /// seen, and any vendors added before that stay in the collection.
        /// </summary>
        public Collection<VendorList> PopulateVendorList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            string resXMLStr = string.Empty;
            // The flag only chooses the helper: false calls GetListFromQuickBookByDate, and true
            // calls GetListFromQuickBookByDateForInActiveFilter. Parsing below is identical for
            // both, so any difference in the results comes from the request the helper builds.
            if (inActiveFilter == false)
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBookByDate("VendorQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("VendorQueryRq", QBFileName, FromDate, ToDate);
                
            }
            

            // Declared outside the loop but assigned a new VendorList for every vendor. Each
            // record added to the collection is therefore a separate object.
            VendorList objVendorList;

            TransactionImporter.TransactionImporter objTransactionImporter = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            BackgroundWorker bkWorker = objTransactionImporter.backgroundWorkerQBItemLoader;

            XmlDocument VendorXmlDoc = new XmlDocument();
            // Slot counter for the current vendor's DataExtName and DataExtValue arrays. It is
            // reset to 0 at the start of each VendorRet and advanced once for every DataExtRet
            // child.
            int indx = 0;
            string ParentRefList = string.Empty;
            string DecimalSymbol = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Only an empty response skips parsing. In that case the method returns this
            // unchanged, which may still hold items from earlier calls, and XmlFileData keeps its
            // old text.
            if (resXMLStr != string.Empty)
            {
                VendorXmlDoc.LoadXml(resXMLStr);
                // The response text is stored before the walk starts. Even a load that is
                // cancelled part way leaves the full XML available through GetXmlFileData.
                XmlFileData = resXMLStr;

                foreach (XmlNode oNodes in VendorXmlDoc.GetElementsByTagName(QBVendorList.VendorRet.ToString()))
                {
                    // Resetting here makes each vendor's custom fields start at slot 0, however
                    // many the previous vendor had. Without it, the second vendor's first field
                    // would land after the first vendor's last one.
                    indx = 0;

                    // Checked once per vendor, before the vendor is built. A vendor whose parsing
                    // has begun is always finished and added; the cancel takes effect at the next
                    // VendorRet.
                    if (!bkWorker.CancellationPending)
                    {
                        // A fresh record per vendor means no values carry over between vendors.
                        // Fields whose tags are absent keep whatever value VendorList starts with.
                        objVendorList = new VendorList();

                        // Each child is tested against every tag name with independent ifs, not
                        // else-if. Because the tag names differ, at most one branch matches per
                        // child. If a tag appears twice, the later value overwrites the earlier
                        // one.
                        foreach (XmlNode oNode in oNodes.ChildNodes)
                        {
                            if (oNode.Name.Equals(QBVendorList.ListID.ToString()))
                            {
                                // Only slot 0 of ListID is written. ListID must already exist on
                                // the new VendorList with at least one slot, since this line
                                // indexes into it rather than creating it.
                                objVendorList.ListID[0] = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Name.ToString()))
                            {
                                objVendorList.Name = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsActive.ToString()))
                            {
                                // Stored as the element's raw text, not parsed to a bool.
                                // CreditLimit, Balance and IsVendorEligibleFor1099 are likewise
                                // kept as the text that arrived.
                                objVendorList.IsActive = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.CompanyName.ToString()))
                            {
                                objVendorList.CompanyName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Salutation.ToString()))
                            {
                                objVendorList.Salutation = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.FirstName.ToString()))
                            {
                                objVendorList.FirstName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.MiddleName.ToString()))
                            {
                                objVendorList.MiddleName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.LastName.ToString()))
                            {
                                objVendorList.LastName = oNode.InnerText;
                            }
                            // The address is nested, so only this block's children are read and
                            // flattened into Addr1–Addr5, City, State, PostalCode, Country and
                            // Note. Tags with these names outside VendorAddress are not matched.
                            if (oNode.Name.Equals(QBVendorList.VendorAddress.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.Addr1.ToString()))
                                    {
                                        objVendorList.Addr1 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr2.ToString()))
                                    {
                                        objVendorList.Addr2 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr3.ToString()))
                                    {
                                        objVendorList.Addr3 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr4.ToString()))
                                    {
                                        objVendorList.Addr4 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr5.ToString()))
                                    {
                                        objVendorList.Addr5 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.City.ToString()))
                                    {
                                        objVendorList.City = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.State.ToString()))
                                    {
                                        objVendorList.State = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.PostalCode.ToString()))
                                    {
                                        objVendorList.PostalCode = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Country.ToString()))
                                    {
                                        objVendorList.Country = oNode1.InnerText;
                                    }
                                    // This Note comes from inside VendorAddress. It is separate
                                    // from the vendor-level Notes element read further down.
                                    if (oNode1.Name.Equals(QBVendorList.Note.ToString()))
                                    {
                                        objVendorList.Note = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.Phone.ToString()))
                            {
                                objVendorList.Phone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltPhone.ToString()))
                            {
                                objVendorList.AltPhone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Fax.ToString()))
                            {
                                objVendorList.Fax = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Email.ToString()))
                            {
                                objVendorList.Email = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Contact.ToString()))
                            {
                                objVendorList.Contact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltContact.ToString()))
                            {
                                objVendorList.AltContact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.NameOnCheck.ToString()))
                            {
                                objVendorList.NameOnCheck = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AccountNumber.ToString()))
                            {
                                objVendorList.AccountNumber = oNode.InnerText;
                            }
                            // Vendor-level Notes, read from a direct child of VendorRet. It is
                            // distinct from the address Note above.
                            if (oNode.Name.Equals(QBVendorList.Notes.ToString()))
                            {
                                objVendorList.Notes = oNode.InnerText;
                            }
                            // For reference elements, only the FullName child is kept, and any
                            // other child of the reference is ignored. TermsRef, BillingRateRef,
                            // PrefillAccountRef and CurrencyRef below follow the same pattern.
                            if (oNode.Name.Equals(QBVendorList.VendorTypeRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.VendorTypeFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.TermsRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.TermFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.CreditLimit.ToString()))
                            {
                                // Kept as text, so no number parsing or culture-specific decimal
                                // handling takes place at this point.
                                objVendorList.CreditLimit = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.VendorTaxIdent.ToString()))
                            {
                                objVendorList.VendorTaxIndent = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsVendorEligibleFor1099.ToString()))
                            {
                                objVendorList.IsVendorEligibleFor1099 = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Balance.ToString()))
                            {
                                objVendorList.Balance = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.BillingRateFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.ExternalGUID.ToString()))
                            {
                                objVendorList.ExternalGUID = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.PrefillAccountRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.PrefillAccountRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.CurrencyRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            // Each DataExtRet is one custom field. It must contain both
                            // DataExtName and DataExtValue children: SelectSingleNode returns null
                            // for a missing child, and InnerText is read from the result directly.
                            if (oNode.Name.Equals(QBVendorList.DataExtRet.ToString()))
                            {
                                // A blank name skips storing, but indx still advances. For
                                // example, names "A", "", "C" fill DataExtName[0]="A" and
                                // DataExtName[2]="C", while slot 1 keeps its prior value. A blank
                                // value with a non-blank name stores only the name.
                                if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    objVendorList.DataExtName[indx] = oNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        objVendorList.DataExtValue[indx] = oNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // The counter advances for every DataExtRet, stored or not. A
                                // field's slot therefore equals its position among this vendor's
                                // DataExtRet elements.
                                indx++;
                            }
                        }
                        // The record is added only after every child of the vendor has been
                        // processed, so the collection never holds a half-filled vendor.
                        this.Add(objVendorList);
                    }
                    else
                    {
                        // Returning null instead of this is how the caller learns of a cancel.
                        // Vendors added before this point remain in the collection, and the
                        // RemoveAll below is skipped.
                        return null;
                    }
                }
                // Empties the parsed document once the walk is done. XmlFileData still holds the
                // response text.
                VendorXmlDoc.RemoveAll();
            }
            // Returns this same instance, not a copy, so the caller's reference and this
            // collection are one object.
            return this;
        }
        #endregion

        #region Populate function for Vendor without filter - ok
        /// <summary>
        /// Unfiltered overload. When inActiveFilter is false, it makes the same request as
        /// GetAllVendorList; when true, it calls GetListFromQuickBookForInactive. Parsing matches
        /// the date-filtered overloads, and the null-on-cancel contract is the same.
        /// </summary>
        public Collection<VendorList> PopulateVendorList(string QBFileName, bool inActiveFilter)
        {
            string resXMLStr = string.Empty;
            if (inActiveFilter == false)
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBook("VendorQueryRq", QBFileName);
            }
            else
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBookForInactive("VendorQueryRq", QBFileName);
            }
            
            VendorList objVendorList;

            TransactionImporter.TransactionImporter objTransactionImporter = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            BackgroundWorker bkWorker = objTransactionImporter.backgroundWorkerQBItemLoader;

            XmlDocument VendorXmlDoc = new XmlDocument();

            int indx = 0;

            string ParentRefList = string.Empty;

            string DecimalSymbol = System.Globalization.RegionInfo.CurrentRegion.DisplayName;

            // With an empty response, the method returns this untouched, with no parsing and no
            // change to XmlFileData.
            if (resXMLStr != string.Empty)
            {
                VendorXmlDoc.LoadXml(resXMLStr);
                XmlFileData = resXMLStr;

                foreach (XmlNode oNodes in VendorXmlDoc.GetElementsByTagName(QBVendorList.VendorRet.ToString()))
                {
                    // The per-vendor reset of the custom-field slot happens here, followed by the
                    // cancel check on the next line. Both work as in the date-filtered overload.
                    indx = 0;
                    if (!bkWorker.CancellationPending)
                    {
                        objVendorList = new VendorList();

                        foreach (XmlNode oNode in oNodes.ChildNodes)
                        {
                            if (oNode.Name.Equals(QBVendorList.ListID.ToString()))
                            {
                                // Only the first ListID slot is filled, as in the other overloads.
                                objVendorList.ListID[0] = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Name.ToString()))
                            {
                                objVendorList.Name = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsActive.ToString()))
                            {
                                objVendorList.IsActive = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.CompanyName.ToString()))
                            {
                                objVendorList.CompanyName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Salutation.ToString()))
                            {
                                objVendorList.Salutation = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.FirstName.ToString()))
                            {
                                objVendorList.FirstName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.MiddleName.ToString()))
                            {
                                objVendorList.MiddleName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.LastName.ToString()))
                            {
                                objVendorList.LastName = oNode.InnerText;
                            }
                            // Address children are flattened in the same way as in the
                            // date-filtered overload, including the separate address Note.
                            if (oNode.Name.Equals(QBVendorList.VendorAddress.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.Addr1.ToString()))
                                    {
                                        objVendorList.Addr1 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr2.ToString()))
                                    {
                                        objVendorList.Addr2 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr3.ToString()))
                                    {
                                        objVendorList.Addr3 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr4.ToString()))
                                    {
                                        objVendorList.Addr4 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr5.ToString()))
                                    {
                                        objVendorList.Addr5 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.City.ToString()))
                                    {
                                        objVendorList.City = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.State.ToString()))
                                    {
                                        objVendorList.State = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.PostalCode.ToString()))
                                    {
                                        objVendorList.PostalCode = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Country.ToString()))
                                    {
                                        objVendorList.Country = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Note.ToString()))
                                    {
                                        objVendorList.Note = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.Phone.ToString()))
                            {
                                objVendorList.Phone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltPhone.ToString()))
                            {
                                objVendorList.AltPhone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Fax.ToString()))
                            {
                                objVendorList.Fax = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Email.ToString()))
                            {
                                objVendorList.Email = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Contact.ToString()))
                            {
                                objVendorList.Contact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltContact.ToString()))
                            {
                                objVendorList.AltContact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.NameOnCheck.ToString()))
                            {
                                objVendorList.NameOnCheck = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AccountNumber.ToString()))
                            {
                                objVendorList.AccountNumber = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Notes.ToString()))
                            {
                                objVendorList.Notes = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.VendorTypeRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.VendorTypeFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.TermsRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.TermFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            // CreditLimit is kept as raw text here as well.
                            if (oNode.Name.Equals(QBVendorList.CreditLimit.ToString()))
                            {
                                objVendorList.CreditLimit = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.VendorTaxIdent.ToString()))
                            {
                                objVendorList.VendorTaxIndent = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsVendorEligibleFor1099.ToString()))
                            {
                                objVendorList.IsVendorEligibleFor1099 = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Balance.ToString()))
                            {
                                objVendorList.Balance = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.BillingRateFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.ExternalGUID.ToString()))
                            {
                                objVendorList.ExternalGUID = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.PrefillAccountRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.PrefillAccountRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.CurrencyRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            // This branch compares the tag against the name of QBXmlCustomerList's
                            // DataExtRet member. It fires for any child whose tag equals that
                            // name.
                            if (oNode.Name.Equals(QBXmlCustomerList.DataExtRet.ToString()))
                            {
                                // The same slot rule applies: a blank DataExtName leaves its slot
                                // untouched, but the counter still moves on.
                                if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    objVendorList.DataExtName[indx] = oNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        objVendorList.DataExtValue[indx] = oNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                indx++;
                            }

                        }
                        // Appended after the vendor's last child is read. One record is added per
                        // VendorRet processed before any cancel.
                        this.Add(objVendorList);
                    }
                    else
                    {
                        // On cancel, earlier vendors stay in the collection and the caller
                        // receives null.
                        return null;
                    }
                }
                // Runs only when the walk finishes without a cancel.
                VendorXmlDoc.RemoveAll();
            }

            // Returns this instance, including any items from earlier populate calls on it.
            return this;
        }
        #endregion

        #region Populate function for Vendor list with date range
        /// <summary>
        /// Date-range overload with both bounds as DateTime. It chooses between the same two
        /// helpers as the string-ToDate overload, according to inActiveFilter, then parses exactly
        /// as the other overloads do.
        /// </summary>
        public Collection<VendorList> PopulateVendorList(string QBFileName, DateTime FromDate,DateTime ToDate, bool inActiveFilter)
        {
            string resXMLStr = string.Empty;
            if (inActiveFilter == false)
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBookByDate("VendorQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                resXMLStr = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("VendorQueryRq", QBFileName, FromDate, ToDate);
                
            }

            VendorList objVendorList;

            TransactionImporter.TransactionImporter objTransactionImporter = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            BackgroundWorker bkWorker = objTransactionImporter.backgroundWorkerQBItemLoader;

            XmlDocument VendorXmlDoc = new XmlDocument();

            int indx = 0;

            string ParentRefList = string.Empty;

            string DecimalSymbol = System.Globalization.RegionInfo.CurrentRegion.DisplayName;

            // An empty response skips everything below, and the collection is returned as it was.
            if (resXMLStr != string.Empty)
            {
                VendorXmlDoc.LoadXml(resXMLStr);
                // The text is stored before the walk, so it is kept even when the load is
                // cancelled.
                XmlFileData = resXMLStr;

                foreach (XmlNode oNodes in VendorXmlDoc.GetElementsByTagName(QBVendorList.VendorRet.ToString()))
                {
                    // The slot counter restarts for each vendor.
                    indx = 0;
                    // A cancel seen here stops the load before this vendor is built.
                    if (!bkWorker.CancellationPending)
                    {
                        objVendorList = new VendorList();

                        foreach (XmlNode oNode in oNodes.ChildNodes)
                        {
                            if (oNode.Name.Equals(QBVendorList.ListID.ToString()))
                            {
                                // ListID slot 0 is the only one written.
                                objVendorList.ListID[0] = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Name.ToString()))
                            {
                                objVendorList.Name = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsActive.ToString()))
                            {
                                objVendorList.IsActive = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.CompanyName.ToString()))
                            {
                                objVendorList.CompanyName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Salutation.ToString()))
                            {
                                objVendorList.Salutation = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.FirstName.ToString()))
                            {
                                objVendorList.FirstName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.MiddleName.ToString()))
                            {
                                objVendorList.MiddleName = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.LastName.ToString()))
                            {
                                objVendorList.LastName = oNode.InnerText;
                            }
                            // The nested address block is read child by child into the flat
                            // address fields.
                            if (oNode.Name.Equals(QBVendorList.VendorAddress.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.Addr1.ToString()))
                                    {
                                        objVendorList.Addr1 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr2.ToString()))
                                    {
                                        objVendorList.Addr2 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr3.ToString()))
                                    {
                                        objVendorList.Addr3 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr4.ToString()))
                                    {
                                        objVendorList.Addr4 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Addr5.ToString()))
                                    {
                                        objVendorList.Addr5 = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.City.ToString()))
                                    {
                                        objVendorList.City = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.State.ToString()))
                                    {
                                        objVendorList.State = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.PostalCode.ToString()))
                                    {
                                        objVendorList.PostalCode = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Country.ToString()))
                                    {
                                        objVendorList.Country = oNode1.InnerText;
                                    }
                                    if (oNode1.Name.Equals(QBVendorList.Note.ToString()))
                                    {
                                        objVendorList.Note = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.Phone.ToString()))
                            {
                                objVendorList.Phone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltPhone.ToString()))
                            {
                                objVendorList.AltPhone = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Fax.ToString()))
                            {
                                objVendorList.Fax = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Email.ToString()))
                            {
                                objVendorList.Email = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Contact.ToString()))
                            {
                                objVendorList.Contact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AltContact.ToString()))
                            {
                                objVendorList.AltContact = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.NameOnCheck.ToString()))
                            {
                                objVendorList.NameOnCheck = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.AccountNumber.ToString()))
                            {
                                objVendorList.AccountNumber = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Notes.ToString()))
                            {
                                objVendorList.Notes = oNode.InnerText;
                            }
                            // From VendorTypeRef, only FullName is taken.
                            if (oNode.Name.Equals(QBVendorList.VendorTypeRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.VendorTypeFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.TermsRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.TermFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.CreditLimit.ToString()))
                            {
                                objVendorList.CreditLimit = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.VendorTaxIdent.ToString()))
                            {
                                objVendorList.VendorTaxIndent = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.IsVendorEligibleFor1099.ToString()))
                            {
                                objVendorList.IsVendorEligibleFor1099 = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.Balance.ToString()))
                            {
                                objVendorList.Balance = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.BillingRateRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.BillingRateFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.ExternalGUID.ToString()))
                            {
                                objVendorList.ExternalGUID = oNode.InnerText;
                            }
                            if (oNode.Name.Equals(QBVendorList.PrefillAccountRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.PrefillAccountRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            if (oNode.Name.Equals(QBVendorList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode oNode1 in oNode.ChildNodes)
                                {
                                    if (oNode1.Name.Equals(QBVendorList.FullName.ToString()))
                                    {
                                        objVendorList.CurrencyRefFullName = oNode1.InnerText;
                                    }
                                }
                            }
                            // The custom-field branch follows the same rules: both child elements
                            // must be present, and the slot is the field's position among this
                            // vendor's DataExtRet elements.
                            if (oNode.Name.Equals(QBVendorList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    objVendorList.DataExtName[indx] = oNode.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(oNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        objVendorList.DataExtValue[indx] = oNode.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // The counter advances even when nothing was stored for this
                                // field.
                                indx++;
                            }
                        }
                        // The finished record is added to this collection.
                        this.Add(objVendorList);
                    }
                    else
                    {
                        // A null result signals the cancel; partial results stay in the
                        // collection.
                        return null;
                    }
                }
                // Clears the document only after a complete walk.
                VendorXmlDoc.RemoveAll();
            }

            // Returns this instance.
            return this;
        }
        #endregion

        /// <summary>
        /// Returns the raw XML of the last load that stored it. The value is empty before any
        /// successful load and null after a GetAllVendorList call that received data. It is not a
        /// copy taken per call, so a later load replaces it.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
