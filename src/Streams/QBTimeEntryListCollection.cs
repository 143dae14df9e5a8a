/*
 * Reads time-tracking records from a company file through QBCommonUtilities and keeps them as
 * TimeEntryList items in this collection. Each populate method sends a "TimeTrackingQueryRq" with
 * its own mix of file name, date range and entity filter, and stores the raw XML reply in
 * XmlFileData. It then walks every TimeTrackingRet element, copying text fields, reformatting the
 * date by region, turning the duration into decimal hours, and attaching a service item price that
 * is queried once per item name within the call. Parsing ends with a null result when the
 * TransactionImporter form's background worker reports a pending cancellation. Records are
 * appended to this same instance on every call, and GetXmlFileData returns the reply that was
 * stored last.
 */
namespace Streams
{
    using DataProcessingBlocks;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Collection of TimeEntryList records that the populate methods below fill through base.Add.
    /// No method here clears earlier items before appending, so repeated calls on one instance add
    /// up. Every populate method returns this instance itself rather than a new collection, so the
    /// caller and the collection share one list.
    /// </summary>
    public class QBTimeEntryListCollection : Collection<TimeEntryList>
    {
        /// <summary>
        /// Raw XML text of the most recent non-empty query reply. It starts as string.Empty, is
        /// overwritten only when a reply is non-empty, and is read back through GetXmlFileData.
        /// </summary>
        private string XmlFileData = string.Empty;

