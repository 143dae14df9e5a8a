/*
 * Turns a bill-payment-check query response into BillPaymentsCheckList records held in this
 * collection itself. Each populate method gets a response string from QBCommonUtilities under the
 * request name BillPaymentCheckQueryRq, passing a different mix of file name, date range,
 * ref-number range and entity filter. The method loads that string into an XmlDocument, walks the
 * BillPaymentCheckRet elements, copies the known child elements into a new record and adds it.
 * Before each record it reads CancellationPending on the worker of the open TransactionImporter
 * form and returns null once cancellation is set. The last response text is kept for
 * GetXmlFileData, and records pile up across calls because nothing here clears the collection.
 */
using DataProcessingBlocks;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    /// <summary>
    /// Derives from Collection&lt;BillPaymentsCheckList&gt;, so each populate method appends its
    /// parsed records to itself and returns this. A caller holding the returned reference holds the
    /// same instance, and a second populate call on it adds to the records that are already there.
    /// </summary>
    public class QBBillPaymentCheckListCollection : Collection<BillPaymentsCheckList>
    {
        /// <summary>
        /// Holds the raw response text of the most recent populate call that got a non-empty
        /// response. It is assigned before parsing, so it reflects that response even when the call
        /// later throws or returns null on cancellation. An empty response leaves the earlier text
        /// in place, and GetXmlFileData returns the field as is.
        /// </summary>
        private string XmlFileData = string.Empty;

        /// <summary>
        /// Creates a collection of QBBillPayment filtered by entity
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>

        public Collection<BillPaymentsCheckList> PopulateBillPaymentListEntityFilter(string QBFileName, System.Collections.Generic.List<string> entityFilter)

        {
            // Only an exact string.Empty result skips the parsing below. Any other text goes to
            // LoadXml, which throws XmlException for text that is not well-formed XML.
            string respString = string.Empty;
            // Passes the request name BillPaymentCheckQueryRq, the file name and the entity filter
            // list to QBCommonUtilities.GetListFromQuickBookEntityFilter. No date or ref-number
            // bounds are handed over here, and the parsing after this point follows the same steps
            // as in the other populate methods of this class.
            respString = QBCommonUtilities.GetListFromQuickBookEntityFilter("BillPaymentCheckQueryRq", QBFileName, entityFilter);
            // Reassigned for each BillPaymentCheckRet element. Each record is a new instance, so
            // records already added are not changed by later iterations, even though the variable
            // is declared outside the loop.
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Requires an open form named TransactionImporter of that exact type. The OpenForms
            // indexer yields null when no open form has that name, and reading
            // backgroundWorkerQBItemLoader through null then throws before any parsing starts. A
            // form with that name but another type makes the cast above throw instead.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Read once per call and used for every TxnDate in the response. Only a display name
            // equal to exactly "United States" selects month-first output below; any other text,
            // including the same region named in another language, gives day-first.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips the whole parse. XmlFileData keeps the text of an earlier
            // call, and this is returned with whatever records it already held.
            if (respString != string.Empty)
            {
                // A malformed response throws here and propagates out. This happens before
                // XmlFileData is touched and before this call adds any record.
                outputXMLDoc.LoadXml(respString);
                // Assigned before the loop, so the field holds this response even if a later
                // decimal conversion throws or the loop returns null on cancellation.
                XmlFileData = respString;
                // GetElementsByTagName finds BillPaymentCheckRet elements at any depth, in
                // document order. Records are therefore appended in the order their elements
                // appear in the response, and a response without such elements adds nothing.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Cancellation is checked once per record, before any of its fields are read.
                    // A record that is already being filled is finished and added even if
                    // cancellation is requested meanwhile, and the next record is not started.
                    if (!worker.CancellationPending)
                    {
                        // Counts the AppliedToTxnRet children seen so far in this record. It is
                        // the shared index into the three ATR arrays, so the TxnID, RefNumber and
                        // Amount found under one AppliedToTxnRet land at the same position in each
                        // array.
                        int listIterator = 0;
                        // A fresh record for each element. Fields that a BillPaymentCheckRet lacks
                        // stay at the new instance's defaults instead of carrying values over from
                        // the previous record.
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Each ATR array gets one slot per direct child node of the record,
                        // whatever that child is. listIterator rises only on an AppliedToTxnRet
                        // child, which is itself one of those children, so the index always stays
                        // below the length. With 12 children, 3 of them AppliedToTxnRet, the
                        // arrays have 12 slots: indexes 0 to 2 get values and 3 to 11 stay null,
                        // so readers must stop at or skip the null slots.
                        billPaymentsCheckList.ATRRefNumber  = new string[outerNode.ChildNodes.Count]; 
                        billPaymentsCheckList.ATRTxnID      = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount  = new string[outerNode.ChildNodes.Count];
                        // Every child is compared with each known name in turn, using ordinal,
                        // case-sensitive equality. A child that matches no name is ignored. A name
                        // that appears twice overwrites the earlier value, except AppliedToTxnRet,
                        // which fills the next array slot instead.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            // The record's own TxnID is stored in full. Only a TxnID inside
                            // AppliedToTxnRet is cut to 36 characters further down.
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            // TxnNumber is kept as text with no numeric parse, so leading zeros or
                            // other characters survive unchanged.
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            // For this reference element only its FullName child is kept and its
                            // other children are skipped. A PayeeEntityRef without a FullName
                            // leaves PayEntRefFullName at its default.
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            // Uses the same FullName-only pattern: the FullName under APAccountRef
                            // becomes AccountRefFullName, and a later APAccountRef in the same
                            // record would replace it.
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            // TxnDate is the one top-level text field that is parsed and written
                            // back in a different layout. The other top-level text fields are
                            // copied exactly as received.
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture. Text it
                                    // cannot read throws FormatException, and the catch below
                                    // handles that.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // Compares the display name read once before the loop, so all
                                    // records of one call use the same order.
                                    if (strCurrentLocale == "United States")
                                    {
                                        // A date with day 5 and month 3 becomes 03/05 followed by
                                        // the four-digit year. In a custom format the slash stands
                                        // for the current culture's date separator, so a culture
                                        // that uses a dot prints 03.05 instead.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // The same day-5, month-3 date becomes 05/03 followed by
                                        // the year on this branch. The separator again follows the
                                        // current culture.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Any parse failure keeps the element's raw text. TxnDate can
                                    // therefore hold either the reformatted date or the text
                                    // exactly as sent, depending on whether that text parsed.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        // The FullName text of BankAccountRef is what goes into
                                        // BankAccountRefNumber; no separate number element is read
                                        // here.
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The payment total stays as raw text, unlike ExchangeRate and
                                // AmountInHomeCurrency, which are converted to decimal.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        // Only the FullName of CurrencyRef is kept here.
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Unlike TxnDate, this conversion has no catch. Convert.ToDecimal
                                // uses the invariant culture's number format, and text it cannot
                                // read, including an empty element, throws out of the method.
                                // Records added before this one stay in the collection, and
                                // XmlFileData already holds this response.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Parsed with the invariant culture, whose number style also
                                // accepts its group separator. "1234.50" becomes 1234.50 and
                                // "1,25" becomes 125, not 1.25. Text it cannot read, an empty
                                // element included, throws out of the method, as ExchangeRate
                                // does.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Only a RefNumber that is a direct child of the record reaches this
                            // branch. RefNumber elements inside AppliedToTxnRet are read by the
                            // inner loop into ATRRefNumber.
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            // Memo is copied as it is. An element that is present but empty sets
                            // Memo to an empty string rather than leaving it at its default.
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            // The children of Address are matched one by one. Any address line the
                            // response leaves out keeps the record's default, and children with
                            // other names are ignored.
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    // Addr1 and Addr2 are matched separately, so either one can be
                                    // set without the other.
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        // Country is read last in this chain, but order does not
                                        // matter: each child is tested against every name.
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // IsToBePrinted is kept as text and is not converted to a boolean,
                                // so callers compare the string themselves.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            // Each AppliedToTxnRet takes the slot at listIterator in all three ATR
                            // arrays. Its TxnID, RefNumber and Amount are matched among its own
                            // children, apart from the record's top-level elements of the same
                            // names.
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // A value longer than 36 characters is cut to its first 36
                                        // and then trimmed. A 40-character value loses its last 4
                                        // characters, and spaces at the end of the first 36 make
                                        // the result shorter still.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Remove(36, Length - 36) deletes from index 36 to the
                                            // end, which leaves the same text as Substring(0, 36).
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36,((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            // A value of 36 characters or fewer is stored as is,
                                            // without Trim.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // The surrounding try drops any exception from this
                                            // write silently and leaves the slot null. The index
                                            // itself stays in range, as noted where the arrays are
                                            // sized.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // The Amount under AppliedToTxnRet is kept as raw text
                                            // and is kept apart from the record's own Amount.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Incremented after each AppliedToTxnRet even when it held none of
                                // the three fields. That AppliedToTxnRet still uses up a slot,
                                // which stays null in all three arrays, and the next one moves to
                                // the following index.
                                listIterator++;
                            }
                        }
                        // The record is added only after all its children are read, so a
                        // conversion that throws partway leaves this record out while earlier ones
                        // stay.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Returning null gives the caller no reference to the collection, but
                        // records added before cancellation stay in it. RemoveAll below is
                        // skipped, and XmlFileData already holds the response.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 

                }
                // Empties the document once all records are read. It runs only when the loop ends
                // without cancellation or an exception.
                outputXMLDoc.RemoveAll();
            }
            // Returns this even when nothing matched, so an empty response and a response without
            // BillPaymentCheckRet both hand back the collection as it was.
            return this;
        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // Passes both date bounds and the entity filter to GetListFromQuickBook under the same
            // request name. This method does not compare the two dates; they are forwarded as
            // given.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The worker comes from the open TransactionImporter form, as in the entity-filter
            // overload. By this point the response has already been fetched, so a missing form
            // fails after the request, not before it.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Read once, so a change of region while the loop runs does not affect the records of
            // this call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // No text means no parse. The collection comes back unchanged and the previous
            // XmlFileData stays.
            if (respString != string.Empty)
            {
                // Throws on malformed text before this call changes anything.
                outputXMLDoc.LoadXml(respString);
                // Each populate call on the same instance replaces this text. After two calls with
                // different date ranges, only the second response remains, while the records of
                // both stay in the collection.
                XmlFileData = respString;
                // Walks BillPaymentCheckRet elements in document order, wherever they sit in the
                // response tree.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Cancellation skips both RemoveAll and the final return of this; no records
                    // are taken back out.
                    if (!worker.CancellationPending)
                    {
                        // Reset for each record, so slot numbers count within one record and not
                        // across the response.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // A record with 8 child elements and one AppliedToTxnRet gets arrays of
                        // length 8, with only index 0 filled in.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Children are visited in document order, which is also the order in which
                        // AppliedToTxnRet entries fill the slots.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            // The date text is reformatted only when the current culture can parse
                            // it.
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Text that carries a time part still parses, but the formats
                                    // below print only day, month and year, so the time is
                                    // dropped.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // Month first for the exact display name "United States".
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day first for every other display name.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Unparsable text is stored as received, so downstream code
                                    // cannot assume one layout.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The amount stays a string; sorting or summing it needs a parse
                                // by the caller.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // This conversion has no catch. Text the invariant culture cannot
                                // read as a decimal throws out of the method, and earlier records
                                // stay in the collection.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Invariant-culture parse: unreadable text throws out of the
                                // method and leaves earlier records in the collection.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                // The top-level reference number overwrites any earlier one in the
                                // same record.
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // A value of exactly 36 characters is copied unchanged and
                                        // untrimmed; only longer values are cut and trimmed.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Cutting first and trimming after means trailing
                                            // spaces inside the first 36 characters are removed
                                            // too.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Any exception from this write is swallowed, and the
                                            // slot stays null.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Advances the shared slot index once per AppliedToTxnRet,
                                // whatever that AppliedToTxnRet contained.
                                listIterator++;
                            }
                        }
                        // Appended to this instance, after any records from earlier calls on it.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // A null return does not undo the records already added to this instance.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Reached only after a complete pass over the response.
                outputXMLDoc.RemoveAll();
            }
            // The same instance is returned, holding records from this call and any earlier ones.
            return this;
        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate)
            {
            string respString = string.Empty;
            // The same date-range query as the overload above, but this helper overload is not
            // passed an entity filter.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Needs the TransactionImporter form to be open; its worker supplies the cancellation
            // flag checked for each record.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // The display name of the current region decides the date order for the whole call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response returns this unchanged.
            if (respString != string.Empty)
            {
                // A parse failure propagates here, before the field assignment below.
                outputXMLDoc.LoadXml(respString);
                // Overwrites whatever text an earlier call stored.
                XmlFileData = respString;
                // Each matching element becomes one record unless cancellation stops the loop
                // first.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Checked before a record starts, never partway through one.
                    if (!worker.CancellationPending)
                    {
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Sized by the total child count, so the number of slots is always at
                        // least the number of AppliedToTxnRet children and usually more.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Unknown child names fall through every test and leave no trace.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // The current culture decides how the text parses, so the same
                                    // response can parse differently on machines with different
                                    // cultures.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // For a non-US display name, day 5 of month 3 prints as
                                        // 05/03 followed by the year, with the culture's date
                                        // separator.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // On failure the raw element text is stored.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Kept as text; no culture is applied.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // ExchangeRate is parsed with the invariant culture, so "1.5"
                                // reads as 1.5 whatever the machine's culture. Empty or unreadable
                                // text throws out of the method.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // The same invariant-culture parse, so group separators are
                                // accepted: "2,000.75" becomes 2000.75.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Stored as the element's text without interpretation.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The length test decides between cutting with Trim and
                                        // copying unchanged.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // For a 45-character value, Remove(36, 9) leaves the
                                            // first 36 characters, which Trim then clears of any
                                            // leading or trailing spaces.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // A silent catch: whatever fails here leaves this slot
                                            // null.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Stored at the same index as the TxnID and RefNumber
                                            // of this AppliedToTxnRet.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Moves to the next slot for the next AppliedToTxnRet of this
                                // record.
                                listIterator++;
                            }
                        }
                        // Records whose decimal fields fail to parse never get here, because the
                        // exception leaves the method first.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Stops the whole call; records left in the response are not read.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Skipped on cancellation and on any exception in the loop.
                outputXMLDoc.RemoveAll();
            }
            // Returns this, whether zero or many records were added.
            return this;


        }

        /// <summary>
        /// Calls ModifiedGetListFromQuickBook instead of GetListFromQuickBook and takes ToDate as a
        /// string while FromDate stays a DateTime. The string is forwarded without being parsed
        /// here, so its accepted format depends on the helper; the response is parsed exactly as in
        /// the other populate methods.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, string ToDate, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // Hands over the request name, the file name, both bounds and the entity filter in one
            // call.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Reads the cancellation source from the open TransactionImporter form; without that
            // form this line fails.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Read once per call, not once per record.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // The whole parse is skipped when the helper returns string.Empty.
            if (respString != string.Empty)
            {
                // XmlException from malformed text leaves this collection and XmlFileData as they
                // were.
                outputXMLDoc.LoadXml(respString);
                // Kept before parsing, so GetXmlFileData can return it even if the loop later
                // stops.
                XmlFileData = respString;
                // Elements are taken from anywhere in the tree, in document order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Polled per record; setting cancellation takes effect at the next record.
                    if (!worker.CancellationPending)
                    {
                        // Slot numbering restarts at 0 for each record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // A record without any AppliedToTxnRet still gets arrays, all of whose
                        // slots stay null.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Each child runs through all name tests in sequence; at most one can
                        // match a given name.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parses with the current culture; failure jumps to the catch.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // Month-first for the exact name "United States", day-first
                                    // for everything else.
                                    if (strCurrentLocale == "United States")
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output, with the current culture's date
                                        // separator.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Keeps the raw text when parsing fails.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        // The FullName text goes into BankAccountRefNumber.
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Raw text, unlike the decimal fields that follow.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // No catch here. A value the invariant culture cannot read throws
                                // out of the method, leaving earlier records in the collection.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // The invariant culture makes the decimal point a dot regardless
                                // of locale; "0.85" reads as 0.85.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                // Top-level only; the inner RefNumber goes to ATRRefNumber.
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Copied as text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Only values longer than 36 characters are cut and
                                        // trimmed.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // A 37-character value loses one character, and the
                                            // rest is trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            // Values up to 36 characters are stored without Trim.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Exceptions from this write are swallowed and the
                                            // slot stays null.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // The amount under AppliedToTxnRet is kept as text at
                                            // the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Counts this AppliedToTxnRet whether or not any field inside it
                                // matched.
                                listIterator++;
                            }
                        }
                        // Added after the record's last child has been read.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Records already added stay in the collection even though null is
                        // returned.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 

                }
                // Not reached on cancellation.
                outputXMLDoc.RemoveAll();
            }
            // Records from earlier calls on this instance are included in what is returned.
            return this;
        }

        /// <summary>
        /// A Modified variant that takes both dates as DateTime plus an entity filter. It differs
        /// from the string-ToDate overload only in the ToDate type passed to the helper.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // Sends both DateTime bounds and the filter list to ModifiedGetListFromQuickBook.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Fails unless the TransactionImporter form is open, because the worker is read
            // through it.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Fixed for the whole call; every TxnDate in this response uses the same order.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty result leaves the collection and XmlFileData unchanged.
            if (respString != string.Empty)
            {
                // Malformed XML throws before any record of this call is created.
                outputXMLDoc.LoadXml(respString);
                XmlFileData = respString;
                // Document order decides the order of records in the collection.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // A record is either fully read and added or not started; cancellation never
                    // interrupts one halfway.
                    if (!worker.CancellationPending)
                    {
                        // Restarts at 0 for every record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Slot count equals child count, which is always enough for every
                        // AppliedToTxnRet of the record.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Children with names not tested below are skipped without effect.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse of the date text; any failure lands in
                                    // the catch.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // Month-first for the US display name: day 5 of month 3
                                        // prints as 03/05 and the year.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first for every other region name.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // The raw text is stored when the date cannot be parsed.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Empty or non-numeric text throws FormatException out of the
                                // method, after earlier records were added.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Parsed like ExchangeRate, so an unreadable value stops the whole
                                // call.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        // Address lines are independent: a response with only
                                        // Addr1 sets Addr1 and leaves the other lines at their
                                        // defaults.
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Kept as the element's text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The 36-character limit applies only to TxnID under
                                        // AppliedToTxnRet.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Cut to 36 characters, then trimmed at both ends.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Silent catch: a failed write leaves null in this
                                            // slot.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // The amount text sits at the same index as its TxnID
                                            // and RefNumber.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // The next AppliedToTxnRet of this record will use the following
                                // slot.
                                listIterator++;
                            }
                        }
                        // Appended after every earlier record, including those from previous
                        // calls.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Stops without clearing the document or the collection.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Runs after the last record when nothing stopped the loop.
                outputXMLDoc.RemoveAll();
            }
            // Returns this instance.
            return this;
        }

        /// <summary>
        /// A Modified variant with a string ToDate and neither entity filter nor ref-number range.
        /// The string bound is forwarded as it is.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string respString = string.Empty;
            // The helper gets the file name, FromDate and the ToDate string under the same request
            // name.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The TransactionImporter form must be open for the worker lookup to succeed.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // The region's display name is read once and applies to every date in this response.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // With no response text the method returns at once with this unchanged.
            if (respString != string.Empty)
            {
                // Throws for malformed XML, leaving state untouched.
                outputXMLDoc.LoadXml(respString);
                // Later calls on this instance will replace this text.
                XmlFileData = respString;
                // Iterates matching elements in the order the response lists them.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Checked before each record; the record in progress always completes.
                    if (!worker.CancellationPending)
                    {
                        // Index of the next free ATR slot, per record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Arrays are as long as the record's child list; unused slots stay null.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Children are examined in order, so the order of AppliedToTxnRet entries
                        // in the response decides their slot numbers.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // A date the current culture rejects is handled by the catch
                                    // below.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // US display name: month first.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // The element text is kept as received when parsing fails.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Stored as text, not as a number.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Invariant-culture decimal parse; unreadable text ends the call
                                // with an exception.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Group separators are accepted, so "1,000.00" becomes 1000.00.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // No boolean conversion; the text is stored as is.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Length over 36 triggers the cut.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Keeps the first 36 characters and trims them.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            // Short values pass through unchanged.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // A failed write is ignored and leaves the slot null.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // One slot per AppliedToTxnRet, even an empty one.
                                listIterator++;
                            }
                        }
                        // The finished record joins the collection.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Null signals cancellation, though the collection keeps its partial
                        // contents.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Only after a full, uncancelled pass.
                outputXMLDoc.RemoveAll();
            }
            // Returns the accumulated collection.
            return this;
        }

        /// <summary>
        /// The Modified variant with two DateTime bounds and no filter list. Its parsing matches
        /// the other overloads.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string respString = string.Empty;
            // Only the file name and the two dates are forwarded to ModifiedGetListFromQuickBook.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The worker lookup depends on the TransactionImporter form being open.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Decides month-first or day-first output for all dates in this call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Skips everything when the response is string.Empty.
            if (respString != string.Empty)
            {
                outputXMLDoc.LoadXml(respString);
                // Invalid XML propagates as an exception.
                XmlFileData = respString;
                // Saved before any record is read.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Each BillPaymentCheckRet, anywhere in the tree, yields one record.
                    if (!worker.CancellationPending)
                    {
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // The arrays get one slot per child node; only the first few are used when
                        // AppliedToTxnRet entries exist.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Every child is tested against every known name.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Uses the current culture to read the date.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // For the US display name, day 12 of month 7 prints as
                                        // 07/12 and the year.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // The same date prints as 12/07 and the year elsewhere.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // On failure the original text is kept.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Stored as text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Throws on empty or unreadable text; the method does not finish.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Invariant-culture parse, so a comma is read as a group
                                // separator, not a decimal point.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                // Top-level RefNumber only.
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Copied as text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Values longer than 36 characters are shortened.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // The first 36 characters are kept, then trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Exceptions here are swallowed.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Raw amount text at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Next slot for the next AppliedToTxnRet.
                                listIterator++;
                            }
                        }
                        // Added once the record is complete.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Ends the call on cancellation and leaves the added records in place.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Clears the document after a full pass.
                outputXMLDoc.RemoveAll();
            }
            // Returns this, including earlier contents.
            return this;
        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, string FromRefnum, string ToRefnum, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // Passes a ref-number range and the entity filter but no dates. The two ref-number
            // strings go to the helper unvalidated.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The open TransactionImporter form supplies the cancellation flag.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // A single region read governs the date layout for the call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response leaves everything as it was.
            if (respString != string.Empty)
            {
                // A parse error surfaces here before any state changes.
                outputXMLDoc.LoadXml(respString);
                // The raw response is kept for GetXmlFileData.
                XmlFileData = respString;
                // Records follow document order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Cancellation takes effect between records.
                    if (!worker.CancellationPending)
                    {
                        // Per-record slot counter.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // A record with 10 children and 2 AppliedToTxnRet entries fills slots 0
                        // and 1 of 10.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Children are walked once each.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parsing depends on the current culture.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // Exact match on the display name picks the layout.
                                    if (strCurrentLocale == "United States")
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output uses the culture's date separator.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Raw text on failure.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The amount stays a string.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // An unreadable exchange rate throws out of the method.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // The home-currency amount is parsed the same way and throws the
                                // same way.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                // Overwrites any earlier top-level RefNumber in this record.
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Stored verbatim.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Only TxnID values over 36 characters are shortened.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // The cut keeps indexes 0 to 35, then trims.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // A failed write is ignored.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // The amount text goes to the same slot as this
                                            // AppliedToTxnRet's other fields.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Advances once per AppliedToTxnRet.
                                listIterator++;
                            }
                        }
                        // The record is appended to this instance.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Partial results stay in the collection even though null is returned.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 

                }
                // Skipped when the loop exits early.
                outputXMLDoc.RemoveAll();
            }

            // Returns the collection with all records gathered so far.
            return this;


        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>

        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // The helper receives only the file name and the two ref-number strings.
            string respString = string.Empty;
            // Same request name, with a ref-number range and nothing else.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromRefnum, ToRefnum);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Relies on the TransactionImporter form being open.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Region display name, read once for all TxnDate values.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Nothing is parsed if the helper returns string.Empty.
            if (respString != string.Empty)
            {
                // Malformed text throws here.
                outputXMLDoc.LoadXml(respString);
                // Replaces the previously stored response text.
                XmlFileData = respString;
                // One record per BillPaymentCheckRet, in document order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // The check happens only at record boundaries.
                    if (!worker.CancellationPending)
                    {
                        // Reset to the first slot for this record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // There are enough slots for every AppliedToTxnRet, because each one is
                        // also a child.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Unrecognized children are ignored.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // A current-culture parse; failure goes to the catch.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // Chooses between month-first and day-first output.
                                    if (strCurrentLocale == "United States")
                                    {
                                        // US layout, month before day.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Falls back to the unparsed text.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The top-level amount is kept as text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // An invariant-culture decimal; bad text throws.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Accepts group separators and throws on unreadable text.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Kept as a string.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The 36-character cut applies only to this inner TxnID.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Cut, then trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Errors are swallowed silently.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // The amount text is stored at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // The slot index moves on for each AppliedToTxnRet.
                                listIterator++;
                            }
                        }
                        // The completed record is added here.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Returns null on cancellation, while the collection keeps what was added.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Clears the parsed document after a normal finish.
                outputXMLDoc.RemoveAll();
            }

            // Returns this instance.
            return this;


        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // Sends both dates, both ref numbers and the entity filter to GetListFromQuickBook.
            // This is the widest set of bounds among the non-Modified overloads.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Worker from the open TransactionImporter form; the lookup fails without it.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Read once, before any record.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Returns at once, with no changes, for an empty response.
            if (respString != string.Empty)
            {
                // XML errors propagate.
                outputXMLDoc.LoadXml(respString);
                // Stored before the loop starts.
                XmlFileData = respString;
                // Document-order iteration over the matching elements.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Cancellation is honoured between records only.
                    if (!worker.CancellationPending)
                    {
                        // Starts the ATR slot numbering for this record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // The array length equals the child count; the unused tail stays null.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Each child is checked against every branch below.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture date parse.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // An exact string comparison against the display name.
                                    if (strCurrentLocale == "United States")
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first layout for every non-US name.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Unparsed text kept on failure.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Text, not decimal.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Throws if the rate text is empty or unreadable.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Throws the same way for the home-currency amount.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                // The record's own reference number.
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Kept as text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The length check for the inner TxnID.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Keeps 36 characters, then trims.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // A silent catch on this write.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Same slot as this AppliedToTxnRet's TxnID.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Increments per AppliedToTxnRet.
                                listIterator++;
                            }
                        }
                        // Appends the record.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Early exit; added records remain.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Only after a complete loop.
                outputXMLDoc.RemoveAll();
            }

            // Returns the accumulated collection.
            return this;


        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName)
        {
            string respString = string.Empty;
            // The broadest query here: only the file name is passed, with no date, ref-number or
            // entity bounds.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The TransactionImporter form must be open.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // The region name is read once.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response means nothing to parse.
            if (respString != string.Empty)
            {
                // Invalid XML throws.
                outputXMLDoc.LoadXml(respString);
                // Kept for GetXmlFileData.
                XmlFileData = respString;
                // Iterates every match in document order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Checked per record.
                    if (!worker.CancellationPending)
                    {
                        // Per-record slot index.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // One slot per child node.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Walks the record's children.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Date parse under the current culture.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // Month-first output.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The amount is kept as text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // An unreadable rate throws out of the method.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // An unreadable amount throws out of the method.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Stored as text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The 36-character threshold.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Shortened and trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();
                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Failures are ignored.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Amount text at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Next slot.
                                listIterator++;
                            }
                        }
                        // Record appended.
                        this.Add(billPaymentsCheckList);
                    }
                    else
                    {
                        // Null on cancellation; the partial contents stay.
                        return null;
                    }
                }
                // The document is cleared after a normal finish.
                outputXMLDoc.RemoveAll();
            }

            // Returns this instance.
            return this;
        }

        /// <summary>
        /// Creates a collection of QBBillPayment
        /// </summary>
        /// <returns>Collection<BillPaymentsCheckList></returns>
        public Collection<BillPaymentsCheckList> PopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string respString = string.Empty;
            // Date and ref-number bounds together, without an entity filter.
            respString = QBCommonUtilities.GetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The worker is read from the open TransactionImporter form.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // One region read for the whole call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Empty response: no changes.
            if (respString != string.Empty)
            {
                // XML errors propagate here.
                outputXMLDoc.LoadXml(respString);
                // The last response text is stored.
                XmlFileData = respString;
                // Records follow document order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Checked before each record.
                    if (!worker.CancellationPending)
                    {
                        // Per-record counter starting at 0.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Unused slots stay null.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Each child is tested against every name.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    // A literal comparison with "United States".
                                    if (strCurrentLocale == "United States")
                                    {
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first layout.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept on failure.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Amount text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // The rate parse throws on bad input.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // The home-currency parse throws on bad input.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Text as received.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Only values over 36 characters are cut.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();
                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Write errors are swallowed.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Amount at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Advances the slot.
                                listIterator++;
                            }
                        }
                        // Record added.
                        this.Add(billPaymentsCheckList);
                    }
                    else
                    {
                        // Returns null; the added records stay.
                        return null;
                    }
                }
                // Cleared only on completion.
                outputXMLDoc.RemoveAll();
            }

            // Returns the collection.
            return this;
        }

        /// <summary>
        /// The Modified overload with every bound plus the entity filter. It forwards all of them
        /// to ModifiedGetListFromQuickBook and parses the result like the other methods.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, System.Collections.Generic.List<string> entityFilter)
        {
            string respString = string.Empty;
            // All six query arguments go to the helper in one call.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The TransactionImporter form must be open for this lookup.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // One display-name read per call.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips parsing.
            if (respString != string.Empty)
            {
                // Malformed XML throws before state changes.
                outputXMLDoc.LoadXml(respString);
                // Stored before the loop.
                XmlFileData = respString;
                // Document order decides record order.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Per-record cancellation check.
                    if (!worker.CancellationPending)
                    {
                        // Slot index, reset per record.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // A record with 6 children and no AppliedToTxnRet leaves all 6 slots null.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Every child is compared with each known name.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parse under the current culture.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // US display name: month first.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Other names: day first.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Raw text on failure.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // Kept as text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Throws on an unreadable rate.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Throws on an unreadable amount.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Stored verbatim.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // The inner TxnID length check.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Cut to 36 characters and trimmed.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // A silent catch.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Amount at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // Next slot for the next AppliedToTxnRet.
                                listIterator++;
                            }
                        }
                        // Record appended to this instance.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Partial records remain after a null return.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Runs only after a full pass.
                outputXMLDoc.RemoveAll();
            }

            // Returns this instance.
            return this;


        }

        /// <summary>
        /// The Modified overload with both date and ref-number bounds but no entity filter.
        /// </summary>
        public Collection<BillPaymentsCheckList> ModifiedPopulateBillPaymentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string respString = string.Empty;
            // Five query arguments are forwarded; no filter list is passed.
            respString = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            BillPaymentsCheckList billPaymentsCheckList = null;
            // 13337 Add TransactionImporter instance to access backgroundWorkerQBItemLoader
            TransactionImporter.TransactionImporter transImpInstance = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Depends on the open TransactionImporter form.
            BackgroundWorker worker = transImpInstance.backgroundWorkerQBItemLoader;
            //End 13337
            XmlDocument outputXMLDoc = new XmlDocument();
            string strCurrentLocale = string.Empty;
            // Read once for the date layout.
            strCurrentLocale = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Nothing happens for an empty response.
            if (respString != string.Empty)
            {
                // XML errors propagate.
                outputXMLDoc.LoadXml(respString);
                // The raw response is kept.
                XmlFileData = respString;
                // One record per matching element.
                foreach (XmlNode outerNode in outputXMLDoc.GetElementsByTagName(BillPayCheck.BillPaymentCheckRet.ToString()))
                {
                    // Cancellation is checked between records.
                    if (!worker.CancellationPending)
                    {
                        // Restarts slot numbering.
                        int listIterator = 0;
                        billPaymentsCheckList = new BillPaymentsCheckList();
                        // Slots sized by the child count.
                        billPaymentsCheckList.ATRRefNumber = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnID = new string[outerNode.ChildNodes.Count];
                        billPaymentsCheckList.ATRTxnAmount = new string[outerNode.ChildNodes.Count];
                        // Children in document order.
                        foreach (XmlNode innerNode in outerNode.ChildNodes)
                        {
                            if ((innerNode.Name).Equals(BillPayCheck.TxnID.ToString()))
                            {
                                billPaymentsCheckList.TxnId = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnNumber.ToString()))
                            {
                                billPaymentsCheckList.TxnNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.PayEntRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.APAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.AccountRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime dtTemp = Convert.ToDateTime(innerNode.InnerText);
                                    if (strCurrentLocale == "United States")
                                    {
                                        // Month-first layout.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first layout.
                                        billPaymentsCheckList.TxnDate = dtTemp.ToString("dd/MM/yyyy");

                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    billPaymentsCheckList.TxnDate = innerNode.InnerText;
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.BankAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.BankAccountRefNumber = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Amount.ToString()))
                            {
                                // The amount stays text.
                                billPaymentsCheckList.Amount = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.FullName.ToString()))
                                    {
                                        billPaymentsCheckList.CurrencyRefFullName = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.ExchangeRate.ToString()))
                            {
                                // Bad rate text throws.
                                billPaymentsCheckList.ExchangeRate = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AmountInHomeCurrency.ToString()))
                            {
                                // Bad amount text throws.
                                billPaymentsCheckList.AmountHomeCurrency = Convert.ToDecimal(innerNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.RefNumber.ToString()))
                            {
                                billPaymentsCheckList.RefNumber = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Memo.ToString()))
                            {
                                billPaymentsCheckList.Memo = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.Address.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr1.ToString()))
                                    {
                                        billPaymentsCheckList.Addr1 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Addr2.ToString()))
                                    {
                                        billPaymentsCheckList.Addr2 = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.City.ToString()))
                                    {
                                        billPaymentsCheckList.City = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.State.ToString()))
                                    {
                                        billPaymentsCheckList.State = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.PostalCode.ToString()))
                                    {
                                        billPaymentsCheckList.PostalCode = childNodes.InnerText;
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Country.ToString()))
                                    {
                                        billPaymentsCheckList.Country = childNodes.InnerText;
                                    }
                                }
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.IsToBePrinted.ToString()))
                            {
                                // Kept as text.
                                billPaymentsCheckList.IsToBePrinted = innerNode.InnerText;
                            }
                            if ((innerNode.Name).Equals(BillPayCheck.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode childNodes in innerNode.ChildNodes)
                                {
                                    if ((childNodes.Name).Equals(BillPayCheck.TxnID.ToString()))
                                    {
                                        // Only values over 36 characters are cut.
                                        if (childNodes.InnerText.Length > 36)
                                        {
                                            // Keeps 36 characters, then trims.
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText.Remove(36, ((childNodes.InnerText.Length) - 36)).Trim();

                                        }
                                        else
                                        {
                                            billPaymentsCheckList.ATRTxnID[listIterator] = childNodes.InnerText;
                                        }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.RefNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Errors are swallowed.
                                            billPaymentsCheckList.ATRRefNumber[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                    if ((childNodes.Name).Equals(BillPayCheck.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Amount at the shared index.
                                            billPaymentsCheckList.ATRTxnAmount[listIterator] = childNodes.InnerText;
                                        }
                                        catch { }
                                    }
                                }
                                // The slot advances.
                                listIterator++;
                            }
                        }
                        // Record added.
                        this.Add(billPaymentsCheckList);
                        // 13337 - return null
                    }
                    else
                    {
                        // Null on cancellation; the added records remain.
                        return null;
                    }
                    // End if (!worker.CancellationPending) 
                }
                // Cleared after a full pass.
                outputXMLDoc.RemoveAll();
            }

            // Returns the collection.
            return this;


        }

        /// <summary>
        /// TO GET XML RESPONSE FILE DATA
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns the text stored by the last populate call on this instance that got a
            // non-empty response, or string.Empty if none did. It is the raw string; the parsed
            // document is cleared after each complete pass.
            return XmlFileData;
        }
    }
}
