/*
 * Reads deposit transactions from the XML that QBCommonUtilities returns for a "DepositQueryRq"
 * request. It turns them into QBDepositList objects held in this collection, or into plain lists
 * of transaction or line IDs. Every method fetches the XML string, loads it into an XmlDocument,
 * keeps the raw text in XmlFileData for GetXmlFileData, and walks the DepositRet elements while
 * polling the loader BackgroundWorker on the open TransactionImporter form. The
 * collection-returning methods append to this same instance and share one field mapping, which
 * keeps each deposit's per-line lists index-aligned with placeholders, so a mapping change must be
 * repeated in each.
 */
using DataProcessingBlocks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;
using System.Globalization;

namespace Streams
{
    /// <summary>
    /// Holds parsed deposits as a Collection&lt;QBDepositList&gt;. The collection-returning methods
    /// call Add on this instance and return it, so entries from an earlier call stay in place when
    /// another populate method is called on the same object. The list-returning methods build a new
    /// List&lt;string&gt; on every call and do not touch the collection. All methods write the
    /// shared XmlFileData field after a successful load.
    /// </summary>
    public class QBDepositListCollection : System.Collections.ObjectModel.Collection<QBDepositList>
    {
        /// <summary>
        /// Get all Deposit list only
        /// </summary>
        public List<string> GetAllDepositList(string QBFileName)
        {
            // Fetches the whole deposit query through the two-argument GetListFromQuickBook
            // helper, with no date bounds. It returns only the distinct TxnID values of the
            // deposits, in the order they first appear in the response.
            string requestXML = QBCommonUtilities.GetListFromQuickBook("DepositQueryRq", QBFileName);
            List<string> ExistingList = new List<string>();

            XmlDocument outputXMLDoc = new XmlDocument();
            // The empty check must come before LoadXml, because LoadXml throws an XmlException on
            // an empty string. In that case the caller gets an empty list, never null, and
            // XmlFileData keeps whatever an earlier call stored.
            if (requestXML == string.Empty || requestXML == null)
            {
                return ExistingList;
            }
            // A response that is not well-formed XML makes LoadXml throw an XmlException. That
            // exception is not caught here and reaches the caller before XmlFileData is updated.
            outputXMLDoc.LoadXml(requestXML);
            // The raw response replaces any text stored by an earlier call on this instance.
            // GetXmlFileData hands it back later, so the caller can inspect exactly what was
            // parsed.
            XmlFileData = requestXML;
            // Requires a form registered in Application.OpenForms under the name
            // "TransactionImporter" whose type is TransactionImporter.TransactionImporter. If no
            // such form is open, the lookup yields null and reading backgroundWorkerQBItemLoader
            // throws a NullReferenceException. The same lookup appears in every method of this
            // class.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            // GetElementsByTagName matches DepositRet elements at any depth of the response and
            // yields them in document order. The DepositRet name comes from the QBXmlDepositList
            // enum through ToString, as do all the other element names below.
            foreach (XmlNode depositNode in outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString()))
            {
                // Once cancellation is pending, the remaining DepositRet nodes are still
                // enumerated but nothing is read from them. The method then returns the IDs
                // gathered so far. The populate methods differ here: they return null on
                // cancellation.
                if (!(bkWorker.CancellationPending))
                {

                    QBDepositList qbdeposit = new QBDepositList();

                    // Only direct children of the DepositRet are compared, so a TxnID element
                    // nested inside a line element is not collected here.
                    foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                    {
                        //Query transaction ID
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnID.ToString()))
                        {
                            // List.Contains is a linear search, so a repeated ID is kept once. For
                            // example, two DepositRet elements that both carry TxnID "X" add a
                            // single "X", at the position where it first occurred.
                            if (!(ExistingList.Contains(depositNodeChild.InnerText)))
                            {
                                ExistingList.Add(depositNodeChild.InnerText);
                            }
                        }

                    }

                }
            }
            // Never null on this path: an empty list comes back when the response has no
            // DepositRet elements or when cancellation was pending before the first one.
            return ExistingList;
        }

        /// <summary>
        /// Populate Deposit  list details for the given date range
        /// </summary>
        public Collection<QBDepositList> PopulateDepositList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Builds one QBDepositList per DepositRet in the response for the given date range.
            // Header values such as TxnID and TxnDate are copied as raw strings. Cash-back and
            // deposit-line values go into per-deposit lists that are filled side by side, so index
            // k of each list describes the k-th block of that kind.
            string requestXML = string.Empty;

            // The two bounds are passed to GetListFromQuickBookByDate unchanged, FromDate as a
            // DateTime and ToDate as a string. Any formatting of them is left to that helper.
            requestXML = QBCommonUtilities.GetListFromQuickBookByDate("DepositQueryRq", QBFileName, FromDate, ToDate);
            XmlDocument outputXMLDoc = new XmlDocument();

            // Only the empty string skips parsing here, and the method then returns this
            // collection unchanged, including entries from earlier calls.
            if (requestXML != string.Empty)
            {
                outputXMLDoc.LoadXml(requestXML);
                XmlFileData = requestXML;
                // The worker is looked up only after a non-empty response is confirmed, so the
                // open-form requirement applies only when there is something to parse.
                BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

                // Each DepositRet processed here yields exactly one QBDepositList, added in
                // document order. A response with no DepositRet elements leaves the collection as
                // it was.
                foreach (XmlNode depositNode in outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString()))
                {
                    // Cancellation is checked once per deposit, not per child element, so a
                    // deposit whose parsing has started is always finished and added before the
                    // next check.
                    if (!(bkWorker.CancellationPending))
                    {
                        int i = 0;
                        int j = 0;
                        // A new object per deposit keeps the line lists of different deposits
                        // apart. Its list properties are appended to directly below, without being
                        // created here.
                        QBDepositList qbdeposit = new QBDepositList();

                        // The checks are independent ifs, not else-ifs, but a child element can
                        // match only one name. If the same header element appears twice, the later
                        // value overwrites the earlier one.
                        foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                        {
                            //Query transaction ID
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnID.ToString()))
                            {
                                qbdeposit.TxnID = depositNodeChild.InnerText;
                            }
                            // TimeCreated, TimeModified, EditSequence and TxnDate are stored as
                            // the element text with no parsing. Date or version formats are
                            // therefore passed on exactly as the response gives them.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeCreated.ToString()))
                            {
                                qbdeposit.TimeCreated = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeModified.ToString()))
                            {
                                qbdeposit.TimeModified = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.EditSequence.ToString()))
                            {
                                qbdeposit.EditSequence = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnDate.ToString()))
                            {
                                qbdeposit.TxnDate = depositNodeChild.InnerText;
                            }
                            // From the account reference only the FullName child is kept, and
                            // other children of the reference are ignored. Without a FullName
                            // child, DepositToAccountRefFullName keeps whatever value
                            // QBDepositList starts with.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        qbdeposit.DepositToAccountRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            // Only a Memo that is a direct child of DepositRet reaches this check,
                            // so a line-level memo never overwrites the header Memo. Line memos
                            // are collected separately into CashBackMemo or DepositLineMemo.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.Memo.ToString()))
                            {
                                qbdeposit.Memo = depositNodeChild.InnerText;
                            }
                            // DepositTotal stays a string, unlike the line amounts further down,
                            // which are converted to decimal.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotal.ToString()))
                            {
                                qbdeposit.DepositTotal = depositNodeChild.InnerText;
                            }
                            // Same FullName extraction as for the deposit account. The currency
                            // name lands in CurrencyRefFullName, and the header's ExchangeRate and
                            // DepositTotalInHomeCurrency are likewise kept as text.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        qbdeposit.CurrencyRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.ExchangeRate.ToString()))
                            {
                                qbdeposit.ExchangeRate = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotalInHomeCurrency.ToString()))
                            {
                                qbdeposit.DepositTotalInHomeCurrency = depositNodeChild.InnerText;
                            }
                            // For each CashBackInfoRet, ItemFullName, CashBackMemo and Amount each
                            // get one entry, either a real value or a placeholder, so the three
                            // lists stay aligned by index. Example: a block with Memo "fee" and
                            // Amount "5.00" but no AccountRef adds "" to ItemFullName, "fee" to
                            // CashBackMemo and 5.00 to Amount.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CashBackInfoRet.ToString()))
                            {
                                // The "./" prefix makes SelectSingleNode look at direct children
                                // only. A placeholder is therefore added exactly when the block
                                // has no such child of its own, and the loop below adds nothing
                                // for that field.
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    qbdeposit.ItemFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    qbdeposit.CashBackMemo.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    // A missing amount is recorded as null rather than zero, so a
                                    // consumer can tell an absent amount from a real 0.00.
                                    qbdeposit.Amount.Add(null);
                                }

                                // The placeholders are added before this loop, so for a given
                                // block a placeholder and a real value for the same field never
                                // both appear.
                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        // IDs longer than 36 characters are cut to their first 36
                                        // and then trimmed. For a 40-character value, Remove(36,
                                        // 4) drops the last 4 characters. Values of 36 characters
                                        // or fewer are kept untouched, with no Trim. TxnLineID
                                        // gets no placeholder, so it can have fewer entries than
                                        // the other cash-back lists.
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                // Names longer than 159 characters are cut to 159
                                                // and then trimmed. For a 170-character name,
                                                // Remove(159, 11) leaves 159 characters, fewer if
                                                // that prefix ends in spaces. An AccountRef without
                                                // a FullName child adds nothing to ItemFullName,
                                                // because its placeholder was skipped when the
                                                // AccountRef was found.
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }


                                    // Cash-back memos get the same 159-character cut as names,
                                    // while deposit-line memos further down are stored at full
                                    // length.
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        if (depositLineRetNodeList.InnerText.Length > 159)
                                            qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText.Remove(159, (depositLineRetNodeList.InnerText.Length - 159)).Trim());
                                        else
                                            qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText);
                                    }

                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // InvariantCulture fixes '.' as the decimal separator,
                                            // so "25.75" becomes 25.75 even where the machine's
                                            // culture writes decimals with a comma. Text that
                                            // cannot be converted, including an empty element,
                                            // throws, and the catch below adds null instead. That
                                            // keeps Amount aligned with the other lists.
                                            qbdeposit.Amount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.Amount.Add(null);
                                        }
                                    }
                                }
                                j++;
                            }

                            // Each DepositLineRet adds one entry, a value or a placeholder, to
                            // seven lists: EntityRefFullName, AccountRefFullName, DepositLineMemo,
                            // CheckNumber, PaymentMethodRefFullName, ClassRefFullName and
                            // DepositAmount. Index k across these seven describes the k-th deposit
                            // line. A line that has only AccountRef and Amount gets "" or null for
                            // the other five.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositLineRet.ToString()))
                            {
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.EntityRef.ToString()) == null)
                                {
                                    qbdeposit.EntityRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    qbdeposit.AccountRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    qbdeposit.DepositLineMemo.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.CheckNumber.ToString()) == null)
                                {
                                    // CheckNumber holds nullable decimals, so a missing check
                                    // number is null here, and names and memos use "" instead.
                                    qbdeposit.CheckNumber.Add(null);
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.PaymentMethodRef.ToString()) == null)
                                {
                                    qbdeposit.PaymentMethodRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.ClassRef.ToString()) == null)
                                {
                                    qbdeposit.ClassRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    qbdeposit.DepositAmount.Add(null);
                                }

                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    // Line IDs follow the same 36-character cut as cash-back IDs
                                    // but go into DepositeTxnLineID, which has no placeholder and
                                    // can therefore be shorter than the seven aligned lists.
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.EntityRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                // The same 159-character cut and trim applies to
                                                // entity, account, payment method and class names on
                                                // deposit lines.
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    // Deposit-line memos are stored at full length, with no cut or
                                    // trim.
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        qbdeposit.DepositLineMemo.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.CheckNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Check numbers are converted to decimal, so "1024"
                                            // becomes 1024 and leading zeros disappear: "0098"
                                            // becomes 98. A value with letters such as "1024A"
                                            // throws, and the catch stores null.
                                            qbdeposit.CheckNumber.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.CheckNumber.Add(null);
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.PaymentMethodRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Same invariant-culture conversion as the cash-back
                                            // Amount. On failure null is added, so DepositAmount
                                            // keeps one entry per deposit line.
                                            qbdeposit.DepositAmount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.DepositAmount.Add(null);
                                        }
                                    }
                                }
                                i++;
                            }
                        }
                        // The finished deposit is appended to this collection. The caller sees
                        // deposits in the order their DepositRet elements appear.
                        Add(qbdeposit);
                    }
                    else
                    {
                        // Returning null tells the caller that the load was cancelled. Deposits
                        // added before the check stay in this collection, so the instance can be
                        // left partly filled.
                        return null;
                    }
                }

            }
            // The same instance is returned, so the caller's reference and this object are one
            // collection.
            return this;
        }

        /// <summary>
        /// Holds the raw text of the last response that was loaded successfully. It starts as the
        /// empty string, and none of these methods resets it when a response is empty.
        /// </summary>
        string XmlFileData = string.Empty;

        /// <summary>
        /// Collects the TxnLineID of every deposit line in the response that
        /// GetAllListFromQuickBook returns for the given TxnId. It returns an empty list for an
        /// empty response and null when cancellation is seen.
        /// </summary>
        public List<string> PopulateDepositList(string QBFileName, string TxnId)
        {
            List<string> ExistingList = new List<string>();
            string requestXML = QBCommonUtilities.GetAllListFromQuickBook("DepositQueryRq", QBFileName, TxnId);
            XmlDocument outputXMLDoc = new XmlDocument();
            // Both null and empty responses return an empty list before LoadXml is reached.
            if (requestXML == string.Empty || requestXML == null)
            {
                return ExistingList;
            }
            outputXMLDoc.LoadXml(requestXML);
            XmlFileData = requestXML;
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlNodeList depositList = outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString());
            QBDepositList qbdeposit = new QBDepositList();
            foreach (XmlNode depositNode in depositList)
            {
                // On cancellation the IDs gathered so far are discarded and null is returned, so
                // the caller must tell null apart from an empty list.
                if (!(bkWorker.CancellationPending))
                {

                    foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                    {

                        // Only DepositLineRet blocks are searched. Line IDs inside CashBackInfoRet
                        // are not included in the result.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositLineRet.ToString()))
                        {

                            foreach (XmlNode depositLineRetNode in depositNodeChild.ChildNodes)
                            {

                                if (depositLineRetNode.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                {
                                    // IDs are added as they are found, with no duplicate check and
                                    // no 36-character cut. Two lines with IDs "A" and "B" give
                                    // ["A", "B"], and a repeated ID appears twice.
                                    ExistingList.Add(depositLineRetNode.InnerText);
                                }

                            }
                        }

                    }
                }
                else
                {
                    return null;
                }
            }
            // The order of the result follows the document: deposits in order, and lines within
            // each deposit in order.
            return ExistingList;
        }

        /// <summary>
        /// PopulateDepositListForSye
        /// </summary>
        public Collection<QBDepositList> PopulateDepositList(string QBFileName)
        {
            // Loads every deposit returned by the two-argument GetListFromQuickBook helper, with
            // no date range, into this collection, using the same field mapping as the date-range
            // overloads.
            string requestXML = QBCommonUtilities.GetListFromQuickBook("DepositQueryRq", QBFileName);
            XmlDocument outputXMLDoc = new XmlDocument();
            // Null or empty responses return this collection unchanged, with any earlier entries,
            // so this overload never hands an empty string to LoadXml.
            if (requestXML == string.Empty || requestXML == null)
            {
                return this;
            }
            outputXMLDoc.LoadXml(requestXML);
            XmlFileData = requestXML;
            // As elsewhere, the TransactionImporter form must be open, or this lookup throws.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            foreach (XmlNode depositNode in outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString()))
            {
                // Checked before each deposit. Once it is set, the method returns null at the next
                // DepositRet.
                if (!(bkWorker.CancellationPending))
                {
                    int i = 0;
                    int j = 0;
                    // Created per deposit, so each deposit's lists describe only its own lines.
                    QBDepositList qbdeposit = new QBDepositList();

                    foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                    {
                        //Query transaction ID
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnID.ToString()))
                        {
                            // TxnID is copied as it appears. Unlike the line IDs, it is not cut to
                            // 36 characters.
                            qbdeposit.TxnID = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeCreated.ToString()))
                        {
                            qbdeposit.TimeCreated = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeModified.ToString()))
                        {
                            qbdeposit.TimeModified = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.EditSequence.ToString()))
                        {
                            qbdeposit.EditSequence = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnDate.ToString()))
                        {
                            qbdeposit.TxnDate = depositNodeChild.InnerText;
                        }
                        // Only the FullName of the account reference is used. If several FullName
                        // children occurred, the last one would win.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositToAccountRef.ToString()))
                        {
                            foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                            {
                                if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                {
                                    qbdeposit.DepositToAccountRefFullName = depositNodeRef.InnerText;
                                }
                            }
                        }
                        // Header memo only. Memo elements inside line blocks never reach this
                        // check because only direct children of DepositRet are examined.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.Memo.ToString()))
                        {
                            qbdeposit.Memo = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotal.ToString()))
                        {
                            qbdeposit.DepositTotal = depositNodeChild.InnerText;
                        }
                        // The currency name is taken from the FullName child of CurrencyRef, as
                        // raw text.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                            {
                                if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                {
                                    qbdeposit.CurrencyRefFullName = depositNodeRef.InnerText;
                                }
                            }
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.ExchangeRate.ToString()))
                        {
                            qbdeposit.ExchangeRate = depositNodeChild.InnerText;
                        }
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotalInHomeCurrency.ToString()))
                        {
                            qbdeposit.DepositTotalInHomeCurrency = depositNodeChild.InnerText;
                        }
                        // This block keeps ItemFullName, CashBackMemo and Amount one entry per
                        // CashBackInfoRet by adding "" or null for a missing child element.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.CashBackInfoRet.ToString()))
                        {
                            // SelectSingleNode with "./" tests direct children only, matching what
                            // the loop below reads.
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                            {
                                qbdeposit.ItemFullName.Add("");
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                            {
                                qbdeposit.CashBackMemo.Add("");
                            }
                            // null rather than zero marks an absent cash-back amount.
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                            {
                                qbdeposit.Amount.Add(null);
                            }

                            foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                            {
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                {
                                    // Cut to 36 characters, then trimmed. Shorter IDs are kept as
                                    // they are.
                                    if (depositLineRetNodeList.InnerText.Length > 36)
                                        qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                    else
                                        qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText);
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                {
                                    foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                    {
                                        if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                        {
                                            // Account names over 159 characters are reduced to 159
                                            // and trimmed. For example, 160 characters lose the
                                            // last one.
                                            if (depositLineRetNodeRef.InnerText.Length > 159)
                                                qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                            else
                                                qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText);
                                        }
                                    }
                                }


                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                {
                                    // Cash-back memos over 159 characters are reduced to their
                                    // first 159, then trimmed.
                                    if (depositLineRetNodeList.InnerText.Length > 159)
                                        qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText.Remove(159, (depositLineRetNodeList.InnerText.Length - 159)).Trim());
                                    else
                                        qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText);
                                }

                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                {
                                    try
                                    {
                                        // Invariant culture keeps '.' as the decimal separator. A
                                        // failed conversion stores null, so the entry count stays
                                        // aligned.
                                        qbdeposit.Amount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    catch
                                    {
                                        qbdeposit.Amount.Add(null);
                                    }
                                }
                            }
                            i++;
                        }

                        // One entry per deposit line goes into each of the seven aligned lists.
                        // For example, a line with EntityRef, Memo and Amount only adds "" to
                        // AccountRefFullName, PaymentMethodRefFullName and ClassRefFullName, and
                        // null to CheckNumber.
                        if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositLineRet.ToString()))
                        {
                            // Placeholders are decided by direct-child lookups before the values
                            // are read, so for each field either the placeholder or the real value
                            // is added, never both.
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.EntityRef.ToString()) == null)
                            {
                                qbdeposit.EntityRefFullName.Add("");
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                            {
                                qbdeposit.AccountRefFullName.Add("");
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                            {
                                qbdeposit.DepositLineMemo.Add("");
                            }
                            // CheckNumber uses null as its placeholder because it stores nullable
                            // decimals.
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.CheckNumber.ToString()) == null)
                            {
                                qbdeposit.CheckNumber.Add(null);
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.PaymentMethodRef.ToString()) == null)
                            {
                                qbdeposit.PaymentMethodRefFullName.Add("");
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.ClassRef.ToString()) == null)
                            {
                                qbdeposit.ClassRefFullName.Add("");
                            }
                            if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                            {
                                qbdeposit.DepositAmount.Add(null);
                            }

                            foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                            {
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                {
                                    // Deposit-line IDs get the same 36-character cut as cash-back
                                    // line IDs but no placeholder.
                                    if (depositLineRetNodeList.InnerText.Length > 36)
                                        qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                    else
                                        qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText);
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.EntityRef.ToString()))
                                {
                                    foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                    {
                                        if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                        {
                                            // Entity names over 159 characters are reduced to 159,
                                            // then trimmed.
                                            if (depositLineRetNodeRef.InnerText.Length > 159)
                                                qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                            else
                                                qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText);
                                        }
                                    }
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                {
                                    foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                    {
                                        if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                        {
                                            if (depositLineRetNodeRef.InnerText.Length > 159)
                                                qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                            else
                                                qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText);
                                        }
                                    }
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                {
                                    // Stored at full length, unlike cash-back memos.
                                    qbdeposit.DepositLineMemo.Add(depositLineRetNodeList.InnerText);
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.CheckNumber.ToString()))
                                {
                                    try
                                    {
                                        // "0042" becomes 42. Any text that cannot be converted
                                        // becomes null through the catch.
                                        qbdeposit.CheckNumber.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    catch
                                    {
                                        qbdeposit.CheckNumber.Add(null);
                                    }
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.PaymentMethodRef.ToString()))
                                {
                                    foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                    {
                                        if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                        {
                                            if (depositLineRetNodeRef.InnerText.Length > 159)
                                                qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                            else
                                                qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText);
                                        }
                                    }
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.ClassRef.ToString()))
                                {
                                    foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                    {
                                        if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                        {
                                            if (depositLineRetNodeRef.InnerText.Length > 159)
                                                qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                            else
                                                qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText);
                                        }
                                    }
                                }
                                if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                {
                                    try
                                    {
                                        // Invariant-culture conversion. A failure adds null so
                                        // that DepositAmount matches the other line lists entry
                                        // for entry.
                                        qbdeposit.DepositAmount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    catch
                                    {
                                        qbdeposit.DepositAmount.Add(null);
                                    }
                                }
                            }
                            j++;
                        }
                    }
                    // Appended to this collection in document order.
                    Add(qbdeposit);
                }
                else
                {
                    // null signals cancellation. Deposits added before it stay in this collection.
                    return null;
                }
            }
            // Returns this instance, which also holds any deposits from earlier calls.
            return this;
        }

        /// <summary>
        /// Date-range query with DateTime bounds. A null or empty response skips parsing.
        /// </summary>
        public Collection<QBDepositList> PopulateDepositList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Both bounds are DateTime values here and go to the four-argument
            // GetListFromQuickBook overload unchanged.
            string requestXML = string.Empty;
            requestXML = QBCommonUtilities.GetListFromQuickBook("DepositQueryRq", QBFileName, FromDate, ToDate);
            // The worker is looked up before the response is checked, so the TransactionImporter
            // form must be open even when the response is empty.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDoc = new XmlDocument();
            // IsNullOrEmpty covers both null and "", so neither reaches LoadXml. The method then
            // returns this collection as it was.
            if (!string.IsNullOrEmpty(requestXML))
            {
                outputXMLDoc.LoadXml(requestXML);
                // Replaces the stored response text only after LoadXml has succeeded.
                XmlFileData = requestXML;
                foreach (XmlNode depositNode in outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString()))
                {
                    // A deposit already being parsed is finished before cancellation is noticed at
                    // the next DepositRet.
                    if (!(bkWorker.CancellationPending))
                    {
                        int i = 0;
                        int j = 0;
                        // One object per DepositRet. Its header fields and line lists are filled
                        // below.
                        QBDepositList qbdeposit = new QBDepositList();

                        foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                        {
                            //Query transaction ID
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnID.ToString()))
                            {
                                qbdeposit.TxnID = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeCreated.ToString()))
                            {
                                qbdeposit.TimeCreated = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeModified.ToString()))
                            {
                                qbdeposit.TimeModified = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.EditSequence.ToString()))
                            {
                                qbdeposit.EditSequence = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnDate.ToString()))
                            {
                                qbdeposit.TxnDate = depositNodeChild.InnerText;
                            }
                            // Only the FullName child of the deposit account reference is read.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        qbdeposit.DepositToAccountRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.Memo.ToString()))
                            {
                                qbdeposit.Memo = depositNodeChild.InnerText;
                            }
                            // Kept as text, while line amounts are converted to decimal.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotal.ToString()))
                            {
                                qbdeposit.DepositTotal = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        qbdeposit.CurrencyRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.ExchangeRate.ToString()))
                            {
                                qbdeposit.ExchangeRate = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotalInHomeCurrency.ToString()))
                            {
                                qbdeposit.DepositTotalInHomeCurrency = depositNodeChild.InnerText;
                            }
                            // One entry per cash-back block goes into ItemFullName, CashBackMemo
                            // and Amount: either a value or a placeholder for a missing element.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CashBackInfoRet.ToString()))
                            {
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    qbdeposit.ItemFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    qbdeposit.CashBackMemo.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    qbdeposit.Amount.Add(null);
                                }
                                // The placeholders have already been added, so this loop only
                                // appends the values that are present.
                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        // A 50-character ID gives Remove(36, 14): the first 36
                                        // characters are kept, then trimmed.
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            qbdeposit.TxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                // Names over 159 characters are cut and trimmed.
                                                // Shorter names are kept untouched.
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.ItemFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }


                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        if (depositLineRetNodeList.InnerText.Length > 159)
                                            qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText.Remove(159, (depositLineRetNodeList.InnerText.Length - 159)).Trim());
                                        else
                                            qbdeposit.CashBackMemo.Add(depositLineRetNodeList.InnerText);
                                    }

                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // A failure such as empty text is caught and stored as
                                            // null.
                                            qbdeposit.Amount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.Amount.Add(null);
                                        }
                                    }
                                }
                                i++;
                            }

                            // Seven aligned lists gain one entry per deposit line, with "" or null
                            // standing in for a missing element.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositLineRet.ToString()))
                            {
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.EntityRef.ToString()) == null)
                                {
                                    qbdeposit.EntityRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    qbdeposit.AccountRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    qbdeposit.DepositLineMemo.Add("");
                                }
                                // Checked as a direct child, matching the loop that later reads
                                // CheckNumber.
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.CheckNumber.ToString()) == null)
                                {
                                    qbdeposit.CheckNumber.Add(null);
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.PaymentMethodRef.ToString()) == null)
                                {
                                    qbdeposit.PaymentMethodRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.ClassRef.ToString()) == null)
                                {
                                    qbdeposit.ClassRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    qbdeposit.DepositAmount.Add(null);
                                }
                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        // Deposit-line IDs go into DepositeTxnLineID with the
                                        // 36-character cut. A line without an ID adds nothing
                                        // here.
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            qbdeposit.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.EntityRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.EntityRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.AccountRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        // The memo is stored as given, even if longer than 159
                                        // characters.
                                        qbdeposit.DepositLineMemo.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.CheckNumber.ToString()))
                                    {
                                        try
                                        {
                                            // Check numbers become decimals. Text that cannot be
                                            // converted is caught and becomes null.
                                            qbdeposit.CheckNumber.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.CheckNumber.Add(null);
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.PaymentMethodRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    qbdeposit.ClassRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // A line amount such as "100.00" becomes 100.00 under
                                            // the invariant culture. A failure adds null.
                                            qbdeposit.DepositAmount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            qbdeposit.DepositAmount.Add(null);
                                        }
                                    }
                                }
                                j++;
                            }
                        }
                        // The completed deposit joins this collection.
                        Add(qbdeposit);
                    }
                    else
                    {
                        // Returning here skips the RemoveAll below. Deposits added so far stay in
                        // this collection.
                        return null;
                    }
                }
                // Clears the loaded document's nodes once every deposit is parsed. XmlFileData
                // still holds the response text, so GetXmlFileData is unaffected.
                outputXMLDoc.RemoveAll();
            }
            // Returned both after parsing and when the response was null or empty.
            return this;
        }
        /// <summary>
        /// ModifiedPopulateDepositList
        /// </summary>
        public Collection<QBDepositList> ModifiedPopulateDepositList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Same mapping as the other populate methods, with the XML fetched through
            // ModifiedGetListFromQuickBook using a DateTime start and a string end bound.
            string requestXML = string.Empty;

            requestXML = QBCommonUtilities.ModifiedGetListFromQuickBook("DepositQueryRq", QBFileName, FromDate, ToDate);
            // Declared once but assigned a new QBDepositList per deposit, so each Add stores a
            // different object.
            QBDepositList objDepositList;

            // Looked up before the response is checked, so the TransactionImporter form must be
            // open even if nothing is returned.
            BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDoc = new XmlDocument();
            // Only the empty string is tested. A non-empty response is loaded and stored in
            // XmlFileData.
            if (requestXML != string.Empty)
            {
                outputXMLDoc.LoadXml(requestXML);
                XmlFileData = requestXML;

                foreach (XmlNode depositNode in outputXMLDoc.GetElementsByTagName(QBXmlDepositList.DepositRet.ToString()))
                {
                    // Cancellation is polled per deposit. The current deposit is always completed
                    // first.
                    if (!(bkWorker.CancellationPending))
                    {
                        int i = 0;
                        int j = 0;
                        objDepositList = new QBDepositList();

                        foreach (XmlNode depositNodeChild in depositNode.ChildNodes)
                        {
                            //Query transaction ID
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnID.ToString()))
                            {
                                objDepositList.TxnID = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeCreated.ToString()))
                            {
                                objDepositList.TimeCreated = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TimeModified.ToString()))
                            {
                                objDepositList.TimeModified = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.EditSequence.ToString()))
                            {
                                objDepositList.EditSequence = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.TxnDate.ToString()))
                            {
                                objDepositList.TxnDate = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        objDepositList.DepositToAccountRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.Memo.ToString()))
                            {
                                objDepositList.Memo = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotal.ToString()))
                            {
                                objDepositList.DepositTotal = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode depositNodeRef in depositNodeChild.ChildNodes)
                                {
                                    if (depositNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                    {
                                        objDepositList.CurrencyRefFullName = depositNodeRef.InnerText;
                                    }
                                }
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.ExchangeRate.ToString()))
                            {
                                objDepositList.ExchangeRate = depositNodeChild.InnerText;
                            }
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositTotalInHomeCurrency.ToString()))
                            {
                                objDepositList.DepositTotalInHomeCurrency = depositNodeChild.InnerText;
                            }
                            // The cash-back block adds one entry, a value or a placeholder, to
                            // each of ItemFullName, CashBackMemo and Amount, keeping them aligned.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.CashBackInfoRet.ToString()))
                            {
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    objDepositList.ItemFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    objDepositList.CashBackMemo.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    objDepositList.Amount.Add(null);
                                }
                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        // The ID is cut to 36 characters and trimmed only when it
                                        // is longer than 36.
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            objDepositList.TxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            objDepositList.TxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                // A 200-character name gives Remove(159, 41),
                                                // leaving 159 characters before the Trim.
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    objDepositList.ItemFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    objDepositList.ItemFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }


                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        if (depositLineRetNodeList.InnerText.Length > 159)
                                            objDepositList.CashBackMemo.Add(depositLineRetNodeList.InnerText.Remove(159, (depositLineRetNodeList.InnerText.Length - 159)).Trim());
                                        else
                                            objDepositList.CashBackMemo.Add(depositLineRetNodeList.InnerText);
                                    }

                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Converted with the invariant culture. A failed
                                            // conversion records null.
                                            objDepositList.Amount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objDepositList.Amount.Add(null);
                                        }
                                    }
                                }
                                i++;
                            }

                            // One entry per deposit line goes into each of the seven aligned
                            // lists, using placeholders for missing elements.
                            if (depositNodeChild.Name.Equals(QBXmlDepositList.DepositLineRet.ToString()))
                            {
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.EntityRef.ToString()) == null)
                                {
                                    objDepositList.EntityRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.AccountRef.ToString()) == null)
                                {
                                    objDepositList.AccountRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Memo.ToString()) == null)
                                {
                                    objDepositList.DepositLineMemo.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.CheckNumber.ToString()) == null)
                                {
                                    objDepositList.CheckNumber.Add(null);
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.PaymentMethodRef.ToString()) == null)
                                {
                                    objDepositList.PaymentMethodRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.ClassRef.ToString()) == null)
                                {
                                    objDepositList.ClassRefFullName.Add("");
                                }
                                if (depositNodeChild.SelectSingleNode("./" + QBXmlDepositList.Amount.ToString()) == null)
                                {
                                    objDepositList.DepositAmount.Add(null);
                                }
                                foreach (XmlNode depositLineRetNodeList in depositNodeChild.ChildNodes)
                                {
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.TxnLineID.ToString()))
                                    {
                                        // No placeholder for line IDs, so DepositeTxnLineID counts
                                        // only lines that carry an ID.
                                        if (depositLineRetNodeList.InnerText.Length > 36)
                                            objDepositList.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText.Remove(36, (depositLineRetNodeList.InnerText.Length - 36)).Trim());
                                        else
                                            objDepositList.DepositeTxnLineID.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.EntityRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    objDepositList.EntityRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    objDepositList.EntityRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    objDepositList.AccountRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    objDepositList.AccountRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Memo.ToString()))
                                    {
                                        // No length limit is applied to deposit-line memos.
                                        objDepositList.DepositLineMemo.Add(depositLineRetNodeList.InnerText);
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.CheckNumber.ToString()))
                                    {
                                        try
                                        {
                                            // "7" becomes 7. A value with letters is stored as
                                            // null.
                                            objDepositList.CheckNumber.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objDepositList.CheckNumber.Add(null);
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.PaymentMethodRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    objDepositList.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    objDepositList.PaymentMethodRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode depositLineRetNodeRef in depositLineRetNodeList.ChildNodes)
                                        {
                                            if (depositLineRetNodeRef.Name.Equals(QBXmlDepositList.FullName.ToString()))
                                            {
                                                if (depositLineRetNodeRef.InnerText.Length > 159)
                                                    objDepositList.ClassRefFullName.Add(depositLineRetNodeRef.InnerText.Remove(159, (depositLineRetNodeRef.InnerText.Length - 159)).Trim());
                                                else
                                                    objDepositList.ClassRefFullName.Add(depositLineRetNodeRef.InnerText);
                                            }
                                        }
                                    }
                                    if (depositLineRetNodeList.Name.Equals(QBXmlDepositList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Invariant-culture conversion. null on failure keeps
                                            // DepositAmount aligned with the other line lists.
                                            objDepositList.DepositAmount.Add(Convert.ToDecimal(depositLineRetNodeList.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objDepositList.DepositAmount.Add(null);
                                        }
                                    }
                                }
                                j++;
                            }
                        }
                        // Appends this deposit. Earlier entries of the collection are left in
                        // place.
                        Add(objDepositList);
                    }
                    else
                    {
                        // Cancellation returns null before RemoveAll. Deposits already added
                        // remain.
                        return null;
                    }
                }
                // Empties the document after parsing. The raw text survives in XmlFileData.
                outputXMLDoc.RemoveAll();
            }
            // The instance is returned whether or not the response was empty.
            return this;
        }
        /// <summary>
        /// Returns the raw response text from the last successful load by any method on this
        /// instance. It returns "" if nothing has loaded yet. A later empty response does not clear
        /// it, so it may describe an earlier call.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
