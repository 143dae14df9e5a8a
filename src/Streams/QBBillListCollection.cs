/*
 * Turns bill query responses, returned as XML text, into BillList objects held in this collection.
 * Each public populate method builds a BillQueryRq request through a QBCommonUtilities call chosen
 * by its filters (date range, reference-number range, paid status, entity list), passes the
 * returned XML to GetBillValuesfromXML, and returns the same collection instance. The parser walks
 * every BillRet element and copies its header fields into one BillList. It spreads expense, item
 * and group line fields across parallel lists, adding placeholders for fields a line lacks.
 * Results accumulate across calls, and the last non-empty XML text is kept for GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Windows.Forms;

using System.Globalization;


namespace Streams
{
    /// <summary>
    /// Derives from Collection&lt;BillList&gt;, so parsed bills are reached through the inherited
    /// indexer, Count and enumeration. Nothing in this class clears the items, so a second populate
    /// call on the same instance appends to the bills of the first call.
    /// </summary>
    public class QBBillListCollection : System.Collections.ObjectModel.Collection<BillList>
    {
      /// <summary>
      /// Holds the raw XML of the most recent non-empty response passed to GetBillValuesfromXML. It
      /// starts as an empty string, and an empty response leaves the earlier text in place.
      /// GetXmlFileData hands it out unchanged.
      /// </summary>
      private  string XmlFileData = string.Empty;
      private int i;

        ///<summary>
        /// This method stores the values from XML file in Streams
        ///</summary>
        ///<param name="BillXmlList"></param>
        public void GetBillValuesfromXML(string BillXmlList)
        {
            // Fetches the background worker from the open form registered under the name
            // TransactionImporter, so the parse loop can see a cancel request. That form must be
            // open when this runs: OpenForms returns null for a name it does not hold, and the
            // member access then fails before any XML is read.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
		
            // A fresh document is created for each call; its nodes are discarded by RemoveAll once
            // all bills have been read.
            XmlDocument doc = new XmlDocument();
            // Declared once and reassigned with a new BillList for each BillRet, so no header or
            // line data carries over from one bill to the next.
            BillList BillListObj;
            string strRegionInfo = string.Empty;
            // Read once per call. RegionInfo.CurrentRegion.DisplayName gives the region name in
            // the display language, and the date branches below compare it with the literal text
            // United States to choose month-first or day-first output.
            strRegionInfo = RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips everything: no bills are added, XmlFileData keeps its
            // earlier value and the worker's cancellation state is never checked.
            if (BillXmlList != string.Empty)
            {
                // LoadXml throws XmlException on text that is not well-formed. That happens before
                // XmlFileData is assigned, so a malformed response neither adds bills nor replaces
                // the stored text.
                doc.LoadXml(BillXmlList);
                XmlFileData = BillXmlList;
                //to get Node List
                foreach (XmlNode oNodes in doc.GetElementsByTagName(QBBillList.BillRet.ToString()))
                {
                    // The enclosing loop visits every BillRet element anywhere in the document, in
                    // document order, because GetElementsByTagName searches all descendants.
                    // Cancellation is checked once per bill: after the worker reports a pending
                    // cancel, each remaining BillRet is skipped without being parsed or added,
                    // while bills added earlier stay in the collection.
                    if (!bw.CancellationPending)
                    {


                        // Tallies that restart for each bill: one each for expense lines, item
                        // lines and item group lines seen, while countdataExt counts DataExtRet
                        // elements at the header, line, group and nested-line levels alike.
                        int countXMLExpenseLines = 0, countXMLItemLines = 0, countXMLGroupLine = 0, countdataExt = 0;
                        // Every BillRet that is reached yields exactly one BillList, even one
                        // whose children match none of the names tested below.
                        BillListObj = new BillList();
                        // Each direct child is tested against every element name in turn with
                        // plain if statements. The names are distinct, so a child matches one
                        // branch at most, and a child whose name is not listed is ignored. A
                        // scalar field repeated inside one BillRet keeps its last occurrence,
                        // while line elements append to lists in the order they appear.
                        foreach (XmlNode childrenNode in oNodes.ChildNodes)
                        {
                            // TxnID is copied as text; the 36-character cut applied to line IDs
                            // further down is not applied to the bill's own ID.
                            if (childrenNode.Name.Equals(QBBillList.TxnID.ToString()))
                            {
                                BillListObj.TxnID = childrenNode.InnerText;
                            }
                            // Reference elements are read through their FullName child only. Any
                            // other child of VendorRef is ignored, and a VendorRef without
                            // FullName leaves VendorRefFullName at whatever value a new BillList
                            // starts with.
                            if (childrenNode.Name.Equals(QBBillList.VendorRef.ToString()))
                            {
                                foreach (XmlNode VendorRefNode in childrenNode.ChildNodes)
                                {
                                    if (VendorRefNode.Name.Equals(QBBillList.FullName.ToString()))
                                    {
                                        BillListObj.VendorRefFullName = VendorRefNode.InnerText;
                                    }
                                }
                            }
                            // Same FullName lookup as for VendorRef; the loop variable name is
                            // reused from that block but here it walks the children of
                            // APAccountRef.
                            if (childrenNode.Name.Equals(QBBillList.APAccountRef.ToString()))
                            {
                                foreach (XmlNode VendorRefNode in childrenNode.ChildNodes)
                                {
                                    if (VendorRefNode.Name.Equals(QBBillList.FullName.ToString()))
                                    {
                                        BillListObj.APAccountRefFullName = VendorRefNode.InnerText;
                                    }
                                }
                            }
                            // Convert.ToDateTime parses the text with the current culture, and the
                            // date is then written out in a fixed layout picked by region: month,
                            // day, four-digit year when the region name is United States, and day,
                            // month, four-digit year otherwise. Any parse failure falls through to
                            // the catch, which stores the original text untouched.
                            if (childrenNode.Name.Equals(QBBillList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime txndate = Convert.ToDateTime(childrenNode.InnerText);
                                    if (strRegionInfo == "United States")
                                    {
                                        // In a custom format string the slash is the culture's
                                        // date separator placeholder, so a current culture with a
                                        // different separator prints that separator in place of
                                        // the slash.
                                        BillListObj.TxnDate = txndate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        // Every region name other than exactly United States gets
                                        // day-first output, so the same stored date reads
                                        // differently on machines with different regional
                                        // settings.
                                        BillListObj.TxnDate = txndate.ToString("dd/MM/yyyy");
                                    }

                                }

                                catch
                                {

                                    // The bare catch takes every exception from parsing or
                                    // formatting, so TxnDate is always set when the element is
                                    // present; on failure it holds exactly the text the XML
                                    // carried.
                                    BillListObj.TxnDate = childrenNode.InnerText;
                                }
                            }
                            // The due date gets the same parse, region-based layout and raw-text
                            // fallback as TxnDate; the local is named txndate here too but holds
                            // the due date.
                            if (childrenNode.Name.Equals(QBBillList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime txndate = Convert.ToDateTime(childrenNode.InnerText);
                                    if (strRegionInfo == "United States")
                                    {
                                        BillListObj.DueDate = txndate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        BillListObj.DueDate = txndate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {

                                    BillListObj.DueDate = childrenNode.InnerText;
                                }
                            }
                            if (childrenNode.Name.Equals(QBBillList.AmountDue.ToString()))
                            {
                                // Convert.ToDecimal uses the invariant culture and throws on text
                                // that is not numeric. Nothing here catches it, so one bad amount
                                // stops the whole load.
                                BillListObj.AmountDue = Convert.ToDecimal(childrenNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The currency reference keeps only the text of its FullName child,
                            // like the other Ref elements.
                            if (childrenNode.Name.Equals(QBBillList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode VendorRefNode in childrenNode.ChildNodes)
                                {
                                    if (VendorRefNode.Name.Equals(QBBillList.FullName.ToString()))
                                    {
                                        BillListObj.CurrencyRefFullName = VendorRefNode.InnerText;
                                    }
                                }
                            }
                            // Rates are parsed with a period as the decimal separator whatever the
                            // machine's region. Convert.ToDecimal with a format provider uses
                            // NumberStyles.Number, so text such as 1,234.5 is read as 1234.5 and a
                            // leading minus sign is accepted. Text that does not parse throws out
                            // of the whole call.
                            if (childrenNode.Name.Equals(QBBillList.ExchangeRate.ToString()))
                            {
                                BillListObj.ExchangeRate = Convert.ToDecimal(childrenNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The home-currency amount follows the same invariant parse; note the
                            // BillList property is spelled AmountDueInHomecurrency, with a
                            // lower-case c.
                            if (childrenNode.Name.Equals(QBBillList.AmountDueInHomeCurrency.ToString()))
                            {
                                BillListObj.AmountDueInHomecurrency = Convert.ToDecimal(childrenNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // RefNumber is kept as text with no length limit or trimming, unlike
                            // the line IDs below.
                            if (childrenNode.Name.Equals(QBBillList.RefNumber.ToString()))
                            {
                                BillListObj.RefNumber = childrenNode.InnerText;
                            }
                            // The terms reference stores only the text of its FullName child in
                            // TermsRefFullName.
                            if (childrenNode.Name.Equals(QBBillList.TermsRef.ToString()))
                            {
                                foreach (XmlNode VendorRefNode in childrenNode.ChildNodes)
                                {
                                    if (VendorRefNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        BillListObj.TermsRefFullName = VendorRefNode.InnerText;
                                    }
                                }
                            }
                            // Memo is stored verbatim; an empty Memo element gives an empty
                            // string.
                            if (childrenNode.Name.Equals(QBBillList.Memo.ToString()))
                            {

                                BillListObj.Memo = childrenNode.InnerText;
                            }
                            // IsTaxIncluded is stored as the element's text and is not converted
                            // to a bool, so callers see whatever the XML holds.
                            if (childrenNode.Name.Equals(QBBillList.IsTaxIncluded.ToString()))
                            {

                                BillListObj.IsTaxIncluded = childrenNode.InnerText;
                            }
                            // This is the header-level sales tax code. Line-level SalesTaxCodeRef
                            // elements never reach this branch, because only direct children of
                            // BillRet are tested here; they are handled inside the line branches.
                            if (childrenNode.Name.Equals(QBBillList.SalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode FullNameNode in childrenNode.ChildNodes)
                                {
                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                    {
                                        BillListObj.SalesTaxCodeRefFullName = FullNameNode.InnerText;
                                    }
                                }
                            }
                            // IsPaid is also kept as raw text rather than a bool.
                            if (childrenNode.Name.Equals(QBBillList.IsPaid.ToString()))
                            {
                                BillListObj.IsPaid = childrenNode.InnerText;
                            }
                            // A bill has only one set of link fields, so when several LinkedTxn
                            // elements appear, each later one overwrites the fields it contains
                            // and the last occurrence wins. The inner loop copies each recognised
                            // child element straight into its field.
                            if (childrenNode.Name.Equals(QBBillList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode VendorRefNode in childrenNode.ChildNodes)
                                {
                                    if (VendorRefNode.Name.Equals(QBBillList.TxnID.ToString()))
                                    {
                                        BillListObj.LinkedTxnID = VendorRefNode.InnerText;
                                    }
                                    if (VendorRefNode.Name.Equals(QBBillList.TxnType.ToString()))
                                    {
                                        BillListObj.TxnType = VendorRefNode.InnerText;
                                    }
                                    if (VendorRefNode.Name.Equals(QBBillList.TxnDate.ToString()))
                                    {
                                        // Unlike the bill's own TxnDate, the linked transaction
                                        // date is stored as raw text with no parsing or
                                        // region-based layout.
                                        BillListObj.LinkTxnDate = VendorRefNode.InnerText;
                                    }
                                    if (VendorRefNode.Name.Equals(QBBillList.RefNumber.ToString()))
                                    {
                                        BillListObj.LinkRefNumber = VendorRefNode.InnerText;
                                    }
                                    if (VendorRefNode.Name.Equals(QBBillList.LinkType.ToString()))
                                    {
                                        BillListObj.LinkType = VendorRefNode.InnerText;
                                    }
                                    if (VendorRefNode.Name.Equals(QBBillList.Amount.ToString()))
                                    {
                                        // The linked amount stays a string, while the bill-level
                                        // amounts are parsed to decimal.
                                        BillListObj.LinkAmount = VendorRefNode.InnerText;
                                    }
                                }
                            }
                            // OpenAmount parses the same way as AmountDue, with the invariant
                            // culture, and throws on non-numeric text.
                            if (childrenNode.Name.Equals(QBBillList.OpenAmount.ToString()))
                            {
                                BillListObj.OpenAmount = Convert.ToDecimal(childrenNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Expense lines are flattened into parallel lists on the BillList,
                            // with entries added per line. The absence checks first add a
                            // placeholder to each list whose field this line lacks, and the child
                            // walk then appends the values that are present. Trace: with two
                            // expense lines, the first with Memo a and the second with none, the
                            // first adds a during its walk and the second adds null from its
                            // check, giving ExpMemo [a, null].
                            if (childrenNode.Name.Equals(QBBillList.ExpenseLineRet.ToString()))
                            {
                                // The ./ prefix limits SelectSingleNode to direct children of this
                                // ExpenseLineRet, so an AccountRef nested deeper does not count as
                                // present.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.AccountRef.ToString()) == null)
                                {
                                    // An empty string stands for a missing account name, giving
                                    // this line an entry in AccountRefFullName even without an
                                    // AccountRef.
                                    BillListObj.AccountRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Amount.ToString()) == null)
                                {
                                    // A missing expense amount becomes 0 here, whereas missing
                                    // item and group line amounts become null, so in ExpAmount a
                                    // missing amount and an explicit zero read back the same.
                                    BillListObj.ExpAmount.Add(0);
                                }
                                // Placeholders differ by list: a missing memo, sales tax code or
                                // sales rep adds null, while a missing account, customer, class or
                                // billable status adds an empty string, so an absent field reads
                                // back as either null or empty depending on the list.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Memo.ToString()) == null)
                                {
                                    BillListObj.ExpMemo.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.CustomerRef.ToString()) == null)
                                {
                                    BillListObj.ExpCustomerRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.ClassRef.ToString()) == null)
                                {
                                    BillListObj.ExpclassRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    BillListObj.ExpSalesTaxFullName.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.BillableStatus.ToString()) == null)
                                {
                                    BillListObj.ExpBillableStatus.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.SalesRepRef.ToString()) == null)
                                {
                                    BillListObj.ExpSalesRepRef.Add(null);
                                }
                                // DataExtValue is one list shared by the header, expense lines,
                                // item lines and nested group lines. An expense line with no
                                // DataExtRet child adds an empty string to it, and nothing is
                                // added to DataExtName in that case.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.DataExtRet.ToString()) == null)
                                {
                                    BillListObj.DataExtValue.Add("");
                                }
                                // Second pass over the same children: each recognised element
                                // appends its value, so a line holding one field twice adds two
                                // entries for it.
                                foreach (XmlNode ChildNodecheck in childrenNode.ChildNodes)
                                {
                                  
                                    if (ChildNodecheck.Name.Equals(QBBillList.TxnLineID.ToString()))
                                    {
                                        // IDs longer than 36 characters are cut to their first 36
                                        // and then trimmed; for a 40-character ID, Remove(36, 4)
                                        // drops the last four characters. An ID of 36 characters
                                        // or fewer is kept as it is, without trimming. No
                                        // placeholder exists for TxnLineID, so a line without one
                                        // adds nothing to TxnLineID.
                                        if (ChildNodecheck.InnerText.Length > 36)
                                        {
                                            BillListObj.TxnLineID.Add(ChildNodecheck.InnerText.Remove(36, ChildNodecheck.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            BillListObj.TxnLineID.Add(ChildNodecheck.InnerText);
                                        }
                                    }
                                    // Only the FullName text of AccountRef is recorded, appended
                                    // to the same AccountRefFullName list that received a
                                    // placeholder above when the element was missing.
                                    if (ChildNodecheck.Name.Equals(QBBillList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.AccountRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.Amount.ToString()))
                                    {
                                        // Line amounts parse with the invariant culture: text such
                                        // as 125.40 is stored as the decimal 125.40, and
                                        // non-numeric text throws out of the whole method.
                                        BillListObj.ExpAmount.Add(Convert.ToDecimal(ChildNodecheck.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.Memo.ToString()))
                                    {
                                        BillListObj.ExpMemo.Add(ChildNodecheck.InnerText);
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ExpCustomerRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ExpclassRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ExpSalesTaxFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.BillableStatus.ToString()))
                                    {
                                        BillListObj.ExpBillableStatus.Add(ChildNodecheck.InnerText);
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ExpSalesRepRef.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    // For a line-level DataExtRet the name is appended only when
                                    // its DataExtName text is non-empty, and the value only when
                                    // both name and value are non-empty. Both elements are looked
                                    // up as direct children of this DataExtRet.
                                    if (ChildNodecheck.Name.Equals(QBBillList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            BillListObj.DataExtName.Add(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                BillListObj.DataExtValue.Add(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        // The count rises for every DataExtRet seen, whether or
                                        // not a name or value was recorded for it.
                                        countdataExt++;
                                    }
                                }
                                // Incremented once per ExpenseLineRet, after all of its children
                                // have been read.
                                countXMLExpenseLines++;
                            }
                            // Item lines use the same two-pass scheme as expense lines, with their
                            // own parallel lists. Here the placeholders are null for serial
                            // number, lot number, quantity, unit of measure and cost, and an empty
                            // string for the remaining fields.
                            if (childrenNode.Name.Equals(QBBillList.ItemLineRet.ToString()))
                            {
                                // The item reference placeholder is an empty string, giving an
                                // item line an ItemRefFullName entry even when it has no ItemRef.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.ItemRef.ToString()) == null)
                                {
                                    BillListObj.ItemRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.SerialNumber.ToString()) == null)
                                {
                                    BillListObj.SerialNumber.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.LotNumber.ToString()) == null)
                                {
                                    BillListObj.LotNumber.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Desc.ToString()) == null)
                                {
                                    BillListObj.Desc.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Quantity.ToString()) == null)
                                {
                                    BillListObj.Quantity.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.UnitOfMeasure.ToString()) == null)
                                {
                                    BillListObj.UOM.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Cost.ToString()) == null)
                                {
                                    BillListObj.Cost.Add(null);
                                }
                                // A missing item amount adds null, so unlike ExpAmount, ItemAmount
                                // records a missing amount as null rather than as 0.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.Amount.ToString()) == null)
                                {
                                    BillListObj.ItemAmount.Add(null);
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.CustomerRef.ToString()) == null)
                                {
                                    BillListObj.ItemCustomerRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.ClassRef.ToString()) == null)
                                {
                                    BillListObj.ItemClassRefFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    BillListObj.ItemSalesTaxFullName.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.BillableStatus.ToString()) == null)
                                {
                                    BillListObj.ItemBillableStatus.Add("");
                                }
                                if (childrenNode.SelectSingleNode("./" + QBBillList.SalesRepRef.ToString()) == null)
                                {
                                    BillListObj.ItemSalesRepRef.Add("");
                                }
                                // This placeholder goes to the same shared DataExtValue list used
                                // by the header and by expense lines.
                                if (childrenNode.SelectSingleNode("./" + QBBillList.DataExtRet.ToString()) == null)
                                {
                                    BillListObj.DataExtValue.Add("");
                                }
                                foreach (XmlNode ChildNodecheck in childrenNode.ChildNodes)
                                {
                                    if (ChildNodecheck.Name.Equals(QBBillList.TxnLineID.ToString()))
                                    {
                                        // Item line IDs follow the 36-character cut and trim used
                                        // for expense lines but go to ItemTxnLineID.
                                        if (ChildNodecheck.InnerText.Length > 36)
                                        {
                                            BillListObj.ItemTxnLineID.Add(ChildNodecheck.InnerText.Remove(36, ChildNodecheck.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            BillListObj.ItemTxnLineID.Add(ChildNodecheck.InnerText);
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.SerialNumber.ToString()))
                                    {
                                        // Serial numbers longer than 4095 characters keep their
                                        // first 4095 and are then trimmed; shorter ones are stored
                                        // unchanged. For 4100 characters, Remove(4095, 5) leaves
                                        // 4095 before the trim.
                                        if (ChildNodecheck.InnerText.Length > 4095)
                                        { BillListObj.SerialNumber.Add(ChildNodecheck.InnerText.Remove(4095, ChildNodecheck.InnerText.Length - 4095).Trim()); }
                                        else
                                        { BillListObj.SerialNumber.Add(ChildNodecheck.InnerText); }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.LotNumber.ToString()))
                                    {
                                        // Lot numbers are capped at 40 characters the same way: a
                                        // 45-character value loses its last 5 characters and is
                                        // then trimmed, while 40 or fewer are stored unchanged.
                                        if (ChildNodecheck.InnerText.Length>40)
                                        { BillListObj.LotNumber.Add(ChildNodecheck.InnerText.Remove(40, ChildNodecheck.InnerText.Length - 40).Trim()); }
                                        else
                                        { BillListObj.LotNumber.Add(ChildNodecheck.InnerText); }
                                    }
                                    // Descriptions are stored in full, with no length cap and no
                                    // trimming.
                                    if (ChildNodecheck.Name.Equals(QBBillList.Desc.ToString()))
                                    {
                                        BillListObj.Desc.Add(ChildNodecheck.InnerText);
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.Quantity.ToString()))
                                    {
                                        // Quantity, cost and amount are parsed with
                                        // Convert.ToDecimal in the invariant culture and throw on
                                        // non-numeric text.
                                        BillListObj.Quantity.Add(Convert.ToDecimal(ChildNodecheck.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    // The unit of measure is stored as text in the UOM list, whose
                                    // placeholder above is null.
                                    if (ChildNodecheck.Name.Equals(QBBillList.UnitOfMeasure.ToString()))
                                    {
                                        BillListObj.UOM.Add(ChildNodecheck.InnerText);
                                    }
                                    // Cost parses like Quantity, so a cost written as 12.5 becomes
                                    // the decimal 12.5.
                                    if (ChildNodecheck.Name.Equals(QBBillList.Cost.ToString()))
                                    {
                                        BillListObj.Cost.Add(Convert.ToDecimal(ChildNodecheck.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.Amount.ToString()))
                                    {
                                        // The item amount parses invariantly, so a value written
                                        // 1,000.00 becomes 1000.00; text that is not a number
                                        // throws.
                                        BillListObj.ItemAmount.Add(Convert.ToDecimal(ChildNodecheck.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemCustomerRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemClassRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    // The line's own sales tax code goes to ItemSalesTaxFullName,
                                    // kept apart from the header's SalesTaxCodeRefFullName.
                                    if (ChildNodecheck.Name.Equals(QBBillList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemSalesTaxFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.BillableStatus.ToString()))
                                    {
                                        BillListObj.ItemBillableStatus.Add(ChildNodecheck.InnerText);
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemSalesRepRef.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                    // Item-line DataExtRet handling matches the expense-line rule:
                                    // the name only when non-empty, the value only when both name
                                    // and value are non-empty, and the count always rises.
                                    if (ChildNodecheck.Name.Equals(QBBillList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            BillListObj.DataExtName.Add(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                BillListObj.DataExtValue.Add(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        countdataExt++;
                                    }
                                }
                                // One increment per ItemLineRet directly under BillRet; item lines
                                // nested inside a group are counted by grpTxnLineIncrement
                                // instead.
                                countXMLItemLines++;
                            }
                            // A DataExtRet directly under BillRet goes into the same DataExtName
                            // and DataExtValue lists as the line-level ones, with no placeholder
                            // when absent, so its entries land among the line entries in the order
                            // the elements are met.
                            if (childrenNode.Name.Equals(QBBillList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childrenNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    BillListObj.DataExtName.Add(childrenNode.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childrenNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        BillListObj.DataExtValue.Add(childrenNode.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                countdataExt++;
                            }
                            // Item groups add no placeholders for their own fields: GroupTxnLineID
                            // and ItemGroupRefFullName grow only when those elements are present.
                            // Their nested ItemLineRet children fill the GroupLine lists, which
                            // hold the lines of every group of the bill back to back.
                            if (childrenNode.Name.Equals(QBBillList.ItemGroupLineRet.ToString()))
                            {
                                // Counts the nested ItemLineRet elements of this one group; it
                                // restarts at zero for each group.
                                int grpTxnLineIncrement = 0;
                                foreach (XmlNode ChildNodecheck in childrenNode.ChildNodes)
                                {
                               
                                    // The group's own line ID gets the same 36-character cut and
                                    // trim as the other line IDs.
                                    if (ChildNodecheck.Name.Equals(QBBillList.TxnLineID.ToString()))
                                    {
                                        if (ChildNodecheck.InnerText.Length > 36)
                                        {
                                            BillListObj.GroupTxnLineID.Add(ChildNodecheck.InnerText.Remove(36, ChildNodecheck.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            BillListObj.GroupTxnLineID.Add(ChildNodecheck.InnerText);
                                        }
                                    }
                                    // The group's item reference keeps its FullName text in
                                    // ItemGroupRefFullName.
                                    if (ChildNodecheck.Name.Equals(QBBillList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode FullNameNode in ChildNodecheck.ChildNodes)
                                        {
                                            if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                            {
                                                BillListObj.ItemGroupRefFullName.Add(FullNameNode.InnerText);
                                            }
                                        }
                                    }
                                 
                                    // A DataExtRet on the group itself feeds the same shared name
                                    // and value lists and the same counter as every other level.
                                    if (ChildNodecheck.Name.Equals(QBBillList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            BillListObj.DataExtName.Add(ChildNodecheck.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                BillListObj.DataExtValue.Add(ChildNodecheck.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        countdataExt++;
                                    }
                                    if (ChildNodecheck.Name.Equals(QBBillList.ItemLineRet.ToString()))
                                    {
                                        // The absence checks below run once for each nested item
                                        // line and test that line's own children. Each child
                                        // element of the nested line is then handled in turn.
                                        // These checks add one placeholder to a GroupLine list
                                        // whenever the nested line has no direct child of that
                                        // name.
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.ItemRef.ToString()) == null)
                                        {
                                            BillListObj.GroupLineItemRefFullName.Add("");
                                        }
                                        // Nested lines record a missing description as null,
                                        // whereas top-level item lines use an empty string for
                                        // Desc.
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.Desc.ToString()) == null)
                                        {
                                            BillListObj.GroupLineDesc.Add(null);
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.Quantity.ToString()) == null)
                                        {
                                            BillListObj.GroupLineQuantity.Add(null);
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.UnitOfMeasure.ToString()) == null)
                                        {
                                            BillListObj.GroupLineUOM.Add("");
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.Cost.ToString()) == null)
                                        {
                                            BillListObj.GroupLineCost.Add(null);
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.Amount.ToString()) == null)
                                        {
                                            BillListObj.GroupLineAmount.Add(null);
                                        }
                                        // Missing customer and class references add null here,
                                        // while top-level item lines add empty strings for the
                                        // same fields.
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.CustomerRef.ToString()) == null)
                                        {
                                            BillListObj.GroupLineCustomerRefFullName.Add(null);
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.ClassRef.ToString()) == null)
                                        {
                                            BillListObj.GroupLineClassRefFullName.Add(null);
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            BillListObj.GroupLineSalesTaxFullName.Add("");
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.BillableStatus.ToString()) == null)
                                        {
                                            BillListObj.GroupLineBillableStatus.Add("");
                                        }
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.SalesRepRef.ToString()) == null)
                                        {
                                            BillListObj.GroupLineSalesRepRef.Add("");
                                        }
                                        // A nested line without DataExtRet also adds an empty
                                        // string to the shared DataExtValue list.
                                        if (ChildNodecheck.SelectSingleNode("./" + QBBillList.DataExtRet.ToString()) == null)
                                        {
                                            BillListObj.DataExtValue.Add("");
                                        }
                                        // Walks the nested line's children and appends each
                                        // recognised value to the GroupLine lists after the
                                        // placeholders above; sdr is each child element in turn.
                                        foreach (XmlNode sdr in ChildNodecheck.ChildNodes)
                                        {
                                            if (sdr.Name.Equals(QBBillList.TxnLineID.ToString()))
                                            {
                                                // Nested line IDs over 36 characters keep the first
                                                // 36 and are trimmed; shorter IDs are stored as they
                                                // are.
                                                if (sdr.InnerText.Length > 36)
                                                {
                                                    BillListObj.GroupLineTxnLineID.Add(sdr.InnerText.Remove(36, sdr.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    BillListObj.GroupLineTxnLineID.Add(sdr.InnerText);
                                                }
                                            }
                                            if (sdr.Name.Equals(QBBillList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode FullNameNode in sdr.ChildNodes)
                                                {
                                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                                    {
                                                        // FullName of the nested line's item reference; the
                                                        // placeholder above covers nested lines without an
                                                        // ItemRef.
                                                        BillListObj.GroupLineItemRefFullName.Add(FullNameNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (sdr.Name.Equals(QBBillList.Desc.ToString()))
                                            {
                                                BillListObj.GroupLineDesc.Add(sdr.InnerText);
                                            }
                                            if (sdr.Name.Equals(QBBillList.Quantity.ToString()))
                                            {
                                                // Group line quantity, cost and amount parse as
                                                // invariant-culture decimals: text such as 3 becomes
                                                // 3 and 2.75 becomes 2.75, and non-numeric text
                                                // throws.
                                                BillListObj.GroupLineQuantity.Add(Convert.ToDecimal(sdr.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (sdr.Name.Equals(QBBillList.UnitOfMeasure.ToString()))
                                            {
                                                BillListObj.GroupLineUOM.Add(sdr.InnerText);
                                            }
                                            if (sdr.Name.Equals(QBBillList.Cost.ToString()))
                                            {
                                                BillListObj.GroupLineCost.Add(Convert.ToDecimal(sdr.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (sdr.Name.Equals(QBBillList.Amount.ToString()))
                                            {
                                                BillListObj.GroupLineAmount.Add(Convert.ToDecimal(sdr.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (sdr.Name.Equals(QBBillList.CustomerRef.ToString()))
                                            {
                                                foreach (XmlNode FullNameNode in sdr.ChildNodes)
                                                {
                                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                                    {
                                                        BillListObj.GroupLineCustomerRefFullName.Add(FullNameNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (sdr.Name.Equals(QBBillList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode FullNameNode in sdr.ChildNodes)
                                                {
                                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                                    {
                                                        BillListObj.GroupLineClassRefFullName.Add(FullNameNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (sdr.Name.Equals(QBBillList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode FullNameNode in sdr.ChildNodes)
                                                {
                                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                                    {
                                                        BillListObj.GroupLineSalesTaxFullName.Add(FullNameNode.InnerText);
                                                    }
                                                }
                                            }
                                            // The billable status is kept as the raw element text.
                                            if (sdr.Name.Equals(QBBillList.BillableStatus.ToString()))
                                            {
                                                BillListObj.GroupLineBillableStatus.Add(sdr.InnerText);
                                            }
                                            if (sdr.Name.Equals(QBBillList.SalesRepRef.ToString()))
                                            {
                                                foreach (XmlNode FullNameNode in sdr.ChildNodes)
                                                {
                                                    if (FullNameNode.Name.Equals(QBBillList.FullName.ToString()))
                                                    {
                                                        BillListObj.GroupLineSalesRepRef.Add(FullNameNode.InnerText);
                                                    }
                                                }
                                            }
                                            // A DataExtRet on a nested line follows the same
                                            // name-then-value rule and bumps the same counter.
                                            if (sdr.Name.Equals(QBBillList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(sdr.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    BillListObj.DataExtName.Add(sdr.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(sdr.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        BillListObj.DataExtValue.Add(sdr.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                }
                                                countdataExt++;
                                            }
                                        }
                                        // Counted after the nested line's children are read, and
                                        // only for ItemLineRet children; other children of the
                                        // group leave the count unchanged.
                                        grpTxnLineIncrement++;
                                    }
                                }
                                // GroupLineCount gets one entry per group holding the number of
                                // nested lines it contains. Trace: a bill with two groups of 2 and
                                // 3 lines gives GroupLineCount [2, 3]; if each nested line has at
                                // most one Desc, GroupLineDesc then holds five entries, the first
                                // two from the first group.
                                BillListObj.GroupLineCount.Add(grpTxnLineIncrement);
                                // One increment per ItemGroupLineRet, however many lines it holds.
                                countXMLGroupLine++;
                            }
                        }
                            // Reached only for bills processed before cancellation. A bill whose
                            // parse throws is never added, and bills added earlier in the same
                            // call remain in the collection.
                            Add(BillListObj);
                      }
                    }
                // Clears the parsed document's nodes once all bills are read; the stored
                // XmlFileData string is unaffected.
                doc.RemoveAll();
               
                }
           
        }

        ///<summary>
        /// All Open Bill Populater With Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter, bool flag)
        {
            // Sends BillQueryRq with a date range and entity list through
            // QBCommonUtilities.GetListFromQuickBook, then parses the reply into this collection;
            // an empty reply adds nothing.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            // Returns this very collection rather than a new one, so the result also contains
            // bills from earlier populate calls on the same instance.
            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The same date-range query, calling the GetListFromQuickBook overload that takes no
            // entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater With ModifiedGetListFromQuickBook
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter, bool flag)
        {
            // Uses ModifiedGetListFromQuickBook in place of GetListFromQuickBook, passing the end
            // of the range as a string rather than a DateTime, together with the entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater With Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter, bool flag)
        {
            // The same Modified query with a DateTime end of range; the type of the ToDate
            // argument decides whether this method or the string one is chosen.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Modified query with a string end of range and no entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Modified query with both ends of the range as DateTime and no entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater With Entity Filter By Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            // Reference-number range with entity list; the string FromRefnum and ToRefnum
            // arguments select the GetListFromQuickBook overload for reference ranges.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetBillValuesfromXML(strBillXmlList);

            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter By Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Reference-number range without entity list. A call with three strings binds here,
            // while a call with two strings binds to the paid-status overload, so the argument
            // count separates them.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater With Entity Filter By date range and Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            // Combines a date range and a reference-number range with an entity list in one
            // GetListFromQuickBook call.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter By date range and Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            // Date range plus reference-number range, with no entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater With Entity Filter By date range and Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            // Modified variant of the combined date and reference-number query with entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// All Open Bill Populater WithOut Entity Filter By date range and Refnumber
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            // Modified variant of the combined date and reference-number query without entity
            // list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with Entity Filter
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillListEntityFilter(string QBFileName, List<string> entityFilter)
        {


            // Filters only by entity list through GetListFromQuickBookEntityFilter; no date,
            // reference or paid-status limits are passed.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("BillQueryRq", QBFileName, entityFilter);
            GetBillValuesfromXML(strBillXmlList);

            return this;
        }
        ///<summary>
        /// Bill Query with PaidStatus (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string PaidStatus, List<string> entityFilter, bool flag)
        {
            // Paid-status query with entity list; PaidStatus is forwarded as given, with no check
            // here against the values listed in the summary.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with PaidStatus (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string PaidStatus)
        {
            // Paid-status query without entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with DateRange and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string PaidStatus, List<string> entityFilter, bool flag)
        {
            // Date range and paid status with entity list, through GetListFromQuickBookDatePaid.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookDatePaid("BillQueryRq", QBFileName, FromDate, ToDate, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }

        ///<summary>
        /// Bill Query with DateRange and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string PaidStatus)
        {
            // Date range and paid status without entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookDatePaid("BillQueryRq", QBFileName, FromDate, ToDate, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with DateRange and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string PaidStatus, List<string> entityFilter, bool flag)
        {
            // Modified variant of the date and paid-status query with entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBookDatePaid("BillQueryRq", QBFileName, FromDate, ToDate, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }

        ///<summary>
        /// Bill Query with DateRange and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string PaidStatus)
        {
            // Modified variant of the date and paid-status query without entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBookDatePaid("BillQueryRq", QBFileName, FromDate, ToDate, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }

        ///<summary>
        /// Bill Query with refnumber and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            // Reference range and paid status with entity list, through
            // GetListFromQuickBookRefPaid. This overload takes four strings then a list, while the
            // reference-range overload with entity list takes three strings, a list and a bool, so
            // the two signatures do not collide.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookRefPaid("BillQueryRq", QBFileName, FromRefnum, ToRefnum, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with refnumber and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            // Reference range and paid status without entity list; four string arguments after the
            // file name bind here.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookRefPaid("BillQueryRq", QBFileName, FromRefnum, ToRefnum, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }

        ///<summary>
        /// Bill Query with DateRange, refnumber and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            // Date range, reference range and paid status together, with entity list, through the
            // eight-argument GetListFromQuickBookPaidStatus call.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query to get bills
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName)
        {
            // Unfiltered query: only the request name and file name are passed, and every bill in
            // the reply is parsed into this collection.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBook("BillQueryRq", QBFileName);
            GetBillValuesfromXML(strBillXmlList);

            return this;
        }
        ///<summary>
        /// Bill Query with DateRange, refnumber and PaidStatus (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> PopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            // All three filters, date range, reference range and paid status, without an entity
            // list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.GetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with DateRange, refnumber and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            // Modified variant with all three filters and an entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus, entityFilter);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }
        ///<summary>
        /// Bill Query with DateRange, refnumber and PaidStatus (Paid, NotPaid, All)
        /// PaidStatus values (Paid, NotPaid, All)
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<BillList> ModifiedPopulateBillList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            // Modified variant with all three filters and no entity list.
            string strBillXmlList = string.Empty;
            strBillXmlList = QBCommonUtilities.ModifiedGetListFromQuickBookPaidStatus("BillQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus);
            GetBillValuesfromXML(strBillXmlList);
            return this;
        }

        /// <summary>
        /// Returns the raw XML kept from the last non-empty response parsed on this instance, or an
        /// empty string if none has been parsed yet.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
