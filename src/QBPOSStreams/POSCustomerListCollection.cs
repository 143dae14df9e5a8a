/*
 * Queries customers from QuickBooks POS through the Streams.QBCommonUtilities helpers and turns
 * each CustomerRet element of the XML response into a POSCustomerList object. Each
 * PopulateCustomerList overload fetches a response, parses it, walks every CustomerRet in document
 * order, and appends one object per customer to this collection, so repeated calls keep adding to
 * what is already held. Three overloads first split display names into first-name and last-name
 * lists that go into the request. Every fetch stores the raw response text in a shared field that
 * GetXmlFileData returns later. Between customers the loops poll the cancellation flag of a
 * BackgroundWorker owned by the open TransactionImporter form, and a cancelled
 * PopulateCustomerList run returns null instead of the collection.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Globalization;

namespace QBPOSStreams
{
    /// <summary>
    /// Holds the POSCustomerList objects built from POS responses. Because it derives from
    /// Collection&lt;POSCustomerList&gt;, every PopulateCustomerList overload adds to this same
    /// instance and returns it. Nothing in these overloads clears earlier contents, so two calls on
    /// one instance give the customers of both responses, with duplicates if the responses overlap.
    /// GetAllPOSCustomerList is the only public method here that does not add to the collection.
    /// </summary>
    public class POSCustomerListCollection : Collection<POSCustomerList>
    {
        #region Member Variables
        /// <summary>
        /// Raw XML text of the most recent response that a method stored. It starts as an empty
        /// string and is overwritten on each fetch. GetXmlFileData hands the text back to callers.
        /// The overloads that test for an empty response before parsing also store an empty
        /// response, so an empty reply replaces the previous text. The string-ToDate overload
        /// stores only a non-empty response and leaves the old text in place otherwise.
        /// </summary>
        private string XmlFileData = string.Empty;
        #endregion
        #region Public methods

        /// <summary>
        /// Builds a list of distinct customer full names from an unfiltered customer query, and
        /// publishes a parallel list of labelled names on the CommonUtilities singleton. The
        /// returned list and the published list are filled in step and have the same length and
        /// order. Only each customer's top-level FullName element is read here, so the nested
        /// FullName inside a ShipAddress is never considered. No POSCustomerList objects are
        /// created and the collection itself is untouched.
        /// </summary>
        public List<string> GetAllPOSCustomerList(string QBFileName)
        {
            // The helper receives the request name and the file name and returns the response as
            // XML text. The same text is parsed and also stored for GetXmlFileData.
            string requestXml = Streams.QBCommonUtilities.GetListFromQBPOS("CustomerQueryRq", QBFileName);
            // CustomerFullNameList is the return value and also serves as the duplicate check.
            // CustomerListWithType receives the same names with a type suffix for the shared
            // utilities object.
            List<string> CustomerFullNameList = new List<string>();
            List<string> CustomerListWithType = new List<string>();

            XmlDocument outputXMLDoc = new XmlDocument();
            // LoadXml needs well-formed XML text. Any parse exception goes straight to the caller
            // before either list is filled or published.
            outputXMLDoc.LoadXml(requestXml);
            // The raw text is kept only after a successful parse, so a response that fails to load
            // does not replace the previously stored data.
            XmlFileData = requestXml;

            // Looks up the form named TransactionImporter in the application's open forms and
            // takes its loader worker. The form must be open: if it is missing or of another type,
            // the `as` cast gives null and reading the worker field throws NullReferenceException.
            // Only the worker's CancellationPending flag is read here; nothing is reported back to
            // it.
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            // GetElementsByTagName finds CustomerRet elements at any depth of the response, in
            // document order. The name being searched for is the ToString of the QBPOSCustomerList
            // member, which is used in the same way for every element name in this class.
            XmlNodeList CustomerRetNodeList = outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString());
            foreach (XmlNode CustomerRetNodeChild in CustomerRetNodeList)
            {
                // Cancellation is checked once per customer. Once it is pending, every later
                // customer is skipped, but the loop still runs to the end. The lists built so far
                // are then published and returned as usual, with no null return.
                if (!bkgWorker.CancellationPending)
                {
                    // Each child element of one CustomerRet is checked. Only a direct child named
                    // FullName contributes. A name already in the list is skipped, and the
                    // comparison is ordinal and case-sensitive, so "Smith" and "smith" both stay.
                    foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                    {
                        // CustomerFullName - String - Req'd
                        if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()) && !CustomerFullNameList.Contains(Node.InnerText))
                        {
                            // The Contains test just above scans the list linearly. With n
                            // distinct names the whole pass therefore does on the order of n
                            // squared comparisons.
                            CustomerFullNameList.Add(Node.InnerText);
                            // The label is the name followed by five spaces, a colon, five spaces
                            // and the word Customer. For example, "Jane Doe" becomes "Jane Doe
                            // :     Customer". Code that reads the shared list has to strip this
                            // exact suffix to get the plain name back.
                            string CustomerNameWithType = Node.InnerText + "     :     Customer";
                            CustomerListWithType.Add(CustomerNameWithType);
                        }
                    }
                }
            }

            // Replaces, rather than extends, the CustomerListWithType list held by the
            // CommonUtilities singleton. Whatever another list type stored there before is lost
            // after this call.
            DataProcessingBlocks.CommonUtilities.GetInstance().CustomerListWithType = CustomerListWithType;
            // The caller receives only the plain, de-duplicated names in response order, without
            // the type suffix.
            return CustomerFullNameList;
        }

        /// <summary>
        /// This function will fetch the customers which are added or modified from last sync.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // The string-ToDate overload goes to a date-filtered helper with the start as a
            // DateTime and the end as a string. How the helper turns those into the request is
            // decided inside the helper.
            string requestXml = string.Empty;
            requestXml = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("CustomerQueryRq", QBFileName, FromDate, ToDate);
            // Declared outside the loop, but a fresh object is assigned for each CustomerRet. No
            // field values carry over from one customer to the next.
            POSCustomerList PosCustomerLst;

            // The TransactionImporter form must be open, as in the other methods, or the null from
            // the `as` cast makes this line throw. The worker's flag is read again for every
            // customer.
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            // Position of the next custom-field slot for the customer being built. It is reset to
            // zero before each CustomerRet and goes up by one for each DataExtRet child that
            // customer has.
            int CountNoOfDataExt = 0;
            // An empty response skips parsing entirely. The method then returns this collection
            // unchanged, and the stored raw XML keeps whatever the previous call left there.
            if (requestXml != string.Empty)
            {
                XmlDocument outputXMLDoc = new XmlDocument();
                // LoadXml throws on malformed text, and that exception is not caught, so nothing
                // is added for that response.
                outputXMLDoc.LoadXml(requestXml);
                // This overload stores the response only after a successful parse of non-empty
                // text.
                XmlFileData = requestXml;

                // Visits every CustomerRet in the response, at any nesting depth, in document
                // order. Each one produces at most one POSCustomerList.
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    // Clearing the counter here makes the first DataExtRet of every customer land
                    // in slot 0, whatever the previous customer used.
                    CountNoOfDataExt = 0;
                    // If cancellation is pending when the next customer comes up, the method
                    // returns null at once. Customers appended earlier in this run stay in the
                    // collection even though the caller gets null.
                    if (!bkgWorker.CancellationPending)
                    {
                        // A new object per customer means that fields whose element is absent keep
                        // whatever defaults POSCustomerList's constructor gives them.
                        PosCustomerLst = new POSCustomerList();
                        // Every child is tested against every field name, with no else between the
                        // tests. A child matches at most one test because the names differ. Child
                        // elements whose names are not listed are ignored. If a name appears twice
                        // under one CustomerRet, the later value wins.
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    // Convert.ToDecimal parses with the invariant culture. Empty or
                                    // non-numeric text throws, and the empty
                                    // catch leaves CustomerDiscPercent as the new object had it.
                                    try
                                    {
                                        // Worked cases for the invariant-culture parse: "12.5"
                                        // gives 12.5. "1,250" gives 1250, because the comma is
                                        // accepted as a group separator. "12,5" also gives 125 for
                                        // the same reason, not 12.5.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // Only City, Country, PostalCode, State, Street and Street2 under
                                // BillAddress are mapped to the Bill fields. Any other child of
                                // BillAddress is ignored. InnerText joins the text of all
                                // descendants, so nested markup inside one of these elements
                                // flattens to plain text.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // The nested loop has its own scope, so a FullName or CompanyName
                                // inside ShipAddress fills ShipFullName or ShipCompanyName and
                                // never overwrites the customer-level FullName or CompanyName set
                                // above. If several ShipAddress elements appear, each later one
                                // overwrites the Ship fields it contains.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // The name and value are looked up as direct children with
                                // relative XPath. A DataExtRet with an empty name fills nothing in
                                // this slot, but the counter below still moves on.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // The name goes into the slot given by the counter. For
                                    // example, three DataExtRet children named Color, empty and
                                    // Size fill slots 0 and 2, and slot 1 keeps its default.
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    // A value is stored only when its name was stored and the
                                    // value text is non-empty. An empty value leaves that slot's
                                    // value at its default while the name is still set.
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        // The value shares the name's index, so DataExtName and
                                        // DataExtValue stay paired by position.
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // The counter moves for every DataExtRet, stored or not. Slot
                                // numbers therefore follow the element's position among this
                                // customer's DataExtRet children.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }
                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // Returning null here discards the reference to this collection for the
                        // caller. Customers already appended in this run remain in the instance.
                        return null;
                    }
                }
                // Removes every node from the parsed document once all customers have been read.
                // The built objects keep only the strings copied from InnerText, so they do not
                // need the document.
                outputXMLDoc.RemoveAll();
            }
            // Returns this same collection instance, with both earlier contents and the customers
            // just appended. An empty response returns it unchanged.
            return this;
        }

        /// <summary>
        /// This function will fetch the customers which are added or modified from last sync & added or modified in QB POS.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, string ToDate, List<string> customerName)
        {
            // fg is a toggle. At 0 the next kept token goes to the first-name list, and at 1 it
            // goes to the last-name list. It is set back to 0 at the start of each name.
            int fg = 0;
            // first and last are filled independently and are passed to the query helper as two
            // separate lists. Their lengths match only when every name has an even number of kept
            // tokens.
            List<string> first = new List<string>();
            List<string> last = new List<string>();
            // Splitting uses a single space only. Tabs stay inside tokens, and two spaces in a row
            // yield an empty-string token that is handled like any other token.
            char[] del = { ' ' };
            // customerName must not be null, and neither may any of its entries, or the foreach or
            // the Split call throws NullReferenceException. An empty list yields two empty name
            // lists.
            foreach (string nn in customerName)
            {
                // Resetting per name makes each name start with a first-name token, whatever the
                // previous name ended on.
                fg = 0;
                // For example, "Mr. John Smith" splits into "Mr.", "John" and "Smith". "Jane  Doe"
                // with two spaces splits into "Jane", "" and "Doe".
                string[] ss = nn.ToString().Split(del);

                // Tokens alternate between the lists after titles are dropped. "Mr. John Smith"
                // adds John to first and Smith to last. "Anna Maria Lopez" adds Anna and Lopez to
                // first and Maria to last.
                foreach (string mm in ss)
                {
                    // Only the exact, case-sensitive tokens "Ms.", "Mrs." and "Mr." are skipped.
                    // "mr." or "Mr" without the dot count as names, so "Mr John Smith" puts "Mr"
                    // and "Smith" in first and "John" in last.
                    if (mm == "Ms.")
                        continue;
                    if (mm == "Mrs.")
                        continue;
                    if (mm == "Mr.")
                        continue;
                    // With fg at 0 the token is taken as a first name. An empty token from doubled
                    // spaces is added as an empty string and still flips the toggle.
                    if (fg == 0)
                    {
                        // The first-name list may hold repeats, because the same first name from
                        // different entries is added each time.
                        first.Add(mm);
                        fg = 1;
                    }
                    else if (fg == 1)
                    {
                        // Setting fg back to 0 means a third kept token of the same name goes to
                        // the first-name list again.
                        last.Add(mm);
                        fg = 0;
                    }
                }
            }
            string requestXml = string.Empty;
            // This overload passes the date range with a string end date, together with both name
            // lists. The helper receives the lists exactly as built above, including any empty
            // strings or uneven lengths.
            requestXml = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("CustomerQueryRq", QBFileName, FromDate, ToDate, first, last);
            POSCustomerList PosCustomerLst;

            // The TransactionImporter form must be open, or the cast gives null and this line
            // throws. The worker found here is polled once per customer below.
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            // Reset before every CustomerRet, so custom-field slots count from 0 for each
            // customer.
            int CountNoOfDataExt = 0;


            // With an empty response nothing is parsed, nothing is added, and this collection is
            // returned as it was, after the name lists have already been built and sent.
            if (requestXml != string.Empty)
            {

                XmlDocument outputXMLDoc = new XmlDocument();
                outputXMLDoc.LoadXml(requestXml);
                XmlFileData = requestXml;

                // Every CustomerRet anywhere in the response becomes at most one object, in
                // document order.
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    // The first DataExtRet of each customer must go to slot 0, so the counter is
                    // cleared before that customer's children are read.
                    CountNoOfDataExt = 0;
                    if (!bkgWorker.CancellationPending)
                    {
                        // A new object per customer, so fields absent from this CustomerRet keep
                        // POSCustomerList's defaults rather than the previous customer's values.
                        PosCustomerLst = new POSCustomerList();
                        // Children are checked against every mapped name in turn. Unknown elements
                        // are ignored, and a repeated element overwrites the earlier value.
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    // A value that Convert.ToDecimal cannot parse with the invariant
                                    // culture is dropped silently, and the field keeps its
                                    // default.
                                    try
                                    {
                                        // Culture-independent examples: "7.5" gives 7.5, and "7,5"
                                        // gives 75 because the comma is read as a group separator,
                                        // not a decimal mark.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // BillAddress reads only the six address-line elements into the
                                // Bill fields. Other elements nested in it are skipped.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // FullName and CompanyName under ShipAddress go to ShipFullName
                                // and ShipCompanyName, separate from the customer-level fields
                                // with the same element names.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // Name and value are found as direct children of this DataExtRet.
                                // An empty name leaves its slot untouched but still uses up a slot
                                // number.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // The slot index is the number of DataExtRet children seen
                                    // before this one for the current customer, counting those
                                    // with empty names.
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Advanced for every DataExtRet, so slot positions follow element
                                // order. For two entries where the first has an empty name, only
                                // slot 1 is filled.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }

                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // A pending cancellation returns null at the next customer. Anything
                        // appended earlier in this call is still inside the collection instance.
                        return null;
                    }
                }
                // The parsed document is cleared after the loop. The objects keep only copied
                // strings and do not depend on it.
                outputXMLDoc.RemoveAll();
            }
            // Returns this instance, with both the earlier contents and the customers appended
            // now.
            return this;
        }


        /// <summary>
        /// Fetches all customers without a date or name filter and appends them to this collection.
        /// It parses the same way as the other overloads but does not clear the parsed document
        /// afterward.
        /// </summary>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName)
        {
            POSCustomerList PosCustomerLst;
            // Unfiltered query: only the request name and file name go to the helper, as in
            // GetAllPOSCustomerList.
            string requestXml = Streams.QBCommonUtilities.GetListFromQBPOS("CustomerQueryRq", QBFileName);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text; an empty response is not parsed.
            if (requestXml != string.Empty)
                xmlDoc.LoadXml(requestXml);
            // Stored even when the response is empty, so an empty reply replaces the previously
            // stored XML with an empty string.
            XmlFileData = requestXml;
            // Slot counter for custom fields, cleared again before each CustomerRet in the loop
            // below.
            int CountNoOfDataExt = 0;

            // The TransactionImporter form must be open. If it is not, the cast gives null and
            // this line throws NullReferenceException before any customer is read.
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            XmlNodeList CustomerRetNodeList = xmlDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString());
            XmlDocument outputXMLDoc = new XmlDocument();
            if (requestXml != string.Empty)
            {
                // The response text is parsed here into the document the loop below walks. Parse
                // errors propagate to the caller.
                outputXMLDoc.LoadXml(requestXml);
                XmlFileData = requestXml;
                // Document-order walk over every CustomerRet element at any depth. Each is turned
                // into one object unless cancellation intervenes.
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    // Each customer's DataExtRet children are numbered from 0.
                    CountNoOfDataExt = 0;
                    // Checked before each customer is built. Once cancellation is pending, the
                    // method gives up with null instead of finishing the remaining customers.
                    if (!bkgWorker.CancellationPending)
                    {
                        // A fresh object for each customer. Unmatched fields keep the
                        // constructor's defaults.
                        PosCustomerLst = new POSCustomerList();
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    try
                                    {
                                        // Examples with the invariant culture: "15" gives 15,
                                        // "0.25" gives 0.25, and an empty element throws
                                        // FormatException, which the empty catch absorbs.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // The six Bill fields come from same-named children of
                                // BillAddress. Other children are not read.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // Nested FullName and CompanyName fill the Ship-prefixed fields
                                // and never touch the customer-level ones.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // Only DataExtRet children with a non-empty name fill a slot. The
                                // slot number still advances below either way.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // Slot index equals this DataExtRet's position among the
                                    // customer's DataExtRet elements, starting at 0.
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Incremented even for skipped entries, keeping name and value
                                // slots aligned with element order.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }

                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // Cancellation returns null at the next customer boundary. Customers added
                        // before that stay in this collection.
                        return null;
                    }
                }
            }
            // Returns this instance, which includes anything added by earlier calls on the same
            // object.
            return this;
        }

        /// <summary>
        /// This function will fetch the customers which are added or modified from last sync.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Reassigned to a new object for every CustomerRet below.
            POSCustomerList PosCustomerLst;
            // This overload passes both ends of the date range as DateTime values. Beyond the
            // range, no name filter is sent.
            string requestXml = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("CustomerQueryRq", QBFileName, FromDate, ToDate);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text; an empty response is not parsed.
            if (requestXml != string.Empty)
                xmlDoc.LoadXml(requestXml);
            // Stores the response even when it is empty, replacing earlier text with an empty
            // string in that case.
            XmlFileData = requestXml;

            int CountNoOfDataExt = 0;
            // Requires the TransactionImporter form to be open. The `as` cast otherwise yields
            // null and this access throws.
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            XmlNodeList CustomerRetNodeList = xmlDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString());
            XmlDocument outputXMLDoc = new XmlDocument();

            if (requestXml != string.Empty)
            {
                // Parses the response into the document that the loop reads. A malformed response
                // throws here and adds nothing.
                outputXMLDoc.LoadXml(requestXml);
                XmlFileData = requestXml;
                // Every CustomerRet in document order, found at any depth of the response.
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    // Cleared for each customer so that its first DataExtRet fills slot 0.
                    CountNoOfDataExt = 0;
                    if (!bkgWorker.CancellationPending)
                    {
                        PosCustomerLst = new POSCustomerList();
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    try
                                    {
                                        // Invariant-culture parse; failures are swallowed and
                                        // leave the field at its default.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // Maps the six address lines under BillAddress and ignores any
                                // other child element of it.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // Ship fields come only from children of ShipAddress. A second
                                // ShipAddress overwrites whatever Ship fields it contains.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // Direct-child lookup by relative XPath. An entry whose name text
                                // is empty fills nothing in its slot.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Counts every DataExtRet, filled or not. Three entries use slots
                                // 0, 1 and 2 even if one of them is skipped.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }
                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // Null signals cancellation to the caller. The collection instance still
                        // holds the customers appended before the check.
                        return null;
                    }
                }
            }
            // Returns the same collection, combining earlier contents with the customers from this
            // response.
            return this;
        }

        /// <summary>
        /// This function will fetch the customers which are added or modified from last sync & added or modified in QB POS.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> customerName)
        {
            // Name splitting follows the same rules as the string-ToDate name overload. Titles are
            // dropped and the remaining tokens alternate between the first and last lists,
            // starting over for each name.
            int fg = 0;
            List<string> first = new List<string>();
            List<string> last = new List<string>();
            char[] del = { ' ' };
            // A null list or a null entry throws NullReferenceException. An empty list sends two
            // empty name lists to the query.
            foreach (string nn in customerName)
            {
                fg = 0;
                // Splits on single spaces, so "Ann  Lee" gives "Ann", "" and "Lee". The empty
                // token goes to the last list, and "Lee" then goes to the first list.
                string[] ss = nn.ToString().Split(del);

                foreach (string mm in ss)
                {
                    // Only exactly "Ms.", "Mrs." and "Mr." are dropped. "Dr. Jane Doe" keeps
                    // "Dr.", adding "Dr." and "Doe" to first and "Jane" to last.
                    if (mm == "Ms.")
                        continue;
                    if (mm == "Mrs.")
                        continue;
                    if (mm == "Mr.")
                        continue;
                    // The toggle decides where each kept token goes. An odd count of tokens in a
                    // name leaves one more entry in first than in last.
                    if (fg == 0)
                    {
                        first.Add(mm);
                        fg = 1;
                    }
                    else if (fg == 1)
                    {
                        last.Add(mm);
                        fg = 0;
                    }
                }
            }
            POSCustomerList PosCustomerLst;
            // Passes both DateTime range ends and the two name lists to the helper, in that order.
            string requestXml = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("CustomerQueryRq", QBFileName, FromDate, ToDate, first, last);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text; an empty response is not parsed.
            if (requestXml != string.Empty)
                xmlDoc.LoadXml(requestXml);
            // Saved for GetXmlFileData even when empty, so an empty response clears the previously
            // stored text.
            XmlFileData = requestXml;

            int CountNoOfDataExt = 0;
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            XmlNodeList CustomerRetNodeList = xmlDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString());
            XmlDocument outputXMLDoc = new XmlDocument();

            if (requestXml != string.Empty)
            {
                // The document walked below comes from this parse. A malformed response throws and
                // leaves the collection unchanged.
                outputXMLDoc.LoadXml(requestXml);
                XmlFileData = requestXml;
                // One object per CustomerRet, in document order, found anywhere in the response.
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    CountNoOfDataExt = 0;
                    // Polled per customer. If cancellation is pending, the method returns null and
                    // keeps the customers already appended.
                    if (!bkgWorker.CancellationPending)
                    {
                        PosCustomerLst = new POSCustomerList();
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    try
                                    {
                                        // Invariant-culture examples: "10.0" gives 10, and "1,5"
                                        // gives 15 because the comma counts as a group separator.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // Reads the six known address lines under BillAddress into the
                                // Bill fields. Other children are skipped.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // A nested FullName or CompanyName here goes to the Ship fields,
                                // separate from the top-level values.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // Only a non-empty name fills a slot. The value is considered only
                                // when the name was stored.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Slot numbers follow element order for this customer, counting
                                // entries that were skipped.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }
                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // Null is the cancellation result. Partial results stay in the collection
                        // instance.
                        return null;
                    }
                }
            }
            // The returned collection is this instance with every customer added so far, including
            // those from earlier calls.
            return this;
        }

        /// <summary>
        /// This function will fetch the customers with the given names.
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="customerName"></param>
        /// <returns></returns>
        public Collection<POSCustomerList> PopulateCustomerList(string QBFileName, List<string> customerName)
        {
            // The name lists are built as in the dated name overloads. Each name starts with a
            // first-name token, and titles are dropped.
            int fg = 0;
            List<string> first = new List<string>();
            List<string> last = new List<string>();
            char[] del = { ' ' };
            // Each entry is split independently. A null list or a null entry throws before any
            // request is sent.
            foreach (string nn in customerName)
            {
                fg = 0;
                // Splitting on a single space. "Mrs. Kim Park Lee" keeps Kim, Park and Lee, adding
                // Kim and Lee to first and Park to last.
                string[] ss = nn.ToString().Split(del);

                foreach (string mm in ss)
                {
                    if (mm == "Ms.")
                        continue;
                    if (mm == "Mrs.")
                        continue;
                    if (mm == "Mr.")
                        continue;
                    if (fg == 0)
                    {
                        // The toggle moves to 1 so that the next kept token of the same name
                        // becomes a last name.
                        first.Add(mm);
                        fg = 1;
                    }
                    else if (fg == 1)
                    {
                        // The toggle moves back to 0, so a further token of the same name goes to
                        // the first list.
                        last.Add(mm);
                        fg = 0;
                    }
                }
            }
            POSCustomerList PosCustomerLst;
            // Called with only the request name, the file name and the two name lists. No date
            // range is passed in this overload.
            string requestXml = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("CustomerQueryRq", QBFileName, first, last);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed text; an empty response is not parsed.
            if (requestXml != string.Empty)
                xmlDoc.LoadXml(requestXml);
            // Stored even when the response is empty, replacing older text with an empty string.
            XmlFileData = requestXml;

            int CountNoOfDataExt = 0;
            BackgroundWorker bkgWorker = (System.Windows.Forms.Application.OpenForms["TransactionImporter"] as TransactionImporter.TransactionImporter).backgroundWorkerQBItemLoader;
            XmlNodeList CustomerRetNodeList = xmlDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString());
            XmlDocument outputXMLDoc = new XmlDocument();

            if (requestXml != string.Empty)
            {
                // This parse produces the document the loop reads. Malformed text throws to the
                // caller.
                outputXMLDoc.LoadXml(requestXml);
                XmlFileData = requestXml;
                foreach (XmlNode CustomerRetNodeChild in outputXMLDoc.GetElementsByTagName(QBPOSCustomerList.CustomerRet.ToString()))
                {
                    CountNoOfDataExt = 0;
                    // Checked at each customer boundary. Once pending, the method returns null and
                    // keeps what was already added.
                    if (!bkgWorker.CancellationPending)
                    {
                        PosCustomerLst = new POSCustomerList();
                        foreach (XmlNode Node in CustomerRetNodeChild.ChildNodes)
                        {
                            // ListID
                            if (Node.Name.Equals(QBPOSCustomerList.ListID.ToString()))
                                PosCustomerLst.ListID = Node.InnerText;

                            //TimeCreated
                            if (Node.Name.Equals(QBPOSCustomerList.TimeCreated.ToString()))
                                PosCustomerLst.TimeCreated = Node.InnerText;

                            //TimeModified
                            if (Node.Name.Equals(QBPOSCustomerList.TimeModified.ToString()))
                                PosCustomerLst.TimeModified = Node.InnerText;

                            //CompanyName
                            if (Node.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                PosCustomerLst.CompanyName = Node.InnerText;

                            //CustomerID
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerID.ToString()))
                                PosCustomerLst.CustomerID = Node.InnerText;

                            //CustomerDiscPercent
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString()))
                            {
                                if (!Node.Name.Equals(QBPOSCustomerList.CustomerDiscPercent.ToString() == null))
                                {
                                    try
                                    {
                                        // Invariant-culture parse; a failure leaves
                                        // CustomerDiscPercent at its default.
                                        PosCustomerLst.CustomerDiscPercent = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    catch { }
                                }
                            }
                            //CustomerDiscType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerDiscType.ToString()))
                                PosCustomerLst.CustomerDiscType = Node.InnerText;

                            //CustomerType
                            if (Node.Name.Equals(QBPOSCustomerList.CustomerType.ToString()))
                                PosCustomerLst.CustomerType = Node.InnerText;

                            //EMail
                            if (Node.Name.Equals(QBPOSCustomerList.EMail.ToString()))
                                PosCustomerLst.EMail = Node.InnerText;

                            //IsOkToEMail
                            if (Node.Name.Equals(QBPOSCustomerList.IsOkToEMail.ToString()))
                                PosCustomerLst.IsOkToEMail = Node.InnerText;

                            // FirstName                         
                            if (Node.Name.Equals(QBPOSCustomerList.FirstName.ToString()))
                                PosCustomerLst.FirstName = Node.InnerText;

                            // FullName - String - Req'd
                            if (Node.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                PosCustomerLst.FullName = Node.InnerText;

                            //IsAcceptingChecks
                            if (Node.Name.Equals(QBPOSCustomerList.IsAcceptingChecks.ToString()))
                                PosCustomerLst.IsAcceptingChecks = Node.InnerText;

                            //IsUsingChargeAccount
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingChargeAccount.ToString()))
                                PosCustomerLst.IsUsingChargeAccount = Node.InnerText;

                            //IsUsingWithQB
                            if (Node.Name.Equals(QBPOSCustomerList.IsUsingWithQB.ToString()))
                                PosCustomerLst.IsUsingWithQB = Node.InnerText;

                            //IsRewardsMember
                            if (Node.Name.Equals(QBPOSCustomerList.IsRewardsMember.ToString()))
                                PosCustomerLst.IsRewardsMember = Node.InnerText;

                            //IsNoShipToBilling
                            if (Node.Name.Equals(QBPOSCustomerList.IsNoShipToBilling.ToString()))
                                PosCustomerLst.IsNoShipToBilling = Node.InnerText;

                            //LastName
                            if (Node.Name.Equals(QBPOSCustomerList.LastName.ToString()))
                                PosCustomerLst.LastName = Node.InnerText;

                            //LastSale
                            if (Node.Name.Equals(QBPOSCustomerList.LastSale.ToString()))
                                PosCustomerLst.LastSale = Node.InnerText;

                            //Notes
                            if (Node.Name.Equals(QBPOSCustomerList.Notes.ToString()))
                                PosCustomerLst.Notes = Node.InnerText;

                            //Phone
                            if (Node.Name.Equals(QBPOSCustomerList.Phone.ToString()))
                                PosCustomerLst.Phone = Node.InnerText;

                            //Phone2
                            if (Node.Name.Equals(QBPOSCustomerList.Phone2.ToString()))
                                PosCustomerLst.Phone2 = Node.InnerText;

                            //Phone3
                            if (Node.Name.Equals(QBPOSCustomerList.Phone3.ToString()))
                                PosCustomerLst.Phone3 = Node.InnerText;

                            //Phone4
                            if (Node.Name.Equals(QBPOSCustomerList.Phone4.ToString()))
                                PosCustomerLst.Phone4 = Node.InnerText;

                            //PriceLevelNumber
                            if (Node.Name.Equals(QBPOSCustomerList.PriceLevelNumber.ToString()))
                                PosCustomerLst.PriceLevelNumber = Node.InnerText;

                            //Salutation
                            if (Node.Name.Equals(QBPOSCustomerList.Salutation.ToString()))
                                PosCustomerLst.Salutation = Node.InnerText;

                            //StoreExchangeStatus
                            if (Node.Name.Equals(QBPOSCustomerList.StoreExchangeStatus.ToString()))
                                PosCustomerLst.StoreExchangeStatus = Node.InnerText;

                            //TaxCategory
                            if (Node.Name.Equals(QBPOSCustomerList.TaxCategory.ToString()))
                                PosCustomerLst.TaxCategory = Node.InnerText;

                            //WebNumber
                            if (Node.Name.Equals(QBPOSCustomerList.WebNumber.ToString()))
                                PosCustomerLst.WebNumber = Node.InnerText;

                            //BillAddress
                            if (Node.Name.Equals(QBPOSCustomerList.BillAddress.ToString()))
                            {
                                // Bill fields come only from the six address-line children of
                                // BillAddress.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.BillCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.BillCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.BillPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.BillState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.BillStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.BillStreet2 = Child.InnerText;
                                }
                            }

                            //DefaultShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.DefaultShipAddress.ToString()))
                                PosCustomerLst.DefaultShipAddress = Node.InnerText;

                            //ShipAddress
                            if (Node.Name.Equals(QBPOSCustomerList.ShipAddress.ToString()))
                            {
                                // Ship-prefixed fields are filled from ShipAddress children,
                                // including its own FullName and CompanyName.
                                foreach (XmlNode Child in Node.ChildNodes)
                                {
                                    //AddressName
                                    if (Child.Name.Equals(QBPOSCustomerList.AddressName.ToString()))
                                        PosCustomerLst.ShipAddressName = Child.InnerText;

                                    //CompanyName
                                    if (Child.Name.Equals(QBPOSCustomerList.CompanyName.ToString()))
                                        PosCustomerLst.ShipCompanyName = Child.InnerText;

                                    //FullName
                                    if (Child.Name.Equals(QBPOSCustomerList.FullName.ToString()))
                                        PosCustomerLst.ShipFullName = Child.InnerText;

                                    //City
                                    if (Child.Name.Equals(QBPOSCustomerList.City.ToString()))
                                        PosCustomerLst.ShipCity = Child.InnerText;

                                    //Country
                                    if (Child.Name.Equals(QBPOSCustomerList.Country.ToString()))
                                        PosCustomerLst.ShipCountry = Child.InnerText;

                                    //PostalCode
                                    if (Child.Name.Equals(QBPOSCustomerList.PostalCode.ToString()))
                                        PosCustomerLst.ShipPostalCode = Child.InnerText;

                                    //State
                                    if (Child.Name.Equals(QBPOSCustomerList.State.ToString()))
                                        PosCustomerLst.ShipState = Child.InnerText;

                                    //Street
                                    if (Child.Name.Equals(QBPOSCustomerList.Street.ToString()))
                                        PosCustomerLst.ShipStreet = Child.InnerText;

                                    //Street2
                                    if (Child.Name.Equals(QBPOSCustomerList.Street2.ToString()))
                                        PosCustomerLst.ShipStreet2 = Child.InnerText;
                                }
                            }

                            //DataExtRet
                            if (Node.Name.Equals(QBPOSCustomerList.DataExtRet.ToString()))
                            {
                                // Relative lookups of the name and value children. An empty name
                                // skips storing for this slot.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    PosCustomerLst.DataExtName[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtName").InnerText;
                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        PosCustomerLst.DataExtValue[CountNoOfDataExt] = Node.SelectSingleNode("./DataExtValue").InnerText;
                                    }
                                }
                                // Counted for every DataExtRet so that slots match element
                                // positions within this customer.
                                CountNoOfDataExt = CountNoOfDataExt + 1;
                            }
                        }
                        //Finally add all the data to the collection
                        this.Add(PosCustomerLst);
                    }
                    else
                    {
                        // Returns null when cancellation is pending at a customer boundary.
                        // Earlier appended customers stay in this collection.
                        return null;
                    }
                }
            }
            // Returns this instance with earlier contents plus the customers from this response.
            return this;
        }


        /// <summary>
        /// Returns the raw XML last stored by any method of this instance. It is an empty string
        /// before any fetch.
        /// </summary>
        public string GetXmlFileData()
        {
            // The stored text reflects whichever method ran last. After an empty response it can
            // be an empty string, except in the string-ToDate overload, which leaves older text in
            // place.
            return XmlFileData;
        }
        #endregion

    }
}
