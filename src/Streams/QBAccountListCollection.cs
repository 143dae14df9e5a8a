/*
 * Turns QuickBooks account query responses into in-memory account data. Each method fetches a raw
 * XML response through QBCommonUtilities, keeps it in XmlFileData, parses it, and walks the
 * AccountRet elements, checking the TransactionImporter form's item-loader background worker
 * before each one so that a cancel stops further records from being read. GetAllAccountList builds
 * a deduplicated list of account full names and publishes it to the CommonUtilities singleton. The
 * three PopulateAccountList overloads instead build one QBAccountList per account and add it to
 * this collection. GetXmlFileData exposes whatever response text was last stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DataProcessingBlocks;

namespace Streams
{
    /// <summary>
    /// Implementation Of Account List
    /// All the opearation ariund Account List in the application will be handled herewith
    /// </summary>
    public class QBAccountListCollection : System.Collections.ObjectModel.Collection<QBAccountList>
    {
        #region Public Methods

        /// <summary>
        /// Get All Account List from Quickbook
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllAccountList(string QBFileName)
        {
            // The check below treats a null and an empty response alike, as meaning there are no
            // accounts.
            string strAcccountQuery = QBCommonUtilities.GetListFromQuickBook("AccountQueryRq", QBFileName);
            // accountType serves only to detect repeats; it and accountListLst receive the same
            // values in the same order, so both end up identical.
            List<string> accountType = new List<string>();
            List<string> accountListLst = new List<string>();
            XmlDocument outputXMLDocForAccountList = new XmlDocument();

            // Returns a fresh empty list without touching XmlFileData or the shared
            // AccountListWithType, so both keep whatever an earlier call stored.
            if (strAcccountQuery == string.Empty || strAcccountQuery == null)
            {
                return accountListLst;
            }

            // LoadXml throws XmlException on malformed text; because this comes before the
            // XmlFileData assignment, a parse failure leaves XmlFileData as it was.
            outputXMLDocForAccountList.LoadXml(strAcccountQuery);

            // The worker lookup that follows requires the form named TransactionImporter to be
            // open: OpenForms returns null otherwise, and reading the worker field then throws
            // NullReferenceException.
            this.XmlFileData = strAcccountQuery;

            //Gets the background worker that loads the lists
            BackgroundWorker bgWorkerforAccountList = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //To get the list of Account items from QuickBooks
            foreach (XmlNode outAccountNodeList in outputXMLDocForAccountList.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString()))
            {

                //Checking for CancellationPending property of the
                //item loader background worker
                if (!bgWorkerforAccountList.CancellationPending)
                {
                    // A cancel does not end the loop here: each remaining AccountRet is skipped,
                    // and the names gathered before it are still published and returned.
                    QBAccountList itemListTobePopulated = new QBAccountList();
                    foreach (XmlNode itemDetail in outAccountNodeList.ChildNodes)
                    {
                        // Only FullName elements that are direct children of AccountRet are read;
                        // a FullName nested inside ParentRef or CurrencyRef is not reached,
                        // because ChildNodes is not searched recursively.
                        if (itemDetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                        {
                            // Keeps only the first occurrence, compared case-sensitively: two
                            // accounts both named A:B yield one entry, while A:B and a:b yield
                            // two. Contains scans the whole list, so the cost grows with the
                            // square of the account count.
                            if (!accountType.Contains(itemDetail.InnerText))
                            {
                                accountType.Add(itemDetail.InnerText);
                                string accType = itemDetail.InnerText;
                                accountListLst.Add(accType);
                            }
                        }
                    }
                }
            }

            // The singleton receives the same list object that is returned, so later changes made
            // by the caller also show through AccountListWithType.
            CommonUtilities.GetInstance().AccountListWithType = accountListLst;
            strAcccountQuery = null;
            // Clearing the field here means GetXmlFileData returns null, not the initial empty
            // string, after this method has parsed a response.
            this.XmlFileData = null;
            outputXMLDocForAccountList = null;
            return accountListLst;
        }

        /// <summary>
        /// Populates All Account List from Quickbook Desktop
        /// </summary>
        /// <returns></returns>
        public Collection<QBAccountList> PopulateAccountList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            // inActiveFilter picks which date-range query is sent. FromDate and ToDate are passed
            // through unchanged, with ToDate given as a string in this overload, unlike in the
            // DateTime overload further down.
            string strAcccountQuery = string.Empty;

            if (!inActiveFilter)
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBookByDate("AccountQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("AccountQueryRq", QBFileName, FromDate, ToDate);
            }

            XmlDocument outputXMLDocForAccountList = new XmlDocument();
            // An empty or null response returns this collection as it stands: items from earlier
            // calls stay, and XmlFileData keeps its previous value.
            if (strAcccountQuery == string.Empty || strAcccountQuery == null)
            {
                return this;
            }
            // Items are appended after any already in the collection and nothing is cleared first,
            // so two calls that get the same response hold each account twice.
            outputXMLDocForAccountList.LoadXml(strAcccountQuery);

            // The field stays set after this method returns, unlike in GetAllAccountList, so
            // GetXmlFileData yields this response afterwards.
            this.XmlFileData = strAcccountQuery;


            //Gets the background worker that loads the lists
            BackgroundWorker bgWorkerforAccountList = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //To get the list of Account items from QuickBooks
            foreach (XmlNode outAccountNodeList in outputXMLDocForAccountList.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString()))
            {

                //Checking for CancellationPending property of the
                //item loader background worker
                if (!bgWorkerforAccountList.CancellationPending)
                {
                    // i is reset for each account and shared by SalesTaxCodeRef and
                    // TaxLineInfoRet, rising by one after each such element. For an account
                    // listing a SalesTaxCodeRef and then a TaxLineInfoRet, the sales values go to
                    // slot 0 and the tax line values to slot 1.
                    int i = 0;
                    QBAccountList itemListTobePopulated = new QBAccountList();
                    foreach (XmlNode itemDetail in outAccountNodeList.ChildNodes)
                    {
                        // These are independent checks rather than an else-if chain; a child
                        // repeated under one AccountRet overwrites the earlier value, and children
                        // whose names match none of the checks are ignored.
                        if (itemDetail.Name.Equals(QBXmlAccountList.ListID.ToString()))
                        {
                            itemListTobePopulated.ListID = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Name.ToString()))
                        {
                            itemListTobePopulated.Name = itemDetail.InnerText;
                        }
                        // Because only direct children are compared, this is the account's own
                        // FullName; the FullName values nested in ParentRef and CurrencyRef are
                        // read separately below.
                        if (itemDetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                        {
                            itemListTobePopulated.FullName = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.IsActive.ToString()))
                        {
                            itemListTobePopulated.IsActive = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.ParentRef.ToString()))
                        {
                            // Only the parent's FullName is kept; any other child of ParentRef is
                            // ignored.
                            foreach (XmlNode parentref in itemDetail.ChildNodes)
                            {
                                if (parentref.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.ParentRefFullName = parentref.InnerText;
                                }
                            }
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Sublevel.ToString()))
                        {
                            itemListTobePopulated.SubLevel = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountNumber.ToString()))
                        {
                            itemListTobePopulated.AccountNumber = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountType.ToString()))
                        {
                            // AccountType, like the other scalar values, is stored as the raw
                            // element text, with no check against a set of known types.
                            itemListTobePopulated.AccountType = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.BankNumber.ToString()))
                        {
                            itemListTobePopulated.BankNumber = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Desc.ToString()))
                        {
                            itemListTobePopulated.Desc = itemDetail.InnerText;
                        }
                        // Balance and TotalBalance are kept as raw text and not parsed into
                        // numbers, so their format is whatever the response carries.
                        if (itemDetail.Name.Equals(QBXmlAccountList.Balance.ToString()))
                        {

                            itemListTobePopulated.Balance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TotalBalance.ToString()))
                        {

                            itemListTobePopulated.TotalBalance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.SpecialAccountType.ToString()))
                        {
                            itemListTobePopulated.SpecialAccountType = itemDetail.InnerText;
                        }
                        // Both timestamps stay as strings, so no date parsing can fail here and no
                        // time-zone conversion takes place.
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeCreated.ToString()))
                        {
                            itemListTobePopulated.TimeCreated = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeModified.ToString()))
                        {
                            itemListTobePopulated.TimeModified = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.CurrencyRef.ToString()))
                        {
                            // Only the currency's FullName is stored in CurrencyRef.
                            foreach (XmlNode currencyrefdetail in itemDetail.ChildNodes)
                            {
                                if (currencyrefdetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.CurrencyRef = currencyrefdetail.InnerText;
                                }
                            }
                        }
                        // Several SalesTaxCodeRef elements under one account fill successive
                        // slots, each one after whatever slots earlier tax elements have used.
                        if (itemDetail.Name.Equals(QBXmlAccountList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode salestaxcoderef in itemDetail.ChildNodes)
                            {
                                // The reference's ListID and FullName are stored as SalesID and
                                // SalesRefFullName at slot i of arrays owned by the record. If the
                                // record's arrays are shorter than i + 1, the write throws.
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.ListID.ToString()))
                                {
                                    itemListTobePopulated.SalesID[i] = salestaxcoderef.InnerText;
                                }
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.SalesRefFullName[i] = salestaxcoderef.InnerText;
                                }

                            }
                            // Advances the shared slot once per SalesTaxCodeRef, even when that
                            // element held neither a ListID nor a FullName.
                            i++;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TaxLineInfoRet.ToString()))
                        {
                            foreach (XmlNode taxlineinforet in itemDetail.ChildNodes)
                            {
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                {
                                    // The inner test repeats the outer one and is always true, so
                                    // every child node of TaxLineID writes its InnerText to
                                    // LineId[i]. For an element holding plain text, that is a
                                    // single text node giving the element's value; with several
                                    // children, the last one wins.
                                    foreach (XmlNode taxlineId in taxlineinforet.ChildNodes)
                                    {
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                        {
                                            itemListTobePopulated.LineId[i] = taxlineId.InnerText;
                                        }
                                    }
                                }
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                {
                                    // Works the same way for TaxLineName, filling LineName[i].
                                    foreach (XmlNode tasLinename in taxlineinforet.ChildNodes)
                                    {
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                        {
                                            itemListTobePopulated.LineName[i] = tasLinename.InnerText;
                                        }
                                    }
                                }

                            }
                            // A TaxLineInfoRet that holds neither TaxLineID nor TaxLineName still
                            // uses up a slot.
                            i++;
                        }
                    }
                    // The record is added only after all of its children are read. If any write
                    // above throws, for example on a short array, the exception leaves the method,
                    // the partial record is not added, and earlier records remain.
                    base.Add(itemListTobePopulated);
                }
                else
                {
                    //If BackGroundWorker.CancellationPending is True Discriminates the 
                    //Whole Data available and returns null
                    return null;
                }
            }
            // Returns the collection itself, not a copy. On a cancel the method returns null
            // instead, yet the records added before the cancel stay in this collection and
            // XmlFileData keeps the response.
            return this;
        }

        /// <summary>
        /// Parses the response exactly as the first overload does, but the query carries no date
        /// bounds; inActiveFilter chooses between the plain account query and the inactive-filter
        /// query.
        /// </summary>
        public Collection<QBAccountList> PopulateAccountList(string QBFileName, bool inActiveFilter)
        {
            string strAcccountQuery = string.Empty;

            if (!inActiveFilter)
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBook("AccountQueryRq", QBFileName);
            }
            else
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBookForInactive("AccountQueryRq", QBFileName);
            }

            XmlDocument outputXMLDocForAccountList = new XmlDocument();

            // As in the date-range overload, an empty or null response returns the collection
            // unchanged and leaves XmlFileData alone.
            if (strAcccountQuery == string.Empty || strAcccountQuery == null)
            {
                return this;
            }

            // Parsing comes before the field assignment, so malformed XML throws while XmlFileData
            // still holds the previous response.
            outputXMLDocForAccountList.LoadXml(strAcccountQuery);

            this.XmlFileData = strAcccountQuery;


            //Gets the background worker that loads the lists
            BackgroundWorker bgWorkerforAccountList = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //To get the list of Account items from QuickBooks
            foreach (XmlNode outAccountNodeList in outputXMLDocForAccountList.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString()))
            {

                //Checking for CancellationPending property of the
                //item loader background worker
                if (!bgWorkerforAccountList.CancellationPending)
                {
                    // The per-account slot counter follows the same rule as in the first overload:
                    // it is shared by SalesTaxCodeRef and TaxLineInfoRet and starts again at 0 for
                    // each account.
                    int i = 0;
                    QBAccountList itemListTobePopulated = new QBAccountList();
                    foreach (XmlNode itemDetail in outAccountNodeList.ChildNodes)
                    {
                        if (itemDetail.Name.Equals(QBXmlAccountList.ListID.ToString()))
                        {
                            itemListTobePopulated.ListID = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Name.ToString()))
                        {
                            itemListTobePopulated.Name = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                        {
                            itemListTobePopulated.FullName = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.IsActive.ToString()))
                        {
                            itemListTobePopulated.IsActive = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.ParentRef.ToString()))
                        {
                            foreach (XmlNode parentref in itemDetail.ChildNodes)
                            {
                                if (parentref.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.ParentRefFullName = parentref.InnerText;
                                }
                            }
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Sublevel.ToString()))
                        {
                            itemListTobePopulated.SubLevel = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountNumber.ToString()))
                        {
                            itemListTobePopulated.AccountNumber = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountType.ToString()))
                        {
                            itemListTobePopulated.AccountType = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.BankNumber.ToString()))
                        {
                            itemListTobePopulated.BankNumber = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Desc.ToString()))
                        {
                            itemListTobePopulated.Desc = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Balance.ToString()))
                        {

                            itemListTobePopulated.Balance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TotalBalance.ToString()))
                        {

                            itemListTobePopulated.TotalBalance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.SpecialAccountType.ToString()))
                        {
                            itemListTobePopulated.SpecialAccountType = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeCreated.ToString()))
                        {
                            itemListTobePopulated.TimeCreated = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeModified.ToString()))
                        {
                            itemListTobePopulated.TimeModified = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode currencyrefdetail in itemDetail.ChildNodes)
                            {
                                if (currencyrefdetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.CurrencyRef = currencyrefdetail.InnerText;
                                }
                            }
                        }
                        // Sales tax values land at slot i of the record's SalesID and
                        // SalesRefFullName arrays; the write throws if those arrays are shorter
                        // than i + 1.
                        if (itemDetail.Name.Equals(QBXmlAccountList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode salestaxcoderef in itemDetail.ChildNodes)
                            {
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.ListID.ToString()))
                                {
                                    itemListTobePopulated.SalesID[i] = salestaxcoderef.InnerText;
                                }
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.SalesRefFullName[i] = salestaxcoderef.InnerText;
                                }

                            }
                            i++;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TaxLineInfoRet.ToString()))
                        {
                            foreach (XmlNode taxlineinforet in itemDetail.ChildNodes)
                            {
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                {
                                    foreach (XmlNode taxlineId in taxlineinforet.ChildNodes)
                                    {
                                        // As in the first overload, this test is always true, so
                                        // each child node of TaxLineID overwrites LineId[i].
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                        {
                                            itemListTobePopulated.LineId[i] = taxlineId.InnerText;
                                        }
                                    }
                                }
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                {
                                    foreach (XmlNode tasLinename in taxlineinforet.ChildNodes)
                                    {
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                        {
                                            itemListTobePopulated.LineName[i] = tasLinename.InnerText;
                                        }
                                    }
                                }

                            }
                            i++;
                        }
                    }
                    // Appended after any records already present; nothing in this overload clears
                    // the collection first.
                    base.Add(itemListTobePopulated);
                }
                else
                {
                    //If BackGroundWorker.CancellationPending is True Discriminates the 
                    //Whole Data available and returns null
                    return null;
                }
            }
            // A null return means a cancel was seen; a non-null return means every AccountRet was
            // read.
            return this;
        }

        /// <summary>
        /// Identical to the first PopulateAccountList overload except that ToDate is a DateTime, so
        /// a DateTime reaches the same-named date-range helpers.
        /// </summary>
        public Collection<QBAccountList> PopulateAccountList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string strAcccountQuery = string.Empty;

            if (!inActiveFilter)
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBookByDate("AccountQueryRq", QBFileName, FromDate, ToDate);
            }
            else
            {
                strAcccountQuery = QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("AccountQueryRq", QBFileName, FromDate, ToDate);
            }

            XmlDocument outputXMLDocForAccountList = new XmlDocument();
            // An empty or null response returns the collection unchanged, keeping records and
            // XmlFileData from earlier calls.
            if (strAcccountQuery == string.Empty || strAcccountQuery == null)
            {
                return this;
            }
            outputXMLDocForAccountList.LoadXml(strAcccountQuery);

            this.XmlFileData = strAcccountQuery;


            //Gets the background worker that loads the lists
            BackgroundWorker bgWorkerforAccountList = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            //To get the list of Account items from QuickBooks
            foreach (XmlNode outAccountNodeList in outputXMLDocForAccountList.GetElementsByTagName(QBXmlAccountList.AccountRet.ToString()))
            {

                //Checking for CancellationPending property of the
                //item loader background worker
                if (!bgWorkerforAccountList.CancellationPending)
                {
                    // The slot counter starts at 0 for each account, so array slots never carry
                    // over from one account to the next.
                    int i = 0;
                    QBAccountList itemListTobePopulated = new QBAccountList();
                    foreach (XmlNode itemDetail in outAccountNodeList.ChildNodes)
                    {
                        if (itemDetail.Name.Equals(QBXmlAccountList.ListID.ToString()))
                        {
                            itemListTobePopulated.ListID = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Name.ToString()))
                        {
                            itemListTobePopulated.Name = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                        {
                            itemListTobePopulated.FullName = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.IsActive.ToString()))
                        {
                            itemListTobePopulated.IsActive = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.ParentRef.ToString()))
                        {
                            foreach (XmlNode parentref in itemDetail.ChildNodes)
                            {
                                if (parentref.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.ParentRefFullName = parentref.InnerText;
                                }
                            }
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Sublevel.ToString()))
                        {
                            itemListTobePopulated.SubLevel = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountNumber.ToString()))
                        {
                            itemListTobePopulated.AccountNumber = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.AccountType.ToString()))
                        {
                            itemListTobePopulated.AccountType = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.BankNumber.ToString()))
                        {
                            itemListTobePopulated.BankNumber = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Desc.ToString()))
                        {
                            itemListTobePopulated.Desc = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.Balance.ToString()))
                        {

                            itemListTobePopulated.Balance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TotalBalance.ToString()))
                        {

                            itemListTobePopulated.TotalBalance = itemDetail.InnerText;

                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.SpecialAccountType.ToString()))
                        {
                            itemListTobePopulated.SpecialAccountType = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeCreated.ToString()))
                        {
                            itemListTobePopulated.TimeCreated = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TimeModified.ToString()))
                        {
                            itemListTobePopulated.TimeModified = itemDetail.InnerText;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode currencyrefdetail in itemDetail.ChildNodes)
                            {
                                if (currencyrefdetail.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.CurrencyRef = currencyrefdetail.InnerText;
                                }
                            }
                        }
                        // Writes to slot i of SalesID and SalesRefFullName, so the record's arrays
                        // must be long enough for the number of tax elements under the account.
                        if (itemDetail.Name.Equals(QBXmlAccountList.SalesTaxCodeRef.ToString()))
                        {
                            foreach (XmlNode salestaxcoderef in itemDetail.ChildNodes)
                            {
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.ListID.ToString()))
                                {
                                    itemListTobePopulated.SalesID[i] = salestaxcoderef.InnerText;
                                }
                                if (salestaxcoderef.Name.Equals(QBXmlAccountList.FullName.ToString()))
                                {
                                    itemListTobePopulated.SalesRefFullName[i] = salestaxcoderef.InnerText;
                                }

                            }
                            i++;
                        }
                        if (itemDetail.Name.Equals(QBXmlAccountList.TaxLineInfoRet.ToString()))
                        {
                            foreach (XmlNode taxlineinforet in itemDetail.ChildNodes)
                            {
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                {
                                    foreach (XmlNode taxlineId in taxlineinforet.ChildNodes)
                                    {
                                        // Always true inside this loop, so the last child node of
                                        // TaxLineID decides the value of LineId[i].
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineID.ToString()))
                                        {
                                            itemListTobePopulated.LineId[i] = taxlineId.InnerText;
                                        }
                                    }
                                }
                                if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                {
                                    foreach (XmlNode tasLinename in taxlineinforet.ChildNodes)
                                    {
                                        if (taxlineinforet.Name.Equals(QBXmlAccountList.TaxLineName.ToString()))
                                        {
                                            itemListTobePopulated.LineName[i] = tasLinename.InnerText;
                                        }
                                    }
                                }

                            }
                            i++;
                        }
                    }
                    // Reached only if no write above threw, so the collection never holds a
                    // half-read record from this overload.
                    base.Add(itemListTobePopulated);
                }
                else
                {
                    //If BackGroundWorker.CancellationPending is True Discriminates the 
                    //Whole Data available and returns null
                    return null;
                }
            }
            // On a cancel the method returns null instead of this, while the records added before
            // the cancel remain.
            return this;
        }

        /// <summary>
        /// Returns the last stored response: the initial empty string, the text kept by a
        /// PopulateAccountList call, or null once GetAllAccountList has parsed a response.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Raw response text for this instance, shared by all its methods. Each method overwrites
        /// it only after a non-empty response parses, so an empty response leaves the earlier value
        /// in place.
        /// </summary>
        private string XmlFileData = string.Empty;
        #endregion
    }
}
