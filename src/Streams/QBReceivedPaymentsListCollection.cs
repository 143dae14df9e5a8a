/*
 * Queries QuickBooks for received-payment transactions through QBCommonUtilities, parses the XML
 * response, and appends one ReceivedPaymentsList per ReceivePaymentRet element to this collection
 * itself. Every fetching method follows the same path. It gets the response string for its filter:
 * a date range, a reference-number range, both, an entity filter, or none. It loads that string
 * into an XmlDocument, keeps the raw text in XmlFileData for GetXmlFileData, and then walks each
 * record's children by element name. Between records each method polls the TransactionImporter
 * form's background worker and returns null once cancellation is pending. Results are added to
 * this instance, so repeated calls on one object accumulate records, while XmlFileData holds only
 * the latest non-empty response.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Windows.Forms;
namespace Streams
{
    /// <summary>
    /// Holds the parsed payments as its own items. Each fetching method adds to this instance and
    /// returns it, so the caller's result and this object are the same list. Nothing in this class
    /// clears the list between fetches, so that is up to the caller.
    /// </summary>
    public class QBReceivedPaymentsListCollection : Collection<ReceivedPaymentsList>
    {

        /// <summary>
        /// Forwards the file name, both dates and the entity filter to
        /// QBCommonUtilities.GetListFromQuickBook for a ReceivePaymentQueryRq and parses what comes
        /// back. Returns this collection with the new records appended. It returns the collection
        /// unchanged when the response is empty, and null when the background worker is cancelled
        /// partway through parsing.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName,DateTime FromDate,DateTime ToDate, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;

            // QBListTypes.ReceivePaymentQueryRq.ToString() yields the enum member's name, and that
            // string is what the helper receives as the request type. Renaming the enum member
            // would therefore change the request that is sent.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate,  entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Reaches into the open form named TransactionImporter for its loader worker. The form
            // must be open under exactly that name. Otherwise the OpenForms indexer returns null
            // and the member access throws, after the query on the line above has already run.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Read once per call and compared below for every TxnDate. The value comes from the
            // machine's current region settings, not from the response or the company file.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips all parsing. No record is added, XmlFileData keeps its
            // previous value, and the method returns this as it was.
            if (ResponseXMLStr != string.Empty)
            {
               
               
                    // Malformed XML throws XmlException here. Nothing in this method catches it,
                    // so the exception reaches the caller before any record from this call is
                    // added.
                    xmldoc.LoadXml(ResponseXMLStr);

                    // Saved before any record is parsed, so GetXmlFileData returns this response
                    // even if a later conversion throws or the worker is cancelled.
                    XmlFileData = ResponseXMLStr;
                    // GetElementsByTagName matches the element name at any depth and returns the
                    // hits in document order, so records are added in the order the response lists
                    // them. The tag searched for is the enum member name, which must equal the XML
                    // element name exactly.
                    XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                    foreach (XmlNode node in itemNodeList)
                    {
                        // Cancellation is polled once per record, before that record is parsed.
                        // When it is set, the method returns null at once. Records already added
                        // by this call stay in the collection, and RemoveAll below is not reached.
                        if (!bgw.CancellationPending)
                        {
                            // Index of the next free slot in this record's applied-to arrays. It
                            // restarts at zero for each payment, so slots never carry over between
                            // records.
                            int counter = 0;
                            receivedPaymentsList = new ReceivedPaymentsList();
                            // The applied-to arrays are sized by the record's total child count,
                            // which is an upper bound on how many AppliedToTxnRet children it can
                            // hold. Example: a payment with nine children, two of them
                            // AppliedToTxnRet, gets arrays of length nine with slots 0 and 1
                            // filled and slots 2 through 8 left null.
                            receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                            // Each child is tested against every known name by independent if
                            // statements, and a given element name can match only one of them. If
                            // a tag repeats, the later occurrence overwrites the earlier value.
                            // Children with unknown names are ignored.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                // string.Equals compares ordinally and case-sensitively, so the
                                // response tags must match the enum member names letter for
                                // letter.
                                if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                {
                                    // The payment's own TxnID is stored exactly as sent, without
                                    // the 36-character cut that is applied to applied-to TxnIDs
                                    // further down.
                                    receivedPaymentsList.TxnID = childNode.InnerText;
                                }
                                // Only the FullName child of the customer reference is kept, and
                                // its other children are skipped. If FullName is missing,
                                // CustomerRefFullName keeps whatever default the record type gives
                                // it.
                                if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }

                                // TxnDate is not stored as sent. It is parsed and rewritten in a
                                // region-dependent display order by the branches below.
                                if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                                {
                                    try
                                    {
                                        // Convert.ToDateTime parses with the current culture. Text
                                        // it cannot read throws and is handled by the catch below.
                                        DateTime date = Convert.ToDateTime(childNode.InnerText);
                                        // Exact, case-sensitive comparison with the region display
                                        // name read at the top of the method. Any other value
                                        // takes the day-first branch.
                                        if (Country == "United States")
                                        {
                                            // In a .NET custom format string the slash stands for
                                            // the current culture's date separator, so the output
                                            // uses that separator rather than always a literal
                                            // slash. The fields are a two-digit month, a two-digit
                                            // day and a four-digit year.
                                            receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                        }
                                        else
                                        {
                                            // Day-first order with two-digit day and month and a
                                            // four-digit year. The same culture date-separator
                                            // rule as in the month-first branch applies.
                                            receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                        }
                                    }
                                    catch
                                    {
                                        // Any exception from parsing or formatting leaves the
                                        // element's raw text in TxnDate. The field is therefore
                                        // set whenever the element is present, though not always
                                        // in the display format.
                                        receivedPaymentsList.TxnDate = childNode.InnerText;
                                    }
                                }
                                // The payment's reference number, stored as raw text without any
                                // length limit.
                                if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                {
                                    receivedPaymentsList.RefNumber = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                                {
                                    // Convert.ToDecimal uses the invariant culture's number format.
                                    // Text it cannot parse throws FormatException, which is not
                                    // caught and ends the whole call. Records already added stay
                                    // in the collection.
                                    receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                // Currency reference. Only its FullName child is copied, and other
                                // children are ignored.
                                if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                                {
                                    // Same parsing and failure rule as TotalAmount: invariant
                                    // culture, with an uncaught exception on bad text.
                                    receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                // Home-currency total, parsed the same way as TotalAmount. Under
                                // the invariant culture a comma counts as a group separator, so
                                // text such as 12,5 parses as 125, not twelve and a half.
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                                {
                                    receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                // Payment method reference. Only its FullName child is kept.
                                if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                // The memo is stored as the element's InnerText, concatenating any
                                // nested text it contains.
                                if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                                {
                                    receivedPaymentsList.Memo = childNode.InnerText;
                                }
                                // Deposit-to account reference. Only the FullName child is read.
                                if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                // UnusedCredits and UnusedPayment are kept as text rather than
                                // parsed, so a malformed value here cannot throw the way the
                                // amount fields can.
                                if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                                {
                                    receivedPaymentsList.UnusedCredits = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                                {
                                    receivedPaymentsList.UnusedPayment = childNode.InnerText;
                                }

                                // Each AppliedToTxnRet child fills one slot, at index counter,
                                // across the parallel ATR arrays, so the arrays line up by index.
                                // Slot 0 holds the first applied-to block's TxnID, RefNumber,
                                // Amount, discount and discount account name.
                                if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                        {
                                            // Applied-to TxnIDs longer than 36 characters are cut
                                            // to their first 36 and then trimmed. Example: a
                                            // 40-character value keeps characters 0 to 35. Text of
                                            // 36 characters or fewer is stored untouched and is
                                            // not trimmed.
                                            if (grandChildNode.InnerText.Length > 36)
                                            {
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                            }
                                            else
                                            {
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                            }
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                        {
                                            receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                        }
                                        // Reference number of the applied-to transaction, stored
                                        // in the slot for the current block.
                                        if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                        {
                                            receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                        {
                                            // Same invariant-culture parse as the totals. A bad amount
                                            // throws and ends the call.
                                            receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                        {
                                            foreach (XmlNode create in grandChildNode.ChildNodes)
                                            {
                                                receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                            }
                                        }
                                        // Discount account reference. Its FullName goes into
                                        // ATRDiscountAmountName at the same slot as the discount
                                        // amount, so a name and its amount share an index.
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                        {
                                            foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                            {
                                                if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                                {
                                                    receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    // Advanced once per AppliedToTxnRet block, after all of its
                                    // children are read. A block missing some children still takes
                                    // a slot and leaves those entries null.
                                    counter++;
                                }
                            }
                            // The record is added only after all its children are read. If a
                            // conversion throws partway through, this record is not added, while
                            // earlier records stay in the collection.
                            this.Add(receivedPaymentsList);
                        }
                        else { return null; }
                    }
                    // Removes all nodes from the parsed document once every record has been read.
                    // The cancellation return skips this step.
                    xmldoc.RemoveAll();
               
            }

            // Returns the collection itself, which also contains any records added by earlier
            // calls on the same instance.
            return this;
        }

        /// <summary>
        /// Same parsing as the filtered date overload, but only the file name and the two dates are
        /// forwarded to GetListFromQuickBook. Returns this with the records appended, this
        /// unchanged on an empty response, or null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string ResponseXMLStr = string.Empty;

            // The request type string is the enum member name of ReceivePaymentQueryRq. Whatever
            // the helper returns is treated as the complete XML response.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate);
            ReceivedPaymentsList receivedPaymentsList;
            // Requires the TransactionImporter form to be open under that exact name. The worker
            // is only read here, to poll CancellationPending, and is never started or stopped.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // The region name is captured once for the whole call, so every TxnDate in this
            // response uses the same day or month order.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // The string is compared with string.Empty, so only a zero-length response skips
            // parsing. Text containing only whitespace reaches LoadXml and fails there.
            if (ResponseXMLStr != string.Empty)
            {


                // Parses the whole response into memory at once. A parse error throws from here
                // before XmlFileData is updated.
                xmldoc.LoadXml(ResponseXMLStr);

                // XmlFileData is overwritten with each non-empty response, so it always reflects
                // the latest query that returned data.
                XmlFileData = ResponseXMLStr;
                // Collects every ReceivePaymentRet element wherever it sits in the response tree.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Polled before each record. Once cancellation is pending, the loop ends with
                    // a null return, and the records added so far remain in this collection.
                    if (!bgw.CancellationPending)
                    {
                        // Reset per payment, so applied-to slots always start at index 0 for a new
                        // record.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Five applied-to arrays are created, each with one entry per child of the
                        // payment element, which is enough for every AppliedToTxnRet child it
                        // could contain. Unused entries stay null, and the decimal arrays use
                        // nullable decimals for that reason.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Walks the direct children of one payment element only. Deeper elements
                        // are reached by the nested loops inside each reference case.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // Top-level transaction ID, copied unchanged.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // The customer's full name is taken from the FullName
                                        // child of CustomerRef. If several FullName children
                                        // appear, the last one wins.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date handling: the text is parsed with the current culture and
                            // rewritten in month-first or day-first order, with the raw text kept
                            // when parsing fails.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // The result depends on the current culture. A day-first
                                    // culture and a month-first culture can read the same
                                    // ambiguous text differently, and the value is reformatted
                                    // only after parsing.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // The only exact match is the text United States. Every other
                                    // region display name produces day-first output.
                                    if (Country == "United States")
                                    {
                                        // Month-first output, with the date separator taken from
                                        // the current culture.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output, with the date separator taken from the
                                        // current culture.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Broad catch: any failure keeps the response text as sent, so
                                    // a bad date never stops the import.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number as raw text.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // A value the invariant culture cannot parse throws FormatException,
                                // uncaught, ending the call with earlier records kept.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Only the currency's FullName is stored, and any other
                                        // identifier under CurrencyRef is ignored.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            // Exchange rate from the response. It uses the same invariant-culture
                            // parse as the totals, so a period is the decimal point.
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency total, parsed with the invariant culture. Bad text
                            // throws FormatException, which ends the call without adding this
                            // record.
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method name from the FullName child of
                                        // PaymentMethodRef.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo stored verbatim.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Name of the deposit-to account, taken from the FullName
                                        // child.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits stay as strings. Converting them to numbers is
                                // left to whoever reads the record.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // One slot per applied-to block. The block's children are matched
                            // against the applied-to field names, and counter selects the slot.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // Only values longer than 36 characters are shortened.
                                        // Shorter or equal values pass through as they are.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // Remove(36, length - 36) drops everything from index
                                            // 36 on, keeping the first 36 characters, and Trim
                                            // then strips leading and trailing whitespace from
                                            // what remains.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Values of 36 characters or fewer are stored without
                                            // trimming.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number for the current slot.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // The applied-to amount is parsed with the invariant
                                        // culture. Text it cannot parse throws, and this payment
                                        // is not added.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Full name of the discount account, placed at the
                                                // current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Moves to the next slot only after the whole applied-to block has
                                // been read.
                                counter++;
                            }
                        }
                        // Added to this collection only when every child has been processed
                        // without an exception.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Empties the XmlDocument after a complete pass; the cancellation return skips
                // this.
                xmldoc.RemoveAll();

            }
            // Returns this collection, with records from any earlier calls still included.
            return this;
        }
        /// <summary>
        /// Sends the file name, FromDate, the string ToDate and the entity filter to
        /// QBCommonUtilities.ModifiedGetListFromQuickBook. ToDate is passed through as a string
        /// without being checked here. Parsing and return values are the same as in the other
        /// overloads: this with the records appended, this unchanged on an empty response, or null
        /// on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;

            // The request name is the same ReceivePaymentQueryRq member name, but it goes through
            // ModifiedGetListFromQuickBook rather than GetListFromQuickBook.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Cast to the TransactionImporter form type. If a differently typed form is open under
            // that name, the cast throws InvalidCastException.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // The country name read here controls the date order of every record in this call.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // A zero-length response leaves both the collection and XmlFileData untouched.
            if (ResponseXMLStr != string.Empty)
            {


                // LoadXml needs well-formed XML, and any failure propagates uncaught from here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Stored for GetXmlFileData before the records are walked.
                XmlFileData = ResponseXMLStr;
                // Each matching element becomes exactly one ReceivedPaymentsList, unless
                // cancellation or an exception stops the loop first.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Checked before every record rather than inside the child loop, so a payment
                    // whose parsing has started is always finished before cancellation takes
                    // effect.
                    if (!bgw.CancellationPending)
                    {
                        // counter indexes the ATR arrays for this payment only.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Sizing by ChildNodes.Count guarantees room for every applied-to block,
                        // because each block is itself one child of the payment element.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Independent if tests mean a child that matches none of the names is
                        // simply skipped.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // Transaction ID copied as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name from CustomerRef.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // TxnDate is reformatted for display, and the raw text is the
                            // fallback.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Culture-dependent parse. Text this parse cannot read goes to
                                    // the catch.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Region display name compared exactly; anything else means
                                    // day-first.
                                    if (Country == "United States")
                                    {
                                        // Month-first, with the culture's date separator.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first, with the culture's date separator.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Keeps the original text whenever parsing or formatting
                                    // throws.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number kept as text.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Invariant-culture number parse. Bad text throws and ends the call.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name only.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate parsed with the invariant culture. A comma is
                                // treated as a group separator, not a decimal point.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant-culture parse. Unparsable text
                                // throws and ends the call.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo text as sent.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Kept as text, so unlike the amounts it cannot fail to parse.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block: its fields go into slot counter of each ATR array.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // Longer than 36 characters means the value is shortened
                                        // and trimmed; otherwise it is kept whole.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // Keeps the first 36 characters and strips surrounding
                                            // whitespace from them.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number at the current slot.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount; an unparsable value throws and this
                                        // payment is lost from the result.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name, aligned by index with
                                                // ATRDiscountAmount.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // One increment per applied-to block, so the number of filled
                                // slots equals the number of blocks.
                                counter++;
                            }
                        }
                        // Appended only after the record is fully parsed.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Clears the document after the loop completes normally.
                xmldoc.RemoveAll();

            }

            // Returns this, which may also hold records from earlier calls.
            return this;
        }

        /// <summary>
        /// Modified-date variant with DateTime bounds and an entity filter. Its applied-to loop
        /// reads only TxnID, RefNumber, Amount, DiscountAmount and DiscountAccountRef. Returns
        /// null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;
            // Calls ModifiedGetListFromQuickBook with both DateTime bounds and the entity filter.
            // Initializing the variable to empty first has no effect, because this call assigns
            // it.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Needs the TransactionImporter form open; without it the member access throws before
            // parsing.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region display name captured once and used for every record's TxnDate.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Zero-length response: nothing is parsed and this is returned unchanged.
            if (ResponseXMLStr != string.Empty)
            {

                // Malformed XML throws here without being caught.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response kept for GetXmlFileData, even if parsing later stops.
                XmlFileData = ResponseXMLStr;
                // Finds ReceivePaymentRet elements at any depth, in document order.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // On pending cancellation, returns null right away; already added records stay
                    // in this collection.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter for the applied-to arrays, reset per record.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized to the child count of the payment element, which bounds the
                        // number of applied-to blocks.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Each child is compared with every field name, and repeats overwrite
                        // earlier values.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // Top-level TxnID, untrimmed and uncut.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date is parsed and rewritten by region, falling back to the raw
                            // text.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parsed with the current culture.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Only the exact text United States selects month-first.
                                    if (Country == "United States")
                                    {
                                        // Month-first; the slash becomes the culture's date
                                        // separator.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first; the slash becomes the culture's date
                                        // separator.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Falls back to the raw text on any exception.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number as text.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant-culture parse. Bad text throws
                                // FormatException, ends the call, and this record is not added.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant-culture parse, which throws on bad
                                // text.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant-culture parse.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo as sent.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // UnusedCredits kept as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // UnusedPayment kept as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block: TxnID, RefNumber, Amount, DiscountAmount and
                            // DiscountAccountRef fill the current slot.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // Values longer than 36 characters are shortened.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed. Example: a
                                            // 45-character value drops characters 36 to 44.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Values of 36 characters or fewer are stored
                                            // untouched.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number at the current slot.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Invariant-culture parse. A bad amount throws and ends the
                                        // call.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the same index as its
                                                // amount.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Next slot for the next applied-to block.
                                counter++;
                            }
                        }
                        // Added only after a complete, exception-free pass over the children.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Clears the document after a full pass.
                xmldoc.RemoveAll();

            }


            // Returns this with its accumulated records.
            return this;
        }

        /// <summary>
        /// ModifiedGetListFromQuickBook with FromDate and a string ToDate, without an entity
        /// filter. Returns this with the records appended, this unchanged on an empty response, or
        /// null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string ResponseXMLStr = string.Empty;

            // ToDate goes to the helper as given. No format check happens in this method.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate);
            ReceivedPaymentsList receivedPaymentsList;
            // Worker taken from the open TransactionImporter form and used only to poll for
            // cancellation.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // One region lookup per call.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Only a zero-length string skips parsing.
            if (ResponseXMLStr != string.Empty)
            {
                
               
                    // An XmlException here propagates to the caller.
                    xmldoc.LoadXml(ResponseXMLStr);

                    // Latest non-empty response, returned later by GetXmlFileData.
                    XmlFileData = ResponseXMLStr;
                    // Every ReceivePaymentRet element becomes one record.
                    XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                    foreach (XmlNode node in itemNodeList)
                    {
                        // Cancellation is checked between records; returns null when it is set.
                        if (!bgw.CancellationPending)
                        {
                            // Slot index for the applied-to arrays of this payment.
                            int counter = 0;
                            receivedPaymentsList = new ReceivedPaymentsList();
                            // One array entry per child of the payment element; unused entries
                            // stay null.
                            receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                            // Flat scan of the payment's direct children.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                {
                                    // Transaction ID as sent.
                                    receivedPaymentsList.TxnID = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Customer full name from its reference.
                                            receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }

                                // Date reformat by region, with the raw text as fallback.
                                if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                                {
                                    try
                                    {
                                        // Current-culture parse; failures are caught below.
                                        DateTime date = Convert.ToDateTime(childNode.InnerText);
                                        // Exact comparison; every other region display name goes
                                        // day-first.
                                        if (Country == "United States")
                                        {
                                            // Month-first output.
                                            receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                        }
                                        else
                                        {
                                            // Day-first output.
                                            receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                        }
                                    }
                                    catch
                                    {
                                        // Raw date text kept when conversion fails.
                                        receivedPaymentsList.TxnDate = childNode.InnerText;
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                {
                                    // Reference number as text.
                                    receivedPaymentsList.RefNumber = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                                {
                                    // Total amount, invariant culture; unparsable text throws and
                                    // this payment is not added.
                                    receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Currency full name.
                                            receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                                {
                                    // Exchange rate, invariant culture.
                                    receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                                {
                                    // Home-currency total, invariant culture.
                                    receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Payment method full name.
                                            receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                                {
                                    // Memo as sent.
                                    receivedPaymentsList.Memo = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Deposit account full name.
                                            receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                                {
                                    // Unused credits kept as a string.
                                    receivedPaymentsList.UnusedCredits = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                                {
                                    // Unused payment kept as a string.
                                    receivedPaymentsList.UnusedPayment = childNode.InnerText;
                                }

                                // Applied-to data goes into index counter of each ATR array.
                                if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                        {
                                            // The 36-character limit applies only to applied-to
                                            // TxnIDs.
                                            if (grandChildNode.InnerText.Length > 36)
                                            {
                                                // Keeps characters 0 to 35, then trims them.
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                            }
                                            else
                                            {
                                                // Short values are kept as they are.
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                            }
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                        {
                                            receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                        {
                                            // Applied-to reference number.
                                            receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                        {
                                            // Applied-to amount, invariant culture; throws on bad
                                            // text.
                                            receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                        {
                                            foreach (XmlNode create in grandChildNode.ChildNodes)
                                            {
                                                receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                            }
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                        {
                                            foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                            {
                                                if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                                {
                                                    // Discount account name, aligned by index with the
                                                    // discount amount.
                                                    receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    // One slot consumed per applied-to block.
                                    counter++;
                                }
                            }
                            // Appended after the whole record has been read.
                            this.Add(receivedPaymentsList);
                        }
                        else { return null; }
                    }
                    // Document cleared after a normal finish.
                    xmldoc.RemoveAll();
                
            }

            // Returns this, including any earlier results.
            return this;
        }

        /// <summary>
        /// ModifiedGetListFromQuickBook with both DateTime bounds and no entity filter. Like the
        /// filtered DateTime variant above it, its applied-to loop reads only TxnID, RefNumber,
        /// Amount, DiscountAmount and DiscountAccountRef. Returns null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string ResponseXMLStr = string.Empty;

            // The query is sent before the form lookup below, so a missing form fails only after
            // the request has completed.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate);
            ReceivedPaymentsList receivedPaymentsList;
            // Requires the TransactionImporter form to be open.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region name read once per call.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response returns this unchanged.
            if (ResponseXMLStr != string.Empty)
            {


                // Malformed XML throws uncaught.
                xmldoc.LoadXml(ResponseXMLStr);

                // Response saved before any record is parsed.
                XmlFileData = ResponseXMLStr;
                // Records are found at any depth, in document order.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Returns null once cancellation is pending; records added earlier are kept.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter starts at zero for each payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Applied-to arrays sized by the child count, which bounds how many blocks
                        // the payment can hold.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Each direct child is matched by name, and repeated tags overwrite
                        // earlier values.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // Top-level TxnID, copied unchanged.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact United States match gives month-first; anything else
                                    // gives day-first.
                                    if (Country == "United States")
                                    {
                                        // Month-first with the culture's separator.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first with the culture's separator.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept when parsing fails.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant-culture parse. Failure throws and the
                                // record is not added.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant-culture parse.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant-culture parse.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block mapped into slot counter of each ATR array.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // Cut only when the value is longer than 36 characters.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values stored as they are.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Invariant-culture parse that throws on bad text.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name, same index as its amount.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Next applied-to block goes into the next slot.
                                counter++;
                            }
                        }
                        // Record added after a full pass over its children.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document nodes removed after the loop finishes.
                xmldoc.RemoveAll();

            }

            // Returns this with its accumulated records.
            return this;
        }

        /// <summary>
        /// Uses GetListFromQuickBookEntityFilter, passing only the file name and the entity filter,
        /// with no date or reference-number bounds. Parsing is the same as in the other overloads,
        /// and the method returns null if cancelled.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;

            // The only filter forwarded is entityFilter; how an empty or null list is handled is
            // decided inside the helper.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBookEntityFilter(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Cancellation source for the record loop; the TransactionImporter form must be open.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // The region decides the TxnDate order for the whole call.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // A zero-length response returns this unchanged.
            if (ResponseXMLStr != string.Empty)
            {


                // Malformed XML throws from here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response kept for GetXmlFileData.
                XmlFileData = ResponseXMLStr;
                // One record per ReceivePaymentRet element.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Cancellation checked per record; returns null when set.
                    if (!bgw.CancellationPending)
                    {
                        // Applied-to slot index, reset per payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the payment's child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Independent name tests over the direct children.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // TxnDate is parsed and rewritten by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse; failures fall to the catch.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Only the exact text United States gives month-first.
                                    if (Country == "United States")
                                    {
                                        // Month-first with the culture's separator.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first with the culture's separator.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture; throws on bad text, and this
                                // record is not added.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Each applied-to block fills slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character cut applies to applied-to TxnIDs.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // Keeps the first 36 characters and trims them.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Values of 36 characters or fewer are kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances once per applied-to block.
                                counter++;
                            }
                        }
                        // Added only after the full record has been read.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Clears the document after the loop.
                xmldoc.RemoveAll();

            }

            // Returns this collection.
            return this;

        }

        /// <summary>
        /// Passes a FromRefnum to ToRefnum reference-number range and the entity filter to
        /// GetListFromQuickBook. Both bounds are strings and are forwarded unchecked. Returns this
        /// with the records appended, or null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;

            // This overload of the helper takes two strings where other overloads take dates, so
            // the argument types choose which helper overload runs.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromRefnum, ToRefnum, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Worker from the TransactionImporter form, polled between records.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region display name read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // An empty response leaves everything unchanged.
            if (ResponseXMLStr != string.Empty)
            {
                
               
                    // Malformed XML throws here.
                    xmldoc.LoadXml(ResponseXMLStr);

                    // Response saved before parsing.
                    XmlFileData = ResponseXMLStr;
                    // Records in document order.
                    XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                    foreach (XmlNode node in itemNodeList)
                    {
                        // Returns null on pending cancellation; earlier records are kept.
                        if (!bgw.CancellationPending)
                        {
                            // Applied-to slot index for this payment.
                            int counter = 0;
                            receivedPaymentsList = new ReceivedPaymentsList();
                            // Arrays sized by the child count.
                            receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                            receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                            receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                            // Matching by name over the direct children.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                {
                                    // TxnID as sent.
                                    receivedPaymentsList.TxnID = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Customer full name.
                                            receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }

                                // Date reformat with a raw-text fallback.
                                if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                                {
                                    try
                                    {
                                        // Current-culture parse.
                                        DateTime date = Convert.ToDateTime(childNode.InnerText);
                                        // Exact comparison with the region display name.
                                        if (Country == "United States")
                                        {
                                            // Month-first.
                                            receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                        }
                                        else
                                        {
                                            // Day-first.
                                            receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                        }
                                    }
                                    catch
                                    {
                                        // Raw text kept on failure.
                                        receivedPaymentsList.TxnDate = childNode.InnerText;
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                {
                                    // The payment's own reference number, not range-checked
                                    // against FromRefnum or ToRefnum here.
                                    receivedPaymentsList.RefNumber = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                                {
                                    // Total amount, invariant culture.
                                    receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Currency full name.
                                            receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                                {
                                    // Exchange rate, invariant culture.
                                    receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                                {
                                    // Home-currency total, invariant culture.
                                    receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                                }
                                if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Payment method full name.
                                            receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                                {
                                    // Memo.
                                    receivedPaymentsList.Memo = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                        {
                                            // Deposit account full name.
                                            receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                        }
                                    }
                                }
                                if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                                {
                                    // Unused credits as text.
                                    receivedPaymentsList.UnusedCredits = childNode.InnerText;
                                }
                                if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                                {
                                    // Unused payment as text.
                                    receivedPaymentsList.UnusedPayment = childNode.InnerText;
                                }

                                // Applied-to block goes into slot counter.
                                if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                                {
                                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                    {
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                        {
                                            // Cut only above 36 characters.
                                            if (grandChildNode.InnerText.Length > 36)
                                            {
                                                // First 36 characters, trimmed.
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                            }
                                            else
                                            {
                                                // Short values kept whole.
                                                receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                            }
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                        {
                                            receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                        {
                                            // Applied-to reference number.
                                            receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                        {
                                            // Applied-to amount, invariant culture.
                                            receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                        {
                                            foreach (XmlNode create in grandChildNode.ChildNodes)
                                            {
                                                receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                            }
                                        }
                                        if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                        {
                                            foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                            {
                                                if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                                {
                                                    // Discount account name at the current slot.
                                                    receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    // Next slot for the next block.
                                    counter++;
                                }
                            }
                            // Record appended after a full pass.
                            this.Add(receivedPaymentsList);
                        }
                        else { return null; }
                    }
                    // Clears the document after a complete pass.
                    xmldoc.RemoveAll();
                
            }

            // Returns this collection.
            return this;
        }


        /// <summary>
        /// Reference-number range without an entity filter, forwarded to GetListFromQuickBook.
        /// Returns this with the records appended, or null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string ResponseXMLStr = string.Empty;

            // Both range bounds are passed through as strings.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromRefnum, ToRefnum);
            ReceivedPaymentsList receivedPaymentsList;
            // The TransactionImporter form must be open.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once per call.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response returns this unchanged.
            if (ResponseXMLStr != string.Empty)
            {


                // Malformed XML throws from here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response stored for GetXmlFileData.
                XmlFileData = ResponseXMLStr;
                // One record per ReceivePaymentRet element.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Cancellation checked per record; returns null when set.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter reset for each payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the payment's child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // United States selects month-first; anything else selects
                                    // day-first.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character limit check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // Keeps the first 36 characters and trims them.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances after each block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared after the loop.
                xmldoc.RemoveAll();

            }

            // Returns this collection.
            return this;
        }


        /// <summary>
        /// Forwards both dates, both reference-number bounds and the entity filter to
        /// GetListFromQuickBook in a single request. Returns this with the records appended, or
        /// null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;

            // All five bounds go to one helper call; how they combine is decided by the helper.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // Worker from the TransactionImporter form.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response: nothing is parsed.
            if (ResponseXMLStr != string.Empty)
            {


                // Malformed XML throws here, before XmlFileData is updated on the next line.
                xmldoc.LoadXml(ResponseXMLStr);
                XmlFileData = ResponseXMLStr;
                // Records found at any depth.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Returns null on pending cancellation.
                    if (!bgw.CancellationPending)
                    {
                        // Applied-to slot index.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact region comparison.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances per block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared.
                xmldoc.RemoveAll();

            }

            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Unfiltered query: only the file name goes to GetListFromQuickBook. Parsing is the same
        /// as in the other overloads, and the method returns null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName)
        {
            string ResponseXMLStr = string.Empty;

            // No date, reference-number or entity bounds are passed, so the size of the response
            // is whatever the helper returns for an unbounded request.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName);
            ReceivedPaymentsList receivedPaymentsList;
            // The TransactionImporter form must be open.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response returns this unchanged.
            if (ResponseXMLStr != string.Empty)
            {
                // Malformed XML throws here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response saved.
                XmlFileData = ResponseXMLStr;
                // One record per ReceivePaymentRet element.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Cancellation is checked per record. With an unbounded request this check is
                    // the only way to stop partway.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter per payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact region comparison.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances per block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared.
                xmldoc.RemoveAll();
            }

            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Both dates and both reference-number bounds, without an entity filter, forwarded to
        /// GetListFromQuickBook. Returns this with the records appended, or null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> PopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string ResponseXMLStr = string.Empty;

            // One helper call carries all four bounds.
            ResponseXMLStr = QBCommonUtilities.GetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            ReceivedPaymentsList receivedPaymentsList;
            // Worker from the TransactionImporter form.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response: nothing is parsed.
            if (ResponseXMLStr != string.Empty)
            {
                // Malformed XML throws here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response saved.
                XmlFileData = ResponseXMLStr;
                // Records in document order.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Returns null on pending cancellation.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter per payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact region comparison.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances per block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared.
                xmldoc.RemoveAll();
            }

            // Returns this collection.
            return this;
        }


        /// <summary>
        /// Both dates, both reference-number bounds and the entity filter, sent through
        /// ModifiedGetListFromQuickBook. Unlike the two DateTime-only Modified variants, this one
        /// reads TxnType in the applied-to loop. Returns null on cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string ResponseXMLStr = string.Empty;
            // All bounds are forwarded to the helper in one call.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            ReceivedPaymentsList receivedPaymentsList;
            // The TransactionImporter form must be open.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response returns this unchanged.
            if (ResponseXMLStr != string.Empty)
            {

                // Malformed XML throws here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response saved.
                XmlFileData = ResponseXMLStr;
                // One record per ReceivePaymentRet element.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Returns null on pending cancellation.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter per payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact region comparison.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances per block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared.
                xmldoc.RemoveAll();
            }

            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Both dates and both reference-number bounds through ModifiedGetListFromQuickBook,
        /// without an entity filter. Returns this with the records appended, or null on
        /// cancellation.
        /// </summary>
        public Collection<ReceivedPaymentsList> ModifiedPopulateReceivedPaymentsList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string ResponseXMLStr = string.Empty;
            // Four bounds forwarded in one call.
            ResponseXMLStr = QBCommonUtilities.ModifiedGetListFromQuickBook(QBListTypes.ReceivePaymentQueryRq.ToString(), QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            ReceivedPaymentsList receivedPaymentsList;
            // Worker from the TransactionImporter form.
            BackgroundWorker bgw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string Country = string.Empty;
            // Region read once.
            Country = RegionInfo.CurrentRegion.DisplayName;
            // Empty response: nothing is parsed.
            if (ResponseXMLStr != string.Empty)
            {


                // Malformed XML throws here.
                xmldoc.LoadXml(ResponseXMLStr);

                // Raw response saved.
                XmlFileData = ResponseXMLStr;
                // Records in document order.
                XmlNodeList itemNodeList = xmldoc.GetElementsByTagName(QBReceivePayments.ReceivePaymentRet.ToString());
                foreach (XmlNode node in itemNodeList)
                {
                    // Returns null on pending cancellation.
                    if (!bgw.CancellationPending)
                    {
                        // Slot counter per payment.
                        int counter = 0;
                        receivedPaymentsList = new ReceivedPaymentsList();
                        // Arrays sized by the child count.
                        receivedPaymentsList.ATRAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmount = new Nullable<decimal>[node.ChildNodes.Count];
                        receivedPaymentsList.ATRDiscountAmountName = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRRefNumber = new string[node.ChildNodes.Count];
                        receivedPaymentsList.ATRTxnID = new string[node.ChildNodes.Count];
                        // Direct children matched by name.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            if (childNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                            {
                                // TxnID as sent.
                                receivedPaymentsList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Customer full name.
                                        receivedPaymentsList.CustomerRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        receivedPaymentsList.ARAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }

                            // Date reformat by region.
                            if (childNode.Name.Equals(QBReceivePayments.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    // Exact region comparison.
                                    if (Country == "United States")
                                    {
                                        // Month-first.
                                        receivedPaymentsList.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        receivedPaymentsList.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text fallback.
                                    receivedPaymentsList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                            {
                                // Reference number.
                                receivedPaymentsList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmount.ToString()))
                            {
                                // Total amount, invariant culture.
                                receivedPaymentsList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Currency full name.
                                        receivedPaymentsList.CurrencyRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.ExchangeRate.ToString()))
                            {
                                // Exchange rate, invariant culture.
                                receivedPaymentsList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.TotalAmountInHomeCurrency.ToString()))
                            {
                                // Home-currency total, invariant culture.
                                receivedPaymentsList.TotalAmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(QBReceivePayments.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Payment method full name.
                                        receivedPaymentsList.PaymentMethodRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.Memo.ToString()))
                            {
                                // Memo.
                                receivedPaymentsList.Memo = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.FullName.ToString()))
                                    {
                                        // Deposit account full name.
                                        receivedPaymentsList.DepositToAccountRefFullName = grandChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedCredits.ToString()))
                            {
                                // Unused credits as text.
                                receivedPaymentsList.UnusedCredits = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(QBReceivePayments.UnusedPayment.ToString()))
                            {
                                // Unused payment as text.
                                receivedPaymentsList.UnusedPayment = childNode.InnerText;
                            }

                            // Applied-to block goes into slot counter.
                            if (childNode.Name.Equals(QBReceivePayments.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode grandChildNode in childNode.ChildNodes)
                                {
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnID.ToString()))
                                    {
                                        // The 36-character check.
                                        if (grandChildNode.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText.Remove(36, grandChildNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Short values kept whole.
                                            receivedPaymentsList.ATRTxnID[counter] = grandChildNode.InnerText;
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.TxnType.ToString()))
                                    {
                                        receivedPaymentsList.ATRTxnType[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.RefNumber.ToString()))
                                    {
                                        // Applied-to reference number.
                                        receivedPaymentsList.ATRRefNumber[counter] = grandChildNode.InnerText;
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.Amount.ToString()))
                                    {
                                        // Applied-to amount, invariant culture.
                                        receivedPaymentsList.ATRAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAmount.ToString()))
                                    {
                                        foreach (XmlNode create in grandChildNode.ChildNodes)
                                        {
                                            receivedPaymentsList.ATRDiscountAmount[counter] = Convert.ToDecimal(grandChildNode.InnerText, CultureInfo.InvariantCulture);
                                        }
                                    }
                                    if (grandChildNode.Name.Equals(QBReceivePayments.DiscountAccountRef.ToString()))
                                    {
                                        foreach (XmlNode childNodeNew in grandChildNode.ChildNodes)
                                        {
                                            if (childNodeNew.Name.Equals(QBReceivePayments.FullName.ToString()))
                                            {
                                                // Discount account name at the current slot.
                                                receivedPaymentsList.ATRDiscountAmountName[counter] = childNodeNew.InnerText;
                                            }
                                        }
                                    }
                                }
                                // Slot advances per block.
                                counter++;
                            }
                        }
                        // Record appended after parsing.
                        this.Add(receivedPaymentsList);
                    }
                    else { return null; }
                }
                // Document cleared.
                xmldoc.RemoveAll();

            }

            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Returns the raw text of the latest non-empty response parsed by any fetching method on
        /// this instance. It is empty until one has run. A later call with an empty response does
        /// not clear it.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }

        /// <summary>
        /// Set by every fetching method just after LoadXml succeeds. It is shared by all overloads,
        /// so the last one to receive data decides its contents.
        /// </summary>
        private string XmlFileData = string.Empty;

    }
}