        /// <summary>
        /// Fetches time entries restricted only by the names in entityFilter, with no date range,
        /// and appends one TimeEntryList per TimeTrackingRet element. It returns this collection on
        /// success or when the reply is empty, and null when the loader is cancelled mid-parse. In
        /// the null case, the records added before cancellation stay in this instance.
        /// </summary>
        public Collection<TimeEntryList> populateTimeEntryListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string listFromQuickBookEntityFilter = string.Empty;
            // The request name and the filter list go to the shared helper, which returns the
            // reply as an XML string. The check further down treats string.Empty as nothing to
            // parse.
            listFromQuickBookEntityFilter = QBCommonUtilities.GetListFromQuickBookEntityFilter("TimeTrackingQueryRq", QBFileName, entityFilter);
            TimeEntryList list;
            // Precondition: a form registered as "TransactionImporter" must be open in
            // Application.OpenForms. Its background worker is fetched here, before the reply is
            // checked, so even an empty reply needs the form. The worker's CancellationPending
            // flag is the only way to stop the element loop early.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The region's display name decides the TxnDate layout further down. The test is an
            // exact string match against "United States", so any other display text, including a
            // localized form of the same country name, gets day-first output.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // An empty reply skips all parsing: nothing is added, XmlFileData keeps its previous
            // value, and the method still returns this.
            if (listFromQuickBookEntityFilter != string.Empty)
            {
                // LoadXml has no try around it, so a non-empty reply that is not well-formed XML
                // throws out of the method before any record is added.
                document.LoadXml(listFromQuickBookEntityFilter);
                // The reply is stored before parsing, so GetXmlFileData returns the text this call
                // received even if parsing later stops on cancellation.
                this.XmlFileData = listFromQuickBookEntityFilter;
                // Per-call cache from service item full name to the price string that
                // GetPriceFromItemSerivceQuery returned. For example, ten entries on the same
                // service item cost one price query. The cache is local, so a second populate call
                // starts empty and queries again.
                Hashtable hashtable = new Hashtable();
                // GetElementsByTagName matches TimeTrackingRet elements at any depth of the reply,
                // in document order. The enum member's ToString supplies the element name being
                // searched for.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Cancellation is tested once per element, before that element is parsed. For
                    // example, if cancellation is requested while the third of five elements is
                    // being read, the third is finished and added, and the test before the fourth
                    // returns null with three records in the collection.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // A fresh record is created for each element. Any field whose child
                        // element is absent keeps whatever default TimeEntryList gives it.
                        list = new TimeEntryList();
                        // Each direct child is compared against every field name in turn. The
                        // names differ, so at most one field branch fires per child, but the price
                        // step at the bottom of this loop runs for every child.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                // Convert.ToDateTime parses the text under the current culture. If
                                // it throws, the catch below keeps the raw text, so the record
                                // still carries a date string.
                                try
                                {
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // With the "United States" display name the date is written
                                    // month first: day 5 of month 3 becomes "03/05/" followed by
                                    // the four-digit year. Every other region gets "05/03/" and
                                    // the year.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // The fallback stores the reply's text unchanged, so TxnDate
                                    // holds either the reformatted date or the original string,
                                    // and callers cannot tell which from its type.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            // Only the FullName child of the reference is copied, and other
                            // children are ignored. If several FullName children appeared, the
                            // last one read would win.
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            // Same FullName extraction as the entity reference, feeding
                            // CustomerFullName.
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            // Setting ItemServiceFullName here arms the price lookup at the bottom
                            // of this loop, starting in this same iteration.
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Converts an ISO 8601 style duration such as "PT2H30M" into decimal
                            // hours stored as text.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // Splitting "PT2H30M" on "PT", "H" and "M" gives "", "2",
                                    // "30", "", so index 1 is the hours and index 2 the minutes.
                                    // "PT1H30M15S" gives "", "1", "30", "15S", so seconds are
                                    // ignored.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // Hours times 60 plus minutes, divided by 60. For "PT2H30M":
                                    // (2 × 60 + 30) / 60 = 2.5, written "2.5". The invariant
                                    // culture makes the separator always a dot. "PT1H20M" gives a
                                    // long repeating fraction starting 1.333 rather than a rounded
                                    // value.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // Whole-hour results print without a dot. For "PT1H0M": 60 /
                                    // 60 prints "1", and ".0" is appended to give "1.0". This test
                                    // depends on the invariant formatting above putting a dot,
                                    // never a comma, in fractional results.
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // A duration missing the hours or minutes part fails the
                                    // conversion. "PT45M" splits to "", "45", "" and the empty
                                    // minutes string cannot be converted; "PT3H" fails the same
                                    // way. In both cases the raw text is kept instead of hours. A
                                    // split with fewer than three parts also lands here.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            // Class reference: FullName only, last one wins.
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            // Payroll wage reference, read with the same FullName pattern.
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            // Notes and BillableStatus are copied as raw inner text, with no
                            // conversion.
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // This block runs after every child once the item name is known, not
                            // only after the ItemServiceRef child. The cache stops it from sending
                            // more than one query per name, but ServiceItemPrice is reassigned
                            // from the cache on each later child.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // First sighting of this item name in this call: query the price,
                                // remember the returned string, then parse it.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // The price comes back as a string. No catch surrounds the
                                    // conversion on the next lines, so a price string that
                                    // Convert.ToDecimal cannot read under the invariant culture
                                    // propagates out of this method.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    // Add cannot meet a duplicate key here, because ContainsKey
                                    // was tested just before.
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // Cache hit: reuse the price string from an earlier entry with
                                    // the same item. For items A, B, A, only A and B are queried,
                                    // and the third entry reads A's cached string.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // Every TimeTrackingRet element yields a record, even one with none of the
                        // recognised children.
                        base.Add(list);
                    }
                    else
                    {
                        // Cancellation returns null at once and skips RemoveAll. Records added so
                        // far remain in this collection, and XmlFileData still holds the whole
                        // reply.
                        return null;
                    }
                }
                // Clears the document's nodes once the loop finishes; the parsed values already
                // live in the records and in XmlFileData.
                document.RemoveAll();
            }
            // Returns this instance, including any records left over from earlier calls on it.
            return this;
        }

        /// <summary>
        /// Same parsing as populateTimeEntryListEntityFilter, but the request is limited by both
        /// the fromDate–toDate range and the names in entityFilter. Return values are the same:
        /// this on success or an empty reply, null on cancellation.
        /// </summary>
        public Collection<TimeEntryList> populateTimeEntryList(string QBFileName, DateTime fromDate, DateTime toDate, List<string> entityFilter)
        {
            string listFromQuickBook = string.Empty;
            // The range and the filter are handed to GetListFromQuickBook unchanged; how they
            // appear in the request is decided by that helper.
            listFromQuickBook = QBCommonUtilities.GetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate, entityFilter);
            TimeEntryList list;
            // Needs the open TransactionImporter form, as in the filter-only method; the lookup
            // runs even when the reply turns out empty.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The region name is read once per call, so every date in this reply uses the same
            // layout.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // An empty reply returns this unchanged and leaves XmlFileData as it was.
            if (listFromQuickBook != string.Empty)
            {
                document.LoadXml(listFromQuickBook);
                // The stored text is what GetXmlFileData returns after this call, replacing any
                // earlier call's reply.
                this.XmlFileData = listFromQuickBook;
                // The price cache is new for this call; names priced by an earlier call are
                // queried again.
                Hashtable hashtable = new Hashtable();
                // Elements are visited in document order, so records are appended in the order the
                // reply lists them.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Per-element cancellation test; an element already started is always finished
                    // and added.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        list = new TimeEntryList();
                        // Children are read in the order the reply lists them. A later child with
                        // the same field name would overwrite an earlier one.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parsed under the current culture. A string that culture
                                    // cannot read goes to the catch and is stored as received.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // "United States" gives MM/dd/yyyy; any other display name
                                    // gives dd/MM/yyyy, so the same transaction shows different
                                    // strings on differently configured machines.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept when parsing fails.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            // Once this sets the item name, the price step below fires in the same
                            // iteration and again for each following child.
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Decimal-hours conversion. For example, "PT0H15M" gives 15 / 60 =
                            // 0.25, stored as "0.25".
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // Index 1 holds the hours and index 2 the minutes; any seconds
                                    // part left in index 3 is not used.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // Decimal arithmetic keeps quarter hours exact. For example,
                                    // "PT10H45M" gives (600 + 45) / 60 = 10.75.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // Only results without a fractional part get ".0". For
                                    // example, "PT8H0M" prints "8" and becomes "8.0".
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // A bare catch covers both a missing part and non-numeric
                                    // text, keeping the original duration string.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // The item name carries over to every later child of this element, so
                            // the price is assigned once per remaining child, each time from the
                            // cache after the first.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // A miss queries the company file; a hit reads the string stored
                                // by an earlier entry in this call.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // The file name passed in is reused for the price query, so
                                    // prices come from the same company file as the entries.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // The cached value is the raw price string, converted again on
                                    // each hit under the invariant culture.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // The record is added whether or not any fields were filled.
                        base.Add(list);
                    }
                    else
                    {
                        // Returns null but leaves the records added so far inside this collection.
                        return null;
                    }
                }
                document.RemoveAll();
            }
            // Returns the shared instance rather than a new collection.
            return this;
        }

        /// <summary>
        /// Fetches every time entry the helper returns for the file, with no date range or entity
        /// filter, and parses it with the same steps as the other populate methods. Without a range
        /// the reply can be large, and the per-call price cache then saves the most repeated
        /// queries.
        /// </summary>
        public Collection<TimeEntryList> populateTimeEntryList(string QBFileName)
        {
            string listFromQuickBook = string.Empty;
            // Only the request name and file name are passed, so any limits on the reply come from
            // GetListFromQuickBook itself.
            listFromQuickBook = QBCommonUtilities.GetListFromQuickBook("TimeTrackingQueryRq", QBFileName);
            TimeEntryList list;
            // The worker must belong to the open TransactionImporter form. Its CancellationPending
            // flag is the only stop signal while this whole list is parsed.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The display-name string chooses the TxnDate layout for the whole call.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // Empty reply: no records, XmlFileData untouched, this returned.
            if (listFromQuickBook != string.Empty)
            {
                document.LoadXml(listFromQuickBook);
                // The raw reply is stored before parsing, so it survives a cancelled parse.
                this.XmlFileData = listFromQuickBook;
                // Maps item full name to price string within this call only.
                Hashtable hashtable = new Hashtable();
                // Matches TimeTrackingRet at any depth of the reply.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Tested before each element. On a long unfiltered list, this is where a user
                    // cancel takes effect between elements.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // New record per element, starting from TimeEntryList's own defaults.
                        list = new TimeEntryList();
                        // The price step at the end of this loop runs on every child once the item
                        // name has been set.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse of the transaction date; a failure
                                    // falls to the catch.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // Month first for "United States", day first for everything
                                    // else; both layouts use a four-digit year.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // On a parse failure the original text is stored as-is.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            // Entity name taken from the FullName child only.
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            // Item service name from its FullName child, which enables the price
                            // lookup.
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    // These three separators isolate hours and minutes from
                                    // strings shaped like "PT<h>H<m>M".
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, "PT0H0M" gives (0 × 60 + 0) / 60 = 0, printed
                                    // "0"; the next step makes it "0.0".
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    if (!s.Contains("."))
                                    {
                                        // Appends ".0" so whole-hour values always show a decimal
                                        // part, e.g. "0" becomes "0.0".
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // A failed conversion keeps the raw duration text, so Duration
                                    // can hold either decimal hours or an ISO-style string.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // The price is looked up once the item name is known and reassigned
                            // from the cache on each later child.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // A cache miss sends one price query per distinct item name in
                                    // this call.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // A cache hit reuses the stored string; the conversion that
                                    // follows is the same as on a miss.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // The finished record goes into the base collection.
                        base.Add(list);
                    }
                    else
                    {
                        // Cancellation: null is returned, and partial results stay in the
                        // instance.
                        return null;
                    }
                }
                // Frees the parsed nodes after a complete pass.
                document.RemoveAll();
            }
            // Returns this, which may also hold records from earlier calls.
            return this;
        }

        /// <summary>
        /// Date-range variant without an entity filter. It parses the reply exactly as the other
        /// populate methods do and returns this, or null on cancellation.
        /// </summary>
        public Collection<TimeEntryList> populateTimeEntryList(string QBFileName, DateTime fromDate, DateTime toDate)
        {
            string listFromQuickBook = string.Empty;
            // fromDate and toDate go straight to GetListFromQuickBook; no entity filter is passed.
            listFromQuickBook = QBCommonUtilities.GetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate);
            TimeEntryList list;
            // Requires the open TransactionImporter form before the reply is examined.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The display name is read once per call and shared by every date below.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // Nothing is parsed or stored for an empty reply.
            if (listFromQuickBook != string.Empty)
            {
                document.LoadXml(listFromQuickBook);
                // GetXmlFileData will return this reply from now on.
                this.XmlFileData = listFromQuickBook;
                // Fresh price cache for this call.
                Hashtable hashtable = new Hashtable();
                // Document-order walk over all TimeTrackingRet elements.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // The cancel test sits between elements, never inside one.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        list = new TimeEntryList();
                        // All children are compared with every field name; unknown children are
                        // ignored apart from triggering the price step.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture date parse; any exception goes to the catch.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // The exact "United States" display name selects MM/dd/yyyy;
                                    // otherwise dd/MM/yyyy.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unparsed date text is kept verbatim.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            // Item name set from FullName; the price lookup follows in this same
                            // pass.
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Converts the duration to decimal hours, falling back to the raw text
                            // when conversion fails.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // "PT0H40M" splits to "", "0", "40", "", giving 0 hours and 40
                                    // minutes.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, 40 / 60 in decimal gives a 28-digit fraction
                                    // starting 0.666, printed with a dot under the invariant
                                    // culture.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // That result already contains a dot, so it is stored without
                                    // adding ".0".
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // Missing hours or minutes, or non-numeric text, ends here
                                    // with the raw string.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // Runs per child after the item name is known; the cache limits
                            // queries to one per name in this call.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // Miss: query, cache and convert. Hit: read from the cache and
                                // convert.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // The price is returned as text, and its conversion below has
                                    // no catch.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // The cached string is converted again for this record.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // Each element yields one appended record.
                        base.Add(list);
                    }
                    else
                    {
                        // Returns null on cancellation; the earlier records are not removed.
                        return null;
                    }
                }
                // Clears the document after the full pass.
                document.RemoveAll();
            }
            // The shared instance is returned.
            return this;
        }

        /// <summary>
        /// Parses like the other populate methods, but fetches through ModifiedGetListFromQuickBook
        /// with a DateTime start, a string end and an entity filter. It returns this on success or
        /// an empty reply, and null on cancellation.
        /// </summary>
        public Collection<TimeEntryList> ModifiedpopulateTimeEntryList(string QBFileName, DateTime fromDate, string toDate, List<string> entityFilter)
        {
            string str = string.Empty;
            // toDate arrives as a string and is passed unchanged to ModifiedGetListFromQuickBook;
            // nothing in this method reads or validates it.
            str = QBCommonUtilities.ModifiedGetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate, entityFilter);
            TimeEntryList list;
            // The background worker is taken from the open TransactionImporter form and must exist
            // even for an empty reply.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The region display name is captured once and used for every date in the reply.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // The reply is held in str; empty means no parsing and no change to XmlFileData.
            if (str != string.Empty)
            {
                document.LoadXml(str);
                // Stored before parsing so the raw text is available after a cancel.
                this.XmlFileData = str;
                // Per-call price cache keyed by service item full name.
                Hashtable hashtable = new Hashtable();
                // Enumerates every TimeTrackingRet element in the reply.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Stops between elements when cancellation is pending.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // One new record per element.
                        list = new TimeEntryList();
                        // Child order in the reply decides which value is last written for a
                        // repeated field.
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse; a format the culture rejects falls to
                                    // the catch.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // Month-first only for the "United States" display name.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Keeps the raw date string on failure.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        // The item name set here drives the price lookup below.
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Same decimal-hours conversion as the other populate methods.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // Index 1 holds the hours, index 2 the minutes, and any
                                    // seconds in index 3 are dropped.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, "PT3H15M" gives (180 + 15) / 60 = 3.25.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // Appends ".0" only for whole hours, e.g. "PT3H0M" becomes
                                    // "3.0".
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // Raw duration text kept when the split or conversion fails.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // Price assignment repeats for each child after the item name is
                            // known, reading from the cache after the first query.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // One query per distinct item name in this call.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // The reply's price string is cached before conversion.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // A later entry on the same item reads the cached string.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // The record is appended to this collection.
                        base.Add(list);
                    }
                    else
                    {
                        // Null on cancellation; partial records remain.
                        return null;
                    }
                }
                // Releases the parsed nodes.
                document.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Same as the string-end overload above, except toDate is a DateTime; the overload
        /// ModifiedGetListFromQuickBook receives is chosen by that type.
        /// </summary>
        public Collection<TimeEntryList> ModifiedpopulateTimeEntryList(string QBFileName, DateTime fromDate, DateTime toDate, List<string> entityFilter)
        {
            string str = string.Empty;
            // The DateTime range and entityFilter go unchanged to the helper.
            str = QBCommonUtilities.ModifiedGetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate, entityFilter);
            TimeEntryList list;
            // The open TransactionImporter form is needed before anything else happens.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // One display-name read per call decides the date layout.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // Empty reply: return this without parsing.
            if (str != string.Empty)
            {
                document.LoadXml(str);
                // The last non-empty reply is what GetXmlFileData returns.
                this.XmlFileData = str;
                // The price cache lives only for this call.
                Hashtable hashtable = new Hashtable();
                // Walks all TimeTrackingRet elements in document order.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // The cancel check runs before each element.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // Fresh record per element.
                        list = new TimeEntryList();
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture date parse.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // "United States" gives month first; other regions give day
                                    // first.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Falls back to the untouched date text.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        // Sets the item name used as the price cache key.
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Converts the duration to decimal-hours text.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // Splitting on "PT", "H" and "M" leaves hours at index 1 and
                                    // minutes at index 2.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, "PT1H45M" gives (60 + 45) / 60 = 1.75.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // Adds ".0" when the printed result has no dot.
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // Any failure keeps the original duration string.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // Price lookup guarded by the item name, run on each later child.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // Checks the per-call cache before querying.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // A miss queries the same company file for the item's price.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // A hit reuses the cached price string.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // The record is appended regardless of which fields were found.
                        base.Add(list);
                    }
                    else
                    {
                        // Cancellation returns null; records already added stay.
                        return null;
                    }
                }
                // Clears the parsed document once the loop completes.
                document.RemoveAll();
            }
            // Returns the shared instance.
            return this;
        }

        /// <summary>
        /// Variant with a DateTime start and a string end but no entity filter. It otherwise parses
        /// exactly like the other populate methods.
        /// </summary>
        public Collection<TimeEntryList> ModifiedpopulateTimeEntryList(string QBFileName, DateTime fromDate, string toDate)
        {
            string str = string.Empty;
            // The string toDate is forwarded unchanged, with no entity filter.
            str = QBCommonUtilities.ModifiedGetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate);
            TimeEntryList list;
            // Requires the TransactionImporter form to be open.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The display name read here selects the date layout for every record.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // Skips parsing for an empty reply.
            if (str != string.Empty)
            {
                document.LoadXml(str);
                // Replaces any reply kept from a previous call.
                this.XmlFileData = str;
                // New price cache, so prices are queried afresh per call.
                Hashtable hashtable = new Hashtable();
                // Every TimeTrackingRet element becomes one record unless cancellation intervenes.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Checked between elements only.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // Record fields start at TimeEntryList defaults.
                        list = new TimeEntryList();
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Date parsed with the current culture.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // Exact display-name match picks month-first output.
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unparseable dates are kept as received.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        // The item name enables and keys the price lookup.
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Duration becomes decimal hours, or stays raw on failure.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // Hours at index 1, minutes at index 2.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, "PT0H30M" gives 30 / 60 = 0.5, printed "0.5".
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // Whole-hour values such as "PT2H0M" print "2" and are padded
                                    // to "2.0".
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // Raw text kept when either part is missing or non-numeric.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // Runs on each child after the item name appears; only the first run
                            // per name queries.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // Cache test on the item full name.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // Queries and caches the price string for a new name.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // Reads the cached price string for a repeated name.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // Adds the finished record.
                        base.Add(list);
                    }
                    else
                    {
                        // Null on cancellation, with partial records left in place.
                        return null;
                    }
                }
                // Clears the document after a full pass.
                document.RemoveAll();
            }
            // Returns this.
            return this;
        }

        /// <summary>
        /// Variant with a DateTime range and no entity filter, fetched through
        /// ModifiedGetListFromQuickBook. Parsing, cancellation and return values match the other
        /// populate methods.
        /// </summary>
        public Collection<TimeEntryList> ModifiedpopulateTimeEntryList(string QBFileName, DateTime fromDate, DateTime toDate)
        {
            string str = string.Empty;
            // Both dates are passed as DateTime, with no filter list.
            str = QBCommonUtilities.ModifiedGetListFromQuickBook("TimeTrackingQueryRq", QBFileName, fromDate, toDate);
            TimeEntryList list;
            // The TransactionImporter form must be open for the worker lookup.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument document = new XmlDocument();
            string str2 = string.Empty;
            // The display name is captured once for the date layout.
            str2 = RegionInfo.CurrentRegion.DisplayName;
            // An empty reply leaves the collection and XmlFileData unchanged.
            if (str != string.Empty)
            {
                document.LoadXml(str);
                // The reply is kept for GetXmlFileData.
                this.XmlFileData = str;
                // A per-call cache of item prices.
                Hashtable hashtable = new Hashtable();
                // Document-order walk of the TimeTrackingRet elements.
                foreach (XmlNode node in document.GetElementsByTagName(QBTimeEntry.TimeTrackingRet.ToString()))
                {
                    // Stops with null at the next element once cancellation is pending.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // One record per element.
                        list = new TimeEntryList();
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name.Equals(QBTimeEntry.TxnID.ToString()))
                            {
                                list.TxnID = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnNumber.ToString()))
                            {
                                list.TxnNumber = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Date parsed with the current culture.
                                    DateTime time = Convert.ToDateTime(node2.InnerText);
                                    // Month first only when the display name is exactly "United
                                    // States".
                                    if (str2 == "United States")
                                    {
                                        list.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        list.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw date text on a parse failure.
                                    list.TxnDate = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.EntityRef.ToString()))
                            {
                                foreach (XmlNode node3 in node2.ChildNodes)
                                {
                                    if (node3.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.EntityFullName = node3.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.CustomerRef.ToString()))
                            {
                                foreach (XmlNode node4 in node2.ChildNodes)
                                {
                                    if (node4.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.CustomerFullName = node4.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ItemServiceRef.ToString()))
                            {
                                foreach (XmlNode node5 in node2.ChildNodes)
                                {
                                    if (node5.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        // Item name from FullName; this triggers the price step.
                                        list.ItemServiceFullName = node5.InnerText;
                                    }
                                }
                            }
                            // Decimal-hours conversion of the duration.
                            if (node2.Name.Equals(QBTimeEntry.Duration.ToString()))
                            {
                                try
                                {
                                    string[] separator = new string[] { "PT", "H", "M" };
                                    // The split yields empty, hours, minutes and a trailing part.
                                    string[] strArray2 = node2.InnerText.Split(separator, StringSplitOptions.None);
                                    // For example, "PT5H6M" gives (300 + 6) / 60 = 5.1.
                                    string s = Convert.ToString(((Convert.ToDecimal(strArray2[1]) * 60M) + Convert.ToDecimal(strArray2[2])) / 60M, CultureInfo.InvariantCulture);
                                    // "5.1" already has a dot and is stored unchanged; whole hours
                                    // get ".0".
                                    if (!s.Contains("."))
                                    {
                                        list.Duration = s + ".0";
                                    }
                                    else
                                    {
                                        list.Duration = s;
                                    }
                                }
                                catch
                                {
                                    // Raw duration kept when conversion fails.
                                    list.Duration = node2.InnerText;
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.ClassRef.ToString()))
                            {
                                foreach (XmlNode node6 in node2.ChildNodes)
                                {
                                    if (node6.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.ClassFullName = node6.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.PayrollItemWageRef.ToString()))
                            {
                                foreach (XmlNode node7 in node2.ChildNodes)
                                {
                                    if (node7.Name.Equals(QBTimeEntry.FullName.ToString()))
                                    {
                                        list.PayrollItemWageFullName = node7.InnerText;
                                    }
                                }
                            }
                            if (node2.Name.Equals(QBTimeEntry.Notes.ToString()))
                            {
                                list.Notes = node2.InnerText;
                            }
                            if (node2.Name.Equals(QBTimeEntry.BillableStatus.ToString()))
                            {
                                list.BillableStatus = node2.InnerText;
                            }
                            // The price is set once the item name is known and refreshed from the
                            // cache on later children.
                            if (!string.IsNullOrEmpty(list.ItemServiceFullName))
                            {
                                string str3 = string.Empty;
                                // Looks the item name up in this call's cache.
                                if (!hashtable.ContainsKey(list.ItemServiceFullName))
                                {
                                    // A new name costs one price query, whose result is cached.
                                    str3 = QBCommonUtilities.GetPriceFromItemSerivceQuery(QBFileName, list.ItemServiceFullName);
                                    hashtable.Add(list.ItemServiceFullName, str3);
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // A known name reuses the cached string.
                                    str3 = hashtable[list.ItemServiceFullName].ToString();
                                    list.ServiceItemPrice = new decimal?(Convert.ToDecimal(str3, CultureInfo.InvariantCulture));
                                }
                            }
                        }
                        // The record is appended to this collection.
                        base.Add(list);
                    }
                    else
                    {
                        // Cancellation gives null and leaves partial records behind.
                        return null;
                    }
                }
                // Clears the parsed document.
                document.RemoveAll();
            }
            // Returns this instance.
            return this;
        }

        /// <summary>
        /// Returns the raw reply from the last populate call that got a non-empty reply, or
        /// string.Empty if there has been none. A call that ended in cancellation still counts,
        /// because the text is stored before parsing begins.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }
}
