/*
 * Fetches vehicle mileage records through QBCommonUtilities with a "VehicleMileageQueryRq" request
 * and turns each VehicleMileageRet element of the XML reply into a VehicleMileageList object.
 * Every loader follows the same path: fetch the response text, parse it into an XmlDocument, store
 * the raw text in XmlFileData, then walk each VehicleMileageRet and copy matching child elements
 * into a new record appended to this collection. The loaders differ in which QBCommonUtilities
 * call and filters they use and, in one case, in how trip dates are formatted.
 * GetAllVehicleMileageList instead returns distinct TxnID strings and adds nothing to the
 * collection. All of them check the TransactionImporter form's backgroundWorkerQBItemLoader for
 * cancellation before each record, so that form must be open while they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using DataProcessingBlocks;

namespace Streams
{
    #region QBVehicleMileage collection
    /// <summary>
    /// Because the class derives from Collection&lt;VehicleMileageList&gt;, each Populate method
    /// adds its records to this same instance and returns it. Callers therefore get a reference to
    /// shared state, not a fresh list. Nothing in the class clears the collection, so calling two
    /// loaders on one instance leaves both result sets in it, one after the other, including any
    /// records that appear in both.
    /// </summary>
    public class QBVehicleMileageListCollection : System.Collections.ObjectModel.Collection<VehicleMileageList>
    {
        /// <summary>
        /// Runs an unfiltered mileage query and returns each distinct TxnID in the order it first
        /// appears. Only the TxnID child of each VehicleMileageRet is read, and the collection
        /// itself is left unchanged. The raw response is still kept in XmlFileData, so
        /// GetXmlFileData reflects this call afterwards.
        /// </summary>
        public List<string> GetAllVehicleMileageList(string QBFileName)
        {
            // Only the file name is passed, so no date range or entity filter narrows the request.
            // This is the same call that PopulateVehiclemileageList(string) makes.
            string strVehicleMileageList = QBCommonUtilities.GetListFromQuickBook("VehicleMileageQueryRq", QBFileName);
            List<string> newVehiclemileageListFromQBD = new List<string>();
            // The document is created before the response is checked, so it exists but stays
            // unused when the response is empty.
            XmlDocument inputXMLDocVehicleMileageListFromQBD = new XmlDocument();
            // Both null and empty responses skip parsing here. The Populate methods test only for
            // the empty string.
            if (!(strVehicleMileageList == string.Empty) && !(strVehicleMileageList == null))
            {
                // LoadXml throws XmlException on malformed text. That exception leaves this method
                // before XmlFileData is touched and before any ID is collected, so the caller sees
                // the exception and no list.
                inputXMLDocVehicleMileageListFromQBD.LoadXml(strVehicleMileageList);
                // Assigned only after LoadXml has succeeded, so XmlFileData never holds text that
                // failed to parse.
                this.XmlFileData = strVehicleMileageList;
                // OpenForms["TransactionImporter"] returns null when no open form has that name.
                // The cast then yields null, and reading backgroundWorkerQBItemLoader throws
                // NullReferenceException before any record is read. The TransactionImporter form
                // therefore has to be open whenever this method runs.
                BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
                // GetElementsByTagName matches VehicleMileageRet elements at any depth in the
                // document, in document order. Element names must match exactly, including case.
                foreach (XmlNode OuterNode in inputXMLDocVehicleMileageListFromQBD.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // While cancellation is pending, each remaining record is skipped, but the
                    // loop still runs to the end. The IDs gathered before cancellation are
                    // returned as a normal result, and no null is returned.
                    if (!TransactionWorker.CancellationPending)
                    {
                        foreach (XmlNode innerNode in OuterNode.ChildNodes)
                        {
                            // The element name is compared with string.Equals, which is ordinal
                            // and case-sensitive, against the enum member's name. For example, an
                            // element named "txnid" would not match TxnID.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                // Contains keeps only the first occurrence of each ID. For
                                // responses whose TxnIDs arrive as A, B, A, the result is [A, B].
                                // Blank TxnID text is also kept once if it occurs.
                                if (!newVehiclemileageListFromQBD.Contains(innerNode.InnerText))
                                {
                                    newVehiclemileageListFromQBD.Add(innerNode.InnerText);
                                }
                            }
                        }
                    }
                }
            }
            // An empty or null response gives an empty list, not null, so callers can iterate the
            // result without a null check.
            return newVehiclemileageListFromQBD;
        }
        /// <summary>
        /// Holds the raw XML text of the most recent response that parsed successfully. Every
        /// loader in this class writes it, so the value belongs to whichever method ran last with a
        /// non-empty, well-formed response. It starts as string.Empty, and an empty response leaves
        /// the previous value in place.
        /// </summary>
        private string XmlFileData = string.Empty;
        /// <summary>
        /// Loads mileage records for a date range and, unlike every other loader here, reformats
        /// TripStartDate and TripEndDate by region. It sends the same request with the same
        /// arguments as PopulateVehicleMileageList(string, DateTime, DateTime); the two differ only
        /// in date handling. An empty response adds nothing; any other response must be well-formed
        /// XML or LoadXml throws. Records are appended to this instance, which is returned; null is
        /// returned on cancellation.
        /// </summary>
        public Collection<VehicleMileageList> PopulateVehicelMileageList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The region is read once, before the request is sent. Every record in this call is
            // then formatted by the same rule, even if the region changes while the records are
            // parsed.
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Dates are passed as DateTime values, so how the range is written into the request is
            // decided inside GetListFromQuickBook.
            string strVehiclemileageList = QBCommonUtilities.GetListFromQuickBook("VehicleMileageQueryRq", QBFileName, FromDate, ToDate);
            if (strVehiclemileageList == string.Empty)
                return this;
            XmlDocument inputXMLDocVehiclemileageList = new XmlDocument();
            // If parsing throws, the method ends before XmlFileData or the collection changes.
            inputXMLDocVehiclemileageList.LoadXml(strVehiclemileageList);
            // Set before any record is read, so after a cancellation XmlFileData already holds
            // this response even though the method returns null.
            this.XmlFileData = strVehiclemileageList;
            // The TransactionImporter form has to be open here, as in every loader in this class.
            // Otherwise the lookup gives null and this line throws.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            foreach (XmlNode OuterNode in inputXMLDocVehiclemileageList.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
            {
                // Cancellation is checked once per VehicleMileageRet, before that record is built.
                // A record already being parsed is finished first.
                if (!TransactionWorker.CancellationPending)
                {
                    // A new object is made for each record, so no value carries over from the
                    // previous one. Elements that are missing leave the matching property at
                    // whatever VehicleMileageList sets by default.
                    VehicleMileageList localVehiclemileageList = new VehicleMileageList();
                    // Each child is tested against every field name in turn, without else-if, and
                    // the names differ, so at most one branch assigns per child. If an element
                    // repeats, the later value overwrites the earlier one, so the last occurrence
                    // wins.
                    foreach (XmlNode innerNode in OuterNode.ChildNodes)
                    {
                        // Apart from the trip dates in this method, every value is copied as raw
                        // InnerText with no trimming or conversion.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                        {
                            localVehiclemileageList.TxnID = innerNode.InnerText;
                        }

                        // TimeCreated and TimeModified keep the response's own text form and are
                        // not reformatted by region, unlike the trip dates below.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                        {
                            localVehiclemileageList.TimeCreated = innerNode.InnerText;
                        }

                        if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                        {
                            localVehiclemileageList.TimeModified = innerNode.InnerText;
                        }
                        // Convert.ToDateTime parses the text with the current culture. Any time
                        // part that is parsed is dropped by the date-only formats below.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                        {
                            try
                            {
                                DateTime dt = Convert.ToDateTime(innerNode.InnerText);
                                // This is an exact, case-sensitive comparison with the region's
                                // display name. Any other display string, including another
                                // spelling of the same region, takes the day-first branch.
                                if (CountryName == "United States")
                                {
                                    // In a custom format string, "/" is replaced by the current
                                    // culture's date separator. So the output is month/day/year in
                                    // shape, but its separator may not be a slash.
                                    localVehiclemileageList.TripStartDate = dt.ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    // Every region other than the exact "United States" match gets
                                    // day-first output. For example, a parsed value for the third
                                    // day of the eleventh month is written as 03/11/yyyy here, but
                                    // as 11/03/yyyy in the branch above.
                                    localVehiclemileageList.TripStartDate = dt.ToString("dd/MM/yyyy");
                                }
                            }
                            catch
                            {
                                // Any exception from parsing falls back to the original text, so
                                // an unparseable value is stored unchanged instead of stopping the
                                // load. Empty InnerText also lands here, because
                                // Convert.ToDateTime rejects an empty string.
                                localVehiclemileageList.TripStartDate = innerNode.InnerText;
                            }

                        }

                        // TripEndDate follows the same parse, region test and fallback as
                        // TripStartDate. The two dates of one record are formatted independently,
                        // so one can be reformatted while the other stays raw.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                        {
                            try
                            {
                                DateTime dt = Convert.ToDateTime(innerNode.InnerText);

                                if (CountryName == "United States")
                                {
                                    localVehiclemileageList.TripEndDate = dt.ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    localVehiclemileageList.TripEndDate = dt.ToString("dd/MM/yyyy");
                                }
                            }
                            catch
                            {
                                localVehiclemileageList.TripEndDate = innerNode.InnerText;
                            }
                        }
                        // Odometer readings are stored as text. Nothing checks that OdometerEnd is
                        // at least OdometerStart.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                        {
                            localVehiclemileageList.OdometerStart = innerNode.InnerText;
                        }
                        if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                        {
                            localVehiclemileageList.OdometerEnd = innerNode.InnerText;
                        }
                        // TotalMiles is taken as written in the response and is not computed from
                        // the odometer values, so the three fields can disagree.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                        {
                            localVehiclemileageList.TotalMiles = innerNode.InnerText;
                        }
                        // BillableStatus is stored verbatim. No set of allowed values is enforced
                        // here.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                        {
                            localVehiclemileageList.BillableStatus = innerNode.InnerText;
                        }
                        // Notes keeps InnerText, which joins the text of any nested nodes and
                        // drops their markup.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                        {
                            localVehiclemileageList.Notes = innerNode.InnerText;
                        }
                        // For a reference element, only its FullName child is read. Other children
                        // of the reference, and any reference with no FullName, leave
                        // VehicleRefFullName unset.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                        {
                            foreach (XmlNode childnode in innerNode.ChildNodes)
                            {
                                if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                {
                                    localVehiclemileageList.VehicleRefFullName = childnode.InnerText;
                                }

                            }
                        }

                        // The customer reference follows the same rule: FullName only, and the
                        // last FullName wins if several appear.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                        {
                            foreach (XmlNode childnode in innerNode.ChildNodes)
                            {
                                if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                {
                                    localVehiclemileageList.CustomerRefFullName = childnode.InnerText;
                                }

                            }
                        }

                        // The class reference is read the same way as the other references,
                        // through its FullName child.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                        {
                            foreach (XmlNode childnode in innerNode.ChildNodes)
                            {
                                if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                {
                                    localVehiclemileageList.ClassRefFullName = childnode.InnerText;
                                }

                            }
                        }

                        // ItemRefFullName gets the item reference's FullName text. No lookup
                        // confirms that the item exists.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                        {
                            foreach (XmlNode childnode in innerNode.ChildNodes)
                            {
                                if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                {
                                    localVehiclemileageList.ItemRefFullName = childnode.InnerText;
                                }

                            }
                        }

                        // StandardMileageRate and StandardMileageTotalAmount are stored as text.
                        // Their product is not recomputed or checked here.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                        {
                            localVehiclemileageList.StandardMileageRate = innerNode.InnerText;
                        }

                        if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                        {
                            localVehiclemileageList.StandardMileageTotalAmount = innerNode.InnerText;
                        }

                        // BillableRate and BillableAmount are copied as text and are not checked
                        // against TotalMiles.
                        if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                        {
                            localVehiclemileageList.BillableRate = innerNode.InnerText;
                        }
                        if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                        {
                            localVehiclemileageList.BillableAmount = innerNode.InnerText;
                        }

                    }
                    // The record is appended after whatever the collection already held, so
                    // results from earlier calls stay ahead of it.
                    this.Add(localVehiclemileageList);
                }
                else
                {
                    // Returning null here drops the reference to this instance for the caller.
                    // Records already added in this call remain in the collection, and XmlFileData
                    // already holds the new response.
                    return null;
                }
            }

            // The same instance is returned on success and on an empty response. The caller cannot
            // tell from the return value whether any record was added.
            return this;
        }

        /// <summary>
        /// Loads every mileage record with no date or entity filter and stores trip dates exactly
        /// as the response gives them. The field mapping matches PopulateVehicelMileageList except
        /// for that date handling.
        /// </summary>
        public Collection<VehicleMileageList> PopulateVehiclemileageList(string QBFileName)
        {
            string strSalesReceiptList = string.Empty;

            // strSalesReceiptList holds the mileage response text, despite its name. The request
            // sends only the file name.
            strSalesReceiptList = QBCommonUtilities.GetListFromQuickBook("VehicleMileageQueryRq", QBFileName);
            VehicleMileageList localVehicleMileageList;

            // The worker is fetched before the response is checked, so the open-form requirement
            // holds even when the response turns out empty.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Only string.Empty skips parsing. An empty response returns this with no change to
            // the collection or to XmlFileData.
            if (strSalesReceiptList != string.Empty)
            {
                // Malformed XML throws from LoadXml, so no record is added and XmlFileData keeps
                // its earlier value.
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // Stored before the loop, so GetXmlFileData returns this response even if the loop
                // is cancelled partway.
                this.XmlFileData = strSalesReceiptList;
                // Records are built in document order, so the collection follows the order of
                // VehicleMileageRet elements in the response.
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // Cancellation is tested before each record. Once it is seen, the method
                    // returns at once instead of skipping the rest.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // Declared outside the loop but re-created here, so each appended record
                        // is a separate object.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // Trip dates here are stored as raw response text. Only
                            // PopulateVehicelMileageList rewrites them in a region-dependent
                            // format.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // Only the FullName text of VehicleRef is kept. For any element the
                            // code does not name, including other reference children, the data is
                            // dropped.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }
                        }
                        // Added only after all children are read, so a record is never appended
                        // half-filled.
                        this.Add(localVehicleMileageList);
                    }
                    else
                    {

                        // This return skips the RemoveAll below. Records added before cancellation
                        // stay in the collection even though null is returned.
                        return null;
                    }
                }
                // RemoveAll empties the parsed tree after every record is copied. The copied
                // values are strings, which are immutable, so clearing the document cannot change
                // them.
                inputXMLDoc.RemoveAll();
            }
            // Reached after a full pass or an empty response, and returns the same instance in
            // both cases.
            return this;
        }

        /// <summary>
        /// Loads records for a start date given as DateTime and an end value given as a string,
        /// narrowed by entityFilter. Trip dates are stored as raw text. The query is built by
        /// ModifiedGetListFromQuickBook, unlike the DateTime-only overloads, which use
        /// GetListFromQuickBook.
        /// </summary>
        public Collection<VehicleMileageList> ModifiedPopulateVehicleMileageList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter, bool flag)
        {
            string strSalesReceiptList = string.Empty;

            // FromDate, the ToDate string and entityFilter are all passed on unchanged. Their
            // format and how the filter narrows the result are decided inside
            // ModifiedGetListFromQuickBook.
            strSalesReceiptList = QBCommonUtilities.ModifiedGetListFromQuickBook("VehicleMileageQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            VehicleMileageList localVehicleMileageList;

            // The TransactionImporter form has to be open, or this lookup throws before the
            // response is used.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response returns the collection unchanged. A non-empty one has to be
            // well-formed XML.
            if (strSalesReceiptList != string.Empty)
            {
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // Overwrites XmlFileData from any earlier loader once parsing succeeds.
                this.XmlFileData = strSalesReceiptList;
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // Cancellation ends the method with null after the records already added.
                    // Those records are not removed.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // Each VehicleMileageRet gets its own object. Missing elements leave its
                        // properties at their defaults.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // Dates are kept as raw response text, the same as in every loader
                            // except PopulateVehicelMileageList.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // The reference children are handled the same way in all loaders: the
                            // last FullName child wins, and all other children are ignored.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            // Rates and amounts stay as text, so any numeric use needs parsing by
                            // the caller.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }

                        }
                        // Appended after any records from earlier calls on this instance.
                        this.Add(localVehicleMileageList);

                    }
                    else
                    {

                        // Returns null on cancellation and skips the cleanup step.
                        return null;
                    }
                }
                // Clears the parsed tree once its values have been copied into the records.
                inputXMLDoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// This overload matches the one above except that it sends no entity filter. Its date
        /// range comes from a DateTime start and a string end.
        /// </summary>
        public Collection<VehicleMileageList> ModifiedPopulateVehicleMileageList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string strSalesReceiptList = string.Empty;

            // Without entityFilter, the request is narrowed only by the two date values, in the
            // form that ModifiedGetListFromQuickBook accepts.
            strSalesReceiptList = QBCommonUtilities.ModifiedGetListFromQuickBook("VehicleMileageQueryRq", QBFileName, FromDate, ToDate);
            VehicleMileageList localVehicleMileageList;

            // This lookup has the same open-form precondition as the other loaders.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response returns this unchanged. Parsing errors from LoadXml reach the
            // caller.
            if (strSalesReceiptList != string.Empty)
            {
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // Recorded before the loop, so a cancelled load still leaves this response in
                // XmlFileData.
                this.XmlFileData = strSalesReceiptList;
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // Checked once per record. After cancellation, none of the remaining records
                    // are added.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // The record starts empty, and only elements whose names match exactly are
                        // copied into it.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // Trip dates are copied as raw text, with no region-based
                            // reformatting.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // Vehicle, customer, class and item references each contribute only
                            // their FullName text.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            // Numeric fields are copied as text, with no validation.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }

                        }
                        // Added after all of its children have been read.
                        this.Add(localVehicleMileageList);

                    }
                    else
                    {

                        // Returns null on cancellation, leaving the records already added in
                        // place.
                        return null;
                    }
                }
                // Empties the parsed document after all records have been copied.
                inputXMLDoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Loads records narrowed only by entityFilter, with no date range. It uses
        /// GetListFromQuickBookEntityFilter, and the field mapping and date handling match
        /// PopulateVehiclemileageList(string).
        /// </summary>
        public Collection<VehicleMileageList> PopulateVehicleMileageListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string strSalesReceiptList = string.Empty;

            // How entityFilter becomes part of the request is decided in
            // GetListFromQuickBookEntityFilter. This method only parses what comes back.
            strSalesReceiptList = QBCommonUtilities.GetListFromQuickBookEntityFilter("VehicleMileageQueryRq", QBFileName, entityFilter);
            VehicleMileageList localVehicleMileageList;

            // The TransactionImporter form must be open. Cancellation is read from its worker for
            // every record.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response adds nothing and returns this.
            if (strSalesReceiptList != string.Empty)
            {
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // XmlFileData now reflects the entity-filtered response.
                this.XmlFileData = strSalesReceiptList;
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // When cancellation is pending, the method returns null before building the
                    // next record.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // A fresh record is made for each VehicleMileageRet element, at any depth
                        // in the document.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // Trip dates are stored as raw text.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // For the vehicle reference, only the FullName child sets
                            // VehicleRefFullName.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            // Rate and amount texts are kept exactly as received.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }

                        }
                        // Appended in document order after any existing records.
                        this.Add(localVehicleMileageList);

                    }
                    else
                    {

                        // Records added before cancellation remain even though null is returned.
                        return null;
                    }
                }
                // Clears the parsed document after copying.
                inputXMLDoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Loads records in a DateTime range and narrowed by entityFilter through
        /// GetListFromQuickBook. The field mapping is the same as the other loaders', and trip
        /// dates are kept raw.
        /// </summary>
        public Collection<VehicleMileageList> PopulateVehicleMileageList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter, bool flag)
        {
            string strSalesReceiptList = string.Empty;

            // This is the GetListFromQuickBook overload that takes both the date range and the
            // entity filter. The request rules are set there.
            strSalesReceiptList = QBCommonUtilities.GetListFromQuickBook("VehicleMileageQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            VehicleMileageList localVehicleMileageList;

            // This line throws if the TransactionImporter form is not open.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response leaves the collection and XmlFileData unchanged.
            if (strSalesReceiptList != string.Empty)
            {
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // The raw response is stored once LoadXml has accepted it.
                this.XmlFileData = strSalesReceiptList;
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // Cancellation is checked per record, and a cancelled load returns null.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // Each record is built on its own, and unmatched elements are ignored.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // The trip start date is stored as raw text, with no region-based
                            // formatting.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // The last FullName under VehicleRef wins if several are present.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            // Numeric fields are stored unchanged as text.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }

                        }
                        // Added after any records already in the collection.
                        this.Add(localVehicleMileageList);

                    }
                    else
                    {

                        // Earlier records from this call stay in the collection after null is
                        // returned.
                        return null;
                    }
                }
                // Clears the document tree after all records are copied.
                inputXMLDoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Sends the same request, with the same arguments, as PopulateVehicelMileageList but keeps
        /// trip dates exactly as received. Choose this one when the raw date text is needed and the
        /// other when region-formatted dates are wanted.
        /// </summary>
        public Collection<VehicleMileageList> PopulateVehicleMileageList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string strSalesReceiptList = string.Empty;

            // The date range is passed as DateTime values, and GetListFromQuickBook decides how
            // they appear in the request.
            strSalesReceiptList = QBCommonUtilities.GetListFromQuickBook("VehicleMileageQueryRq", QBFileName, FromDate, ToDate);
            VehicleMileageList localVehicleMileageList;

            // The TransactionImporter form must be open, as for every other loader here.
            BackgroundWorker TransactionWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inputXMLDoc = new XmlDocument();
            string CountryName = string.Empty;
            CountryName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Returns this unchanged when the response is empty.
            if (strSalesReceiptList != string.Empty)
            {
                inputXMLDoc.LoadXml(strSalesReceiptList);
                // Stored before the records are read, so it matches the response even after a
                // cancellation.
                this.XmlFileData = strSalesReceiptList;
                foreach (XmlNode outerNode in inputXMLDoc.GetElementsByTagName(QBVehiclemileageList.VehicleMileageRet.ToString()))
                {
                    // Checked before each record is built.
                    if (!TransactionWorker.CancellationPending)
                    {
                        // A new object for each VehicleMileageRet keeps the records independent of
                        // each other.
                        localVehicleMileageList = new VehicleMileageList();
                        foreach (System.Xml.XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TxnID.ToString()))
                            {
                                localVehicleMileageList.TxnID = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeCreated.ToString()))
                            {

                                localVehicleMileageList.TimeCreated = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TimeModified.ToString()))
                            {
                                localVehicleMileageList.TimeModified = innerNode.InnerText;
                            }
                            // The raw trip start text is stored here. PopulateVehicelMileageList
                            // reformats the same field by region.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripStartDate.ToString()))
                            {
                                localVehicleMileageList.TripStartDate = innerNode.InnerText;
                            }
                            // The trip end date is likewise stored as raw text.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TripEndDate.ToString()))
                            {
                                localVehicleMileageList.TripEndDate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerStart.ToString()))
                            {
                                localVehicleMileageList.OdometerStart = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.OdometerEnd.ToString()))
                            {
                                localVehicleMileageList.OdometerEnd = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.TotalMiles.ToString()))
                            {
                                localVehicleMileageList.TotalMiles = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableStatus.ToString()))
                            {
                                localVehicleMileageList.BillableStatus = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.Notes.ToString()))
                            {
                                localVehicleMileageList.Notes = innerNode.InnerText;
                            }
                            // As elsewhere, only the FullName child of each reference is read.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.VehicleRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.VehicleRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.CustomerRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ClassRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.ItemRef.ToString()))
                            {
                                foreach (XmlNode childnode in innerNode.ChildNodes)
                                {
                                    if ((childnode.Name).Equals(QBVehiclemileageList.FullName.ToString()))
                                    {
                                        localVehicleMileageList.ItemRefFullName = childnode.InnerText;
                                    }

                                }
                            }

                            // StandardMileageRate is copied as text and not recomputed.
                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageRate.ToString()))
                            {
                                localVehicleMileageList.StandardMileageRate = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.StandardMileageTotalAmount.ToString()))
                            {
                                localVehicleMileageList.StandardMileageTotalAmount = innerNode.InnerText;
                            }

                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableRate.ToString()))
                            {
                                localVehicleMileageList.BillableRate = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(QBVehiclemileageList.BillableAmount.ToString()))
                            {
                                localVehicleMileageList.BillableAmount = innerNode.InnerText;
                            }

                        }
                        // Appended after the existing contents.
                        this.Add(localVehicleMileageList);

                    }
                    else
                    {

                        // Returns null on cancellation, skipping the cleanup step.
                        return null;
                    }
                }
                // Clears the parsed tree before the successful return.
                inputXMLDoc.RemoveAll();
            }
            return this;
        }
        /// <summary>
        /// Returns the raw response text last stored by any method of this instance. It is
        /// string.Empty until one of them parses a non-empty response. A later empty response, or
        /// one that fails to parse, leaves the previous text in place.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
    #endregion
}
