/*
 * Fetches credit-card bill payment records as an XML reply string from QBCommonUtilities and turns
 * each BillPaymentCreditCardRet element into a BillPaymentCreditCardList added to this collection.
 * The populate overloads differ only in which QBCommonUtilities query they call and which filters
 * they pass through: entity list, date range, reference-number range or a mix. After that they run
 * the same parse. Before each record, that parse polls the TransactionImporter form's background
 * worker and returns null once cancellation is pending. The raw reply is kept in XmlFileData for
 * GetXmlFileData. Records build up across calls, because nothing here clears the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// A Collection of BillPaymentCreditCardList that fills itself. Each populate method appends to
    /// this same instance and returns it unless cancelled, so a caller holding an earlier result
    /// also sees records added by later calls.
    /// </summary>
    public class QBBillPaymentCreditCardCollection : Collection<BillPaymentCreditCardList>
    {
        /// <summary>
        /// Holds the text of the last non-empty reply that any populate method loaded. It starts
        /// empty. It is set before parsing, so it keeps that text even when parsing later throws or
        /// is cancelled. An empty reply leaves the previous value in place.
        /// </summary>
        string XmlFileData = String.Empty;

        #region QBBillPayCC Entity filter


        /// <summary>
        /// Queries with an entity filter only, passing the request name, QBFileName and
        /// entityFilter to GetListFromQuickBookEntityFilter, then parses every payment in the
        /// reply. Returns this collection with the new records appended, or null if the loader
        /// worker signals cancellation partway through.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCardEntityFilter(string QBFileName, List<string> entityFilter)
        {
            // Starts empty so that, when the helper hands back an empty string, the parse block
            // below is skipped and the method returns this collection unchanged.
            string resBillPayCC = string.Empty;

            // The reply is the raw XML text of the query response. How entityFilter shapes the
            // request is decided inside QBCommonUtilities, not here.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBookEntityFilter("BillPaymentCreditCardQueryRq", QBFileName, entityFilter);
            // Declared once but assigned a fresh object for each payment element, so no field
            // value carries over from one payment to the next.
            BillPaymentCreditCardList objBillPayCC;
            // Requires a form registered as TransactionImporter to be open in
            // Application.OpenForms. Its backgroundWorkerQBItemLoader is the only source of the
            // cancellation flag this parse checks.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // A document local to this call. The reply is parsed into it, and its content is
            // removed at the end of a pass that was not cancelled.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // The region display name is read once per call and sets the date layout for every
            // payment. Only an exact match with the text United States selects month-first output.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // An empty reply means nothing to parse: XmlFileData keeps its previous value and no
            // records are added.
            if (resBillPayCC != string.Empty)
            {

                // LoadXml throws on malformed text. The exception leaves the method before
                // XmlFileData is updated and before any record is added.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Stored before the loop, so GetXmlFileData returns this reply even if a later
                // step throws or the loop is cancelled.
                this.XmlFileData = resBillPayCC;

                // GetElementsByTagName matches BillPaymentCreditCardRet elements at any depth, in
                // document order, so records are appended in the same order they appear in the
                // reply.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation is polled once per payment, before that payment is built. A
                    // payment already being parsed is finished and added before the next poll.
                    if (!worker.CancellationPending)
                    {
                        // i counts the AppliedToTxnRet elements of the current payment and is the
                        // shared slot index into the three ATR arrays. It restarts at zero for
                        // each payment.
                        int i = 0;
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Each ATR array gets one slot per direct child of the payment element,
                        // and every AppliedToTxnRet is one of those children, so i stays inside
                        // the arrays. A payment with 12 children, 3 of them applied transactions,
                        // gets arrays of length 12 with slots 0 to 2 filled and 9 left null.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Walks only the direct children of the payment. Each test below is a
                        // separate if and the names differ, so each child is handled by at most
                        // one branch. A repeated element overwrites the value set by its earlier
                        // twin.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // string.Equals compares ordinally and with case, so element names
                            // must match the enum member text exactly. A child whose name matches
                            // none of the branches is skipped.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // The transaction number is copied as text, with no numeric check.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // From the payee reference only the FullName child is read. Any other
                            // child is ignored, and if several FullName children appear, the last
                            // one wins.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    // The name to match comes from
                                    // DataProcessingBlocks.BillPayCheck.FullName, the member used
                                    // for every reference element in this parse.
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // The account reference is read like the payee: only its FullName text
                            // is kept, in AccountRefFullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // TxnDate is the one top-level field whose failure is contained. A
                            // value that does not convert is stored as raw text instead of ending
                            // the method.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture, so the
                                    // same text can be read differently on machines with different
                                    // regional settings.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Chooses the output layout from the region name read above.
                                    // The comparison is exact, so every other display name falls
                                    // to the day-first branch.
                                    if (countryName == "United States")
                                    {
                                        // Month, day, then four-digit year, with month and day
                                        // padded to two digits.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day, month, then four-digit year. This is the layout for
                                        // any region name other than United States.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Keeps the unconverted text, so a date that could not be read
                                    // still reaches the record unchanged.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // The credit card account reference gives
                            // CreditCardAccountRefFullName, again from its FullName child only.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount is kept as the element's text with no numeric conversion,
                            // unlike ExchangeRate and AmountInHomeCurrency, so an unusual value
                            // cannot throw here.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency reference name, from its FullName child. A payment without
                            // CurrencyRef leaves CurrencyRefFullName unassigned by this method.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                // ExchangeRate and AmountInHomeCurrency are parsed as decimals
                                // with the invariant culture, and unlike TxnDate they have no catch.
                                // A value that does not parse throws out of the whole method.
                                // Payments added before that point stay in the collection, and the
                                // document is not cleared.
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Under the invariant culture a period is the decimal mark and a comma
                            // is taken as a group separator, so 1.25 gives 1.25 and 1,250.5 gives
                            // 1250.5.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Only the payment-level RefNumber lands here, because this loop sees
                            // direct children. The RefNumber inside each AppliedToTxnRet is read
                            // separately into ATRRefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text is copied as is; a missing Memo element leaves the field
                            // unassigned by this method.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Each AppliedToTxnRet fills slot i in ATRTxnID, ATRRefNumber and
                            // ATRAmount. This keeps the three arrays aligned, so index 1 of each
                            // describes the same applied transaction.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Inside an applied transaction, only TxnID, RefNumber and
                                    // Amount are matched, using the BillPayCreditCardList names.
                                    // Other children are skipped.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // A TxnID longer than 36 characters is cut down to its
                                        // first 36. Values of 36 characters or fewer are kept
                                        // whole.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // Remove(36, Length - 36) drops everything from index
                                            // 36 on; for a 40-character value it removes 4
                                            // characters. Trim then strips whitespace at either
                                            // end of the 36 that remain.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Text of 36 characters or fewer goes in untrimmed, so
                                            // surrounding whitespace survives on this path only.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // The applied reference number goes into the same slot i as
                                    // this applied transaction's TxnID.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Any exception from this assignment is swallowed and the
                                        // slot stays null. Parsing continues with the next child.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // The applied amount is stored as text in slot i, with no
                                    // numeric parse.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // As with the reference number, a failure here is
                                        // swallowed and leaves slot i unset.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // i advances once per AppliedToTxnRet, even when that element had
                                // no TxnID, RefNumber or Amount. Its slot then stays null in all
                                // three arrays, and later applied transactions keep their own
                                // index.
                                i++;
                            }
                        }
                        // Added only after all children are read, so a payment whose decimal parse
                        // throws never reaches the collection.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Returning null discards nothing already added. Records appended before
                        // cancellation stay in this collection, but this call hands back no
                        // reference to it.
                        return null;
                    }
                }

                // Reached only when every payment was processed without cancellation. It empties
                // the local document; the collection and XmlFileData are untouched.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns the same instance, including records from any earlier populate call on it.
            return this;
        }

        #endregion

        #region QBBillPayCC Date filter

        /// <summary>
        /// Date-range query narrowed by entityFilter. FromDate, ToDate and entityFilter are passed
        /// to GetListFromQuickBook with the request name, and the reply is parsed the same way as
        /// in the other overloads. Returns this collection, or null on cancellation.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            // Empty until the helper replies. An empty reply skips parsing entirely and returns
            // this collection as it was.
            string resBillPayCC = string.Empty;

            // How the date range and entity list are turned into a request is left to
            // GetListFromQuickBook; this method only consumes the resulting XML text.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            // Reassigned per payment element, so each record starts from a new
            // BillPaymentCreditCardList.
            BillPaymentCreditCardList objBillPayCC;
            // The cast needs the TransactionImporter form to be open; the loop reads
            // CancellationPending from its loader worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Holds the parsed reply for this call only. No other method reads it.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            // countryName is replaced on the next line before any use; only the region display
            // name matters.
            string countryName = string.Empty;
            // Read once, so a region change while the loop runs does not change the layout midway.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Skips loading, storing and parsing when the reply is empty. Records from earlier
            // calls remain.
            if (resBillPayCC != string.Empty)
            {

                // Malformed XML throws here, before XmlFileData changes and before any record is
                // added.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Keeping the raw reply before the loop lets GetXmlFileData expose exactly what
                // was parsed, even for a pass that ends early.
                this.XmlFileData = resBillPayCC;

                // Every BillPaymentCreditCardRet in the reply is visited in document order,
                // including ones nested below other elements.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Checked once per payment. When the worker asks to stop, the current loop
                    // step returns null instead of building the record.
                    if (!worker.CancellationPending)
                    {
                        // Slot counter for applied transactions, reset so each payment's ATR
                        // arrays start filling at index 0.
                        int i = 0;
                        // A fresh record per payment element. It is added to the collection only
                        // after all its children have been read.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Array length equals the payment's direct child count, which is at least
                        // the number of AppliedToTxnRet children. A payment with one applied
                        // transaction among 10 children gets length-10 arrays with only index 0
                        // used.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Each direct child is tested against every field name in turn. Later
                        // duplicates of the same element replace earlier values.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // TxnID text is copied as is. There is no length limit here, unlike
                            // the applied-transaction TxnID below.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber is kept as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee reference: only the text of a child named FullName is kept,
                            // and the last such child wins.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                // Loops over the reference element's children; a child with
                                // another name leaves PayEntRefFullName untouched.
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // APAccountRef is read like the payee reference and fills
                            // AccountRefFullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // TxnDate conversion is wrapped in try, so a bad date never aborts the
                            // payment.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parsing: a text with ambiguous day and month
                                    // order is read by the machine's settings, not by the region
                                    // name used below.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Exact, case-sensitive comparison against the region display
                                    // name chosen at the start of the call.
                                    if (countryName == "United States")
                                    {
                                        // Month-first output with a four-digit year.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output with a four-digit year, for every other
                                        // region name.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // On a conversion failure the original element text is stored,
                                    // so TxnDate may hold text in any layout.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account reference, reduced to its FullName text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // The payment amount stays a string; no culture or format is applied
                            // to it.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency reference, reduced to its FullName text in
                            // CurrencyRefFullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                // No catch around the decimal parse. A value that fails under the
                                // invariant culture ends the method with an exception, and entries
                                // already added remain.
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Same invariant-culture parse as ExchangeRate; a payment lacking this
                            // element leaves AmountHomeCurrency unassigned by this method.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level reference number. Nested RefNumber elements under
                            // AppliedToTxnRet are not seen by this test.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo copied unchanged.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Each applied transaction owns slot i in the three parallel ATR
                            // arrays.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                // Only the applied transaction's direct children are examined.
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID: longer values are shortened to 36 characters
                                    // before storing.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // The 36-character limit applies here only; the payment's
                                        // own TxnId above is stored at full length.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // Keeps characters 0 to 35 and trims them. For
                                            // example, a 38-character value loses its last 2
                                            // characters.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Values up to 36 characters are stored exactly,
                                            // without trimming.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Reference number of the applied transaction, stored at the
                                    // same index as its TxnID.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // A failure during the store is caught and ignored,
                                        // leaving the slot null.
                                        try
                                        {
                                            // Index i is within bounds because the arrays were
                                            // sized to the payment's child count.
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount, kept as text at index i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Exceptions here are swallowed in the same way, and the
                                        // next child is still read.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Moves to the next slot after each AppliedToTxnRet, whether or
                                // not any of its fields matched.
                                i++;
                            }
                        }
                        // The completed record joins the collection in reply order.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Cancellation ends the method with null. The local document is not
                        // cleared, and records added so far stay in this collection.
                        return null;
                    }
                }

                // Clears the local document after a full pass; cancelled passes return before
                // reaching this line.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Hands back this same collection, which may also hold records from earlier calls.
            return this;
        }

        /// <summary>
        /// Date-range query with no entity filter. FromDate and ToDate go to GetListFromQuickBook
        /// with the request name, and each payment in the reply is parsed into a new record.
        /// Returns this collection, or null if cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Initial empty value; the helper's reply replaces it on the next line.
            string resBillPayCC = string.Empty;

            // This overload passes no entity list, so any narrowing beyond the dates is up to
            // GetListFromQuickBook.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentCreditCardList objBillPayCC;
            // The TransactionImporter form must be open; its loader worker supplies the
            // cancellation flag polled below.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local document for this call's reply only.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // The display name of the current region selects month-first or day-first dates for
            // the whole call.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // With an empty reply, nothing is loaded or stored, and the method returns this
            // collection unchanged.
            if (resBillPayCC != string.Empty)
            {

                // Parsing the whole reply at once; invalid XML throws and nothing is added.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Saved for GetXmlFileData before any record is built.
                this.XmlFileData = resBillPayCC;

                // Visits every BillPaymentCreditCardRet element in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Polled before each payment; a pending cancellation stops the loop at a
                    // payment boundary.
                    if (!worker.CancellationPending)
                    {
                        // Starts the applied-transaction slot index at 0 for this payment.
                        int i = 0;
                        // New record per payment, so fields missing from this payment are not
                        // inherited from the previous one.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // One slot per direct child keeps every possible AppliedToTxnRet index in
                        // range; unused slots remain null.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Only direct children are matched here; nested reference and
                        // applied-transaction content is read in the inner loops.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnID copied without truncation.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // Transaction number kept as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee: FullName child text only, last one wins.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account reference: FullName child text only, into
                            // AccountRefFullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date handling: convert, reformat by region, or fall back to the raw
                            // text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Text that the current culture cannot read as a date throws
                                    // here and is caught below.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Region name decides the layout; only United States gives
                                    // month-first.
                                    if (countryName == "United States")
                                    {
                                        // Two-digit month, two-digit day, four-digit year.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Two-digit day, two-digit month, four-digit year.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Fallback keeps the element text unchanged.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account name from the FullName child.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text stored unparsed.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency name from the FullName child.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Converted as a decimal under the invariant culture, with no try;
                            // text that fails to convert throws out of the method, and records
                            // already added stay.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Same conversion for the home-currency amount; 12.5 converts to 12.5
                            // on any machine because the invariant culture fixes the period as
                            // decimal mark.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level RefNumber only; applied reference numbers go to
                            // ATRRefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo kept as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Fills slot i in each ATR array from one applied transaction.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, limited to 36 characters.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Strictly longer than 36 triggers the cut; exactly 36 is
                                        // kept as is.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36 characters, then trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Short enough to keep whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber at slot i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored; the slot stays null.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount as text at slot i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored in the same way.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next applied transaction gets the next slot.
                                i++;
                            }
                        }
                        // Record added once all of its children are processed.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Returns null on cancellation and skips the document cleanup below.
                        return null;
                    }
                }

                // Frees the document content after a complete pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Same instance returned, with new records after any earlier ones.
            return this;
        }

        #endregion

        #region QBBillPayCC Date filter Modified

        /// <summary>
        /// Calls ModifiedGetListFromQuickBook with the request name, QBFileName, a DateTime start,
        /// a string end and entityFilter, then parses the reply like the other overloads. Returns
        /// this collection or, on cancellation, null.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            // Stays empty if the helper returns an empty string, which skips parsing.
            string resBillPayCC = string.Empty;

            // ToDate is passed through as the string received; this method does not parse or check
            // it.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            // Assigned a new instance per payment inside the loop.
            BillPaymentCreditCardList objBillPayCC;
            // The open TransactionImporter form's loader worker is read for cancellation.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // The reply is loaded into this local document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // One region lookup per call decides the date format for all payments.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // No work when the reply is empty; earlier contents of the collection remain.
            if (resBillPayCC != string.Empty)
            {

                // Throws on invalid XML before any state of this collection changes.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply saved for GetXmlFileData ahead of parsing.
                this.XmlFileData = resBillPayCC;

                // All payment elements are visited in document order, whatever their nesting
                // depth.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation is honoured between payments, not within one.
                    if (!worker.CancellationPending)
                    {
                        // Applied-transaction index, reset per payment.
                        int i = 0;
                        // Each payment is built in its own object.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Sizing by child count gives room for every applied transaction the
                        // payment can hold.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children only; each is tested against all field names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // TxnId at full length.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName; other reference children are ignored.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account reference FullName into AccountRefFullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date conversion guarded by try, with a raw-text fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Parses with the current culture.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first; every other name selects
                                    // day-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first layout.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first layout.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unconverted text stored as is.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text, not converted.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency reference FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                // Parsed with the invariant culture and not caught. Entries added
                                // before a failure stay in the collection.
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Invariant-culture decimal for the home-currency amount; a comma
                            // counts as a group separator, so 1,000 becomes 1000.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // One AppliedToTxnRet fills one slot across the three ATR arrays.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, capped at 36 characters.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only values longer than 36 are shortened.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // Keeps the first 36 characters, then trims both ends.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Stored untouched when 36 characters or shorter.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber at index i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Any exception is swallowed and the slot remains null.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount text at index i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Same swallow-and-continue handling.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Advances even if the applied transaction had none of the three
                                // fields.
                                i++;
                            }
                        }
                        // Appends the finished record.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation; records already appended stay and the document is
                        // not cleared.
                        return null;
                    }
                }

                // Clears the document only after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection with its accumulated records.
            return this;
        }

        /// <summary>
        /// Same as the previous overload but with a DateTime end: FromDate, ToDate and entityFilter
        /// go to ModifiedGetListFromQuickBook, and the reply is parsed into records appended here.
        /// Returns this collection, or null if cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            // An empty reply leaves this at its initial value and the parse is skipped.
            string resBillPayCC = string.Empty;

            // Both bounds are passed as DateTime values; their meaning is decided by
            // ModifiedGetListFromQuickBook.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            // Fresh instance per payment, assigned inside the loop.
            BillPaymentCreditCardList objBillPayCC;
            // The TransactionImporter form must be open for this lookup to reach its loader
            // worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Reply document local to this call.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Display name of the current region, read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Parsing only runs for a non-empty reply.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws here; nothing has been added yet.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Reply saved for GetXmlFileData before parsing starts.
                this.XmlFileData = resBillPayCC;

                // Payment elements are visited in reply order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Per-payment cancellation check.
                    if (!worker.CancellationPending)
                    {
                        // Slot counter for this payment's applied transactions.
                        int i = 0;
                        // New record per payment element.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Arrays sized to the payment's direct child count; slots with no applied
                        // transaction stay null.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Iterates direct children and matches each by exact name.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId, full text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee name taken from the FullName child.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account name taken from the FullName child.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // TxnDate: reformatted when it converts, raw text otherwise.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture conversion; failure goes to the catch.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Exact match on United States for month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month, day, four-digit year.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day, month, four-digit year.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept on failure.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account name from FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount kept as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency name from FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Invariant-culture decimal with no try; a value that fails to convert
                            // ends the method with an exception and leaves earlier records in
                            // place.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Invariant-culture decimal for the home-currency amount; 0.5 converts
                            // to 0.5 regardless of the machine's decimal mark.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level reference number.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo copied.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Reads one applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID with the 36-character cap.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // The cap applies only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36 characters kept and trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Shorter values kept exactly.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber at slot i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Failures ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount text at slot i.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Failures ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // One slot per applied transaction, matched or not.
                                i++;
                            }
                        }
                        // Record appended after its children are read.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Cancellation returns null, leaving already-added records in place.
                        return null;
                    }
                }

                // Document content removed after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this instance.
            return this;
        }

        /// <summary>
        /// Calls ModifiedGetListFromQuickBook with a DateTime start and string end but no entity
        /// list, then parses each payment in the reply into a new record. Returns this collection,
        /// or null when cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Remains empty when the helper returns nothing, and the method then returns this
            // collection unchanged.
            string resBillPayCC = string.Empty;

            // The string ToDate is forwarded unchanged; no entity filter is sent by this overload.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentCreditCardList objBillPayCC;
            // Loader worker of the open TransactionImporter form, used only for the cancellation
            // check.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name fixed for the duration of the call.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required before loading.
            if (resBillPayCC != string.Empty)
            {

                // Throws on malformed XML before anything is stored.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply recorded for GetXmlFileData.
                this.XmlFileData = resBillPayCC;

                // Visits each payment element in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Stops at a payment boundary when cancellation is pending.
                    if (!worker.CancellationPending)
                    {
                        // Resets the applied-transaction index.
                        int i = 0;
                        // Builds a new record for this payment.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // One slot per direct child keeps index i in range.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children only, matched by exact name.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // Transaction number text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date conversion with raw-text fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current culture governs how the text is read.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Month-first only for the United States display name.
                                    if (countryName == "United States")
                                    {
                                        // Month-first output.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first output.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Original text on failure.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount as text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Decimal under the invariant culture, unguarded; an unconvertible
                            // value throws out of the method and earlier records remain.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount converted the same way; 100 becomes 100 and
                            // 1.05 becomes 1.05.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i of the ATR arrays.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, capped at 36 characters.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Longer than 36 means truncation.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Stored exactly when short enough.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Exceptions ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount text.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Exceptions ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot for the next applied transaction.
                                i++;
                            }
                        }
                        // Appends the record.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Clears the document after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// DateTime range with no entity filter, sent through ModifiedGetListFromQuickBook; each
        /// payment in the reply becomes a record appended here. Returns this collection or, if
        /// cancelled, null.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Empty until the reply arrives; an empty reply skips everything below.
            string resBillPayCC = string.Empty;

            // Only the request name, QBFileName and the two DateTime bounds are sent.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate);
            BillPaymentCreditCardList objBillPayCC;
            // The open TransactionImporter form supplies the worker checked for cancellation.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Reply document for this call.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region display name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Skips parsing for an empty reply.
            if (resBillPayCC != string.Empty)
            {

                // Malformed XML throws here.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored before parsing.
                this.XmlFileData = resBillPayCC;

                // Payment elements visited in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation checked before each payment.
                    if (!worker.CancellationPending)
                    {
                        // Applied-transaction index reset.
                        int i = 0;
                        // New record per payment.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Arrays sized to the child count so every applied transaction fits.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact-name matching.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId at full length.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // Transaction number text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date conversion with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Reads the date with the current culture.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States display name selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Invariant-culture decimal without a try; an unconvertible value
                            // throws and the records already added stay.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount, invariant culture; 2,500.75 becomes 2500.75.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // One applied transaction per slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap of 36 characters.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Truncation only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36 characters, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept exactly otherwise.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Advance to the next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Returns null on cancellation.
                        return null;
                    }
                }

                // Clears the document after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        #endregion

        #region QBBillPayCC Refnum filter

        /// <summary>
        /// Reference-number range plus entity filter. FromRefnum, ToRefnum and entityFilter go to
        /// GetListFromQuickBook, and each payment in the reply is parsed into a record. Returns
        /// this collection, or null on cancellation.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // An empty reply keeps this empty and skips parsing.
            string resBillPayCC = string.Empty;

            // The reference bounds are passed as strings; this method does not compare or validate
            // them.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            // Assigned per payment inside the loop.
            BillPaymentCreditCardList objBillPayCC;
            // Requires the TransactionImporter form to be open, for its loader worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name for the date layout, read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Parsing only for a non-empty reply.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws before any record is added.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply saved for GetXmlFileData.
                this.XmlFileData = resBillPayCC;

                // Payments visited in reply order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Per-payment cancellation poll.
                    if (!worker.CancellationPending)
                    {
                        // Applied-transaction index for this payment.
                        int i = 0;
                        // New record per payment.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing keeps every applied-transaction index valid.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, matched by exact name.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId, untruncated.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName, last one wins.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date conversion guarded by try.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture read of the date text.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // Month-first only for United States.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text on failure.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Unguarded invariant-culture decimal; failure throws out with earlier
                            // records kept.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount converted the same way; 75 converts to 75.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The payment's own RefNumber; although the query filters by reference
                            // number, this value is simply copied.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, capped at 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Cut only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept as is.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Reference-number range with no entity filter, sent through GetListFromQuickBook; each
        /// payment in the reply becomes a record appended here. Returns this collection, or null
        /// when cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Empty reply means no parsing and an unchanged collection.
            string resBillPayCC = string.Empty;

            // Only the request name, QBFileName and the two reference bounds are sent.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromRefnum, ToRefnum);
            BillPaymentCreditCardList objBillPayCC;
            // Loader worker of the open TransactionImporter form.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws here.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation polled per payment.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Arrays sized so all applied transactions fit.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States gives month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Invariant-culture decimal, no try; a bad value throws out and leaves
                            // prior records.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount; 3.14 converts to 3.14.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment-level RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, 36-character cap.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Longer than 36 triggers the cut.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        #endregion

        #region QBBillPayCC Refnum filter with Date filter

        /// <summary>
        /// Combines a DateTime range, a reference-number range and entityFilter in one
        /// GetListFromQuickBook call, then parses the reply into records appended here. Returns
        /// this collection, or null if cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // Empty reply skips parsing.
            string resBillPayCC = string.Empty;

            // All five filter values are forwarded; how they combine is up to
            // GetListFromQuickBook.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            // Assigned per payment.
            BillPaymentCreditCardList objBillPayCC;
            // The open TransactionImporter form supplies the cancellation flag.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Parse only a non-empty reply.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply saved first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation check per payment.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Unguarded invariant-culture decimal.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount, invariant culture; 0.75 converts to 0.75.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Date range plus reference-number range, with no entity filter, through
        /// GetListFromQuickBook; the reply is parsed into records appended here. Returns this
        /// collection, or null on cancellation.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            // Empty reply skips parsing.
            string resBillPayCC = string.Empty;

            // Four filter values are forwarded without an entity list.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            // Assigned per payment.
            BillPaymentCreditCardList objBillPayCC;
            // TransactionImporter form's loader worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Per-payment cancellation check.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                // Parsed with the invariant culture and not caught.
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount under the invariant culture, also without a
                            // try; 9.99 converts to 9.99.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Date range, reference-number range and entityFilter sent through
        /// ModifiedGetListFromQuickBook; the reply is parsed into records appended here. Returns
        /// this collection, or null when cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // Empty reply skips parsing.
            string resBillPayCC = string.Empty;

            // All filters are forwarded; their handling belongs to ModifiedGetListFromQuickBook.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            // Assigned per payment.
            BillPaymentCreditCardList objBillPayCC;
            // Loader worker of the open TransactionImporter form.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation check per payment.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Invariant-culture decimal without a try; a failure throws out of the
                            // method and leaves earlier records.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount converted the same way; 42 converts to 42.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        /// <summary>
        /// Date range plus reference-number range, without an entity list, through
        /// ModifiedGetListFromQuickBook; each payment in the reply becomes a record appended here.
        /// Returns this collection, or null if cancelled.
        /// </summary>
        public Collection<BillPaymentCreditCardList> ModifiedPopulateBillPaymentCreditCard(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            // Empty reply skips parsing.
            string resBillPayCC = string.Empty;

            // Four filter values forwarded, no entity list.
            resBillPayCC = QBCommonUtilities.ModifiedGetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            // Assigned per payment.
            BillPaymentCreditCardList objBillPayCC;
            // TransactionImporter form's loader worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation check per payment.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            // Invariant-culture decimal, unguarded.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount, invariant culture; 1,000.25 converts to
                            // 1000.25.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim(); ;
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        #endregion

        #region QBBillPayCC without filter

        /// <summary>
        /// Unfiltered query: only the request name and QBFileName go to GetListFromQuickBook. Every
        /// payment in the reply is parsed into a record appended here. Returns this collection, or
        /// null on cancellation.
        /// </summary>
        public Collection<BillPaymentCreditCardList> PopulateBillPaymentCreditCard(string QBFileName)
        {
            // Empty reply skips parsing.
            string resBillPayCC = string.Empty;

            // No date, reference or entity filter is passed.
            resBillPayCC = QBCommonUtilities.GetListFromQuickBook("BillPaymentCreditCardQueryRq", QBFileName);
            // Assigned per payment.
            BillPaymentCreditCardList objBillPayCC;
            // TransactionImporter form's loader worker.
            BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // Local reply document.
            XmlDocument outputXMLDocBillPayCC = new XmlDocument();

            string countryName = string.Empty;
            // Region name read once.
            countryName = RegionInfo.CurrentRegion.DisplayName;

            // Non-empty reply required.
            if (resBillPayCC != string.Empty)
            {

                // Invalid XML throws.
                outputXMLDocBillPayCC.LoadXml(resBillPayCC);

                // Raw reply stored first.
                this.XmlFileData = resBillPayCC;

                // Payments in document order.
                foreach (XmlNode oNodeBillPayCCRet in outputXMLDocBillPayCC.GetElementsByTagName(DataProcessingBlocks.BillPayCreditCardList.BillPaymentCreditCardRet.ToString()))
                {
                    // Cancellation check per payment.
                    if (!worker.CancellationPending)
                    {
                        // Index reset.
                        int i = 0;
                        // New record.
                        objBillPayCC = new BillPaymentCreditCardList();
                        // Child-count sizing.
                        objBillPayCC.ATRRefNumber = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRTxnID = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        objBillPayCC.ATRAmount = new string[oNodeBillPayCCRet.ChildNodes.Count];
                        // Direct children, exact names.
                        foreach (XmlNode oNodeBillPayCC in oNodeBillPayCCRet.ChildNodes)
                        {
                            // Payment TxnId.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                            {
                                objBillPayCC.TxnId = oNodeBillPayCC.InnerText;
                            }
                            // TxnNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnNumber.ToString()))
                            {
                                objBillPayCC.TxnNumber = oNodeBillPayCC.InnerText;
                            }
                            // Payee FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.PayEntRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.AccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Date with fallback.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Current-culture parse.
                                    DateTime time = Convert.ToDateTime(oNodeBillPayCC.InnerText);
                                    // United States selects month-first.
                                    if (countryName == "United States")
                                    {
                                        // Month-first.
                                        objBillPayCC.TxnDate = time.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // Day-first.
                                        objBillPayCC.TxnDate = time.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Raw text kept.
                                    objBillPayCC.TxnDate = oNodeBillPayCC.InnerText;
                                }
                            }
                            // Credit card account FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CreditCardAccountRef.ToString()))
                            {
                                foreach (XmlNode oFullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (oFullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CreditCardAccountRefFullName = oFullName.InnerText;
                                    }
                                }
                            }
                            // Amount text.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                            {
                                objBillPayCC.Amount = oNodeBillPayCC.InnerText;
                            }
                            // Currency FullName.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode fullName in oNodeBillPayCC.ChildNodes)
                                {
                                    if (fullName.Name.Equals(DataProcessingBlocks.BillPayCheck.FullName.ToString()))
                                    {
                                        objBillPayCC.CurrencyRefFullName = fullName.InnerText;
                                    }
                                }
                            }
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.ExchangeRate.ToString()))
                            {
                                // Parsed with the invariant culture and not caught.
                                objBillPayCC.ExchangeRate = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Home-currency amount, invariant culture and also without a try; 5.5
                            // converts to 5.5.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AmountInHomeCurrency.ToString()))
                            {
                                objBillPayCC.AmountHomeCurrency = Convert.ToDecimal(oNodeBillPayCC.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Payment RefNumber.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                            {
                                objBillPayCC.RefNumber = oNodeBillPayCC.InnerText;
                            }
                            // Memo.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Memo.ToString()))
                            {
                                objBillPayCC.Memo = oNodeBillPayCC.InnerText;
                            }
                            // Applied transaction into slot i.
                            if (oNodeBillPayCC.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.AppliedToTxnRet.ToString()))
                            {
                                foreach (XmlNode oAppliedToTxnRet in oNodeBillPayCC.ChildNodes)
                                {
                                    // Applied TxnID, cap 36.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.TxnID.ToString()))
                                    {
                                        // Only above 36 characters.
                                        if (oAppliedToTxnRet.InnerText.Length > 36)
                                        {
                                            // First 36, trimmed.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText.Remove(36, oAppliedToTxnRet.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            // Kept whole.
                                            objBillPayCC.ATRTxnID[i] = oAppliedToTxnRet.InnerText;
                                        }
                                    }
                                    // Applied RefNumber.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.RefNumber.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRRefNumber[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Applied amount.
                                    if (oAppliedToTxnRet.Name.Equals(DataProcessingBlocks.BillPayCreditCardList.Amount.ToString()))
                                    {
                                        // Errors ignored.
                                        try
                                        {
                                            objBillPayCC.ATRAmount[i] = oAppliedToTxnRet.InnerText;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Next slot.
                                i++;
                            }
                        }
                        // Record appended.
                        Add(objBillPayCC);
                    }
                    else
                    {
                        // Null on cancellation.
                        return null;
                    }
                }

                // Document cleared after a full pass.
                outputXMLDocBillPayCC.RemoveAll();
            }
            // Returns this collection.
            return this;
        }

        #endregion

        /// <summary>
        /// Returns the raw reply text saved by the most recent populate call that got a non-empty
        /// reply. Before any such call it returns the empty string, and after a cancelled or failed
        /// parse it still returns the reply that was being parsed.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }
}
