/*
 * Reads the XML text of a check query response into CheckList records held in this collection.
 * Each PopulateCheckList, ModifiedPopulateCheckList or PopulateCheckListEntityFilter overload gets
 * a CheckQueryRq response from QBCommonUtilities under its own mix of file, date, reference-number
 * and entity filters. It passes that text to GetCheckValuesFromXML and returns this same
 * collection. The parser walks each CheckRet element, copies header fields into scalar properties
 * and appends expense, item and item-group lines to parallel lists, with a null-fill helper run
 * per line to keep those lists index-aligned. It polls the importer form's background worker for a
 * cancel request, keeps the last parsed XML text for GetXmlFileData, and never clears the
 * collection, so repeated calls append.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
namespace Streams
{
    // The collection class that holds CheckList objects.
    public class QBCheckListCollection : System.Collections.ObjectModel.Collection<CheckList>
    {
        /// <summary>
        /// Starts empty and is overwritten only by a call whose response is non-empty and loads as
        /// XML. An empty response leaves the text from an earlier call in place, so GetXmlFileData
        /// can return XML from a previous query.
        /// </summary>
        string XmlFileData = string.Empty;
        /// <summary>
        /// Parses the acknowledgment xml and populate the CheckList collection object.
        /// </summary> 
        public void GetCheckValuesFromXML(string CheckXmlList)
        {
            //Get BackGroundWorker object
            System.ComponentModel.BackgroundWorker QBItemCheckLoadWorkerGetList = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            //.NET is changing the m/dd/yyyy to dd/mm/yyyy when we use dateTime parse method in Turkish region.
            //To overcome this issue, we have using InvariantCulture in earlier version. But this time we have allowed only US.
            //While adding other country, we have to add proper code to fix this issue.
            string CurrentRegion = string.Empty;
            // The region name is read once per call and is only compared, when dates are formatted
            // below, to the exact text "United States"; any other name, for example "Canada",
            // selects the day-first format.
            CurrentRegion = RegionInfo.CurrentRegion.DisplayName;
            // One document serves the whole call. It is emptied with RemoveAll after the last
            // CheckRet has been read.
            XmlDocument xmldocument = new XmlDocument();
            // An empty response does nothing here: no record is added and XmlFileData is not
            // touched. A null string is not equal to the empty string, so null does not take this
            // shortcut and is passed on to LoadXml.
            if (CheckXmlList != string.Empty)
            {
                // LoadXml throws on malformed text before XmlFileData is assigned, so the stored
                // text only ever holds XML that loaded.
                xmldocument.LoadXml(CheckXmlList);
                XmlFileData = CheckXmlList;
                // GetElementsByTagName finds CheckRet elements at any depth and returns them in
                // document order, so records are added in the order the response lists them.
                foreach (XmlNode chknode in xmldocument.GetElementsByTagName(DataProcessingBlocks.QBCheckList.CheckRet.ToString()))
                {
                    // The worker comes from the form that is looked up by name as
                    // "TransactionImporter" at the start of the method. That lookup runs before
                    // the empty-string test, so the form must be open whenever this method is
                    // called, even for an empty response. A cancel request does not leave the
                    // loop: each later CheckRet is still visited but skipped, so none of them is
                    // added. A check that is already being read when the request arrives is
                    // finished and added.
                    if (!QBItemCheckLoadWorkerGetList.CancellationPending)
                    {
                        // Per-check tallies, reset for every CheckRet and incremented as data
                        // extension, expense line, item line and item group nodes are met further
                        // down.
                        int chkdataext = 0;
                        int chkexpenselist = 0;
                        int chkitemlist = 0;
                        int chkitemgp = 0;
                        // A new record is built for each check and is added only after all of its
                        // children are read. If a conversion throws partway through, this check is
                        // left out, along with every check after it.
                        CheckList checkList = new CheckList();
                        // The tests below are separate ifs, not else-ifs, so each direct child is
                        // compared with every name. A header element that appears twice overwrites
                        // the value from its first occurrence, while line-level elements append to
                        // their lists.
                        foreach (XmlNode childNode in chknode.ChildNodes)
                        {
                            // Only direct children of CheckRet reach these tests. A TxnID nested
                            // inside LinkedTxn or a line element is handled in its own branch and
                            // never sets the check's TxnID.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.TxnID.ToString()))
                            {
                                checkList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.AccountRef.ToString()))
                            {
                                // Only the FullName child of the account reference is kept. Other
                                // children of AccountRef are ignored, and an AccountRef without
                                // FullName leaves AccountFullName unset.
                                foreach (XmlNode accountNode in childNode.ChildNodes)
                                {
                                    if (accountNode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                    {
                                        checkList.AccountFullName = accountNode.InnerText;
                                    }
                                }
                            }
                            // The payee reference is read the same way: only its FullName child is
                            // copied, to PayeeEntityFullName.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.PayeeEntityRef.ToString()))
                            {
                                foreach (XmlNode PayeeEntityRefNode in childNode.ChildNodes)
                                {
                                    if (PayeeEntityRefNode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                    {
                                        checkList.PayeeEntityFullName = PayeeEntityRefNode.InnerText;
                                    }
                                }
                            }
                            // The reference number is stored exactly as the response gives it,
                            // with no trimming or numeric conversion.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.RefNumber.ToString()))
                            {
                                checkList.RefNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.TxnDate.ToString()))
                            {
                                // The try covers only the date conversion and formatting. If the
                                // date text cannot be parsed, the raw text is stored instead and
                                // the rest of the check is still read.
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture, so how
                                    // an ambiguous day/month text is read depends on the machine's
                                    // regional settings.
                                    DateTime txndate = Convert.ToDateTime(childNode.InnerText);
                                    // In a custom format string, "/" stands for the current
                                    // culture's date separator, so both branches can print another
                                    // separator, such as a dot, on machines set up that way. Both
                                    // branches pad the month and day to two digits and the year to
                                    // four. The only difference is the order of the month and day
                                    // fields.
                                    if (CurrentRegion == "United States")
                                    {
                                        checkList.TxnDate = txndate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        checkList.TxnDate = txndate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // TxnDate can therefore hold either the reformatted date or
                                    // the unchanged response text. Anything that reads it must
                                    // accept both forms.
                                    checkList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.Amount.ToString()))
                            {
                                // Convert.ToDecimal uses the invariant culture and throws on text it
                                // cannot parse. The exception is not caught here, so one bad
                                // amount stops the whole parse. Records already added stay in the
                                // collection.
                                checkList.Amount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // For the currency reference, only the FullName child is copied, to
                            // CurrencyFullName.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode currencyNode in childNode.ChildNodes)
                                {
                                    if (currencyNode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                    {
                                        checkList.CurrencyFullName = currencyNode.InnerText;
                                    }
                                }
                            }
                            // Parsed like Amount, with the invariant culture: a dot is the decimal
                            // point, and text that cannot be converted throws uncaught, which
                            // stops the parse.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.ExchangeRate.ToString()))
                            {
                                checkList.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Same conversion rule as Amount and ExchangeRate. The value is taken
                            // as given and is not checked against Amount times ExchangeRate.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.AmountInHomeCurrency.ToString()))
                            {
                                checkList.AmountInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The header Memo is a single string. The Memo of an expense line goes
                            // to ExpMemo in the branch below, because only this check's direct
                            // children are tested here.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.Memo.ToString()))
                            {
                                checkList.Memo = childNode.InnerText;
                            }
                            // Addr1 through Addr5 each map to their own property. Any other child
                            // of Address is ignored, and a missing line leaves its property unset.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.Address.ToString()))
                            {
                                foreach (XmlNode address in childNode.ChildNodes)
                                {
                                    if (address.Name.Equals(DataProcessingBlocks.QBCheckList.Addr1.ToString()))
                                    {
                                        checkList.Address1 = address.InnerText;
                                    }
                                    if (address.Name.Equals(DataProcessingBlocks.QBCheckList.Addr2.ToString()))
                                    {
                                        checkList.Address2 = address.InnerText;
                                    }
                                    if (address.Name.Equals(DataProcessingBlocks.QBCheckList.Addr3.ToString()))
                                    {
                                        checkList.Address3 = address.InnerText;
                                    }
                                    if (address.Name.Equals(DataProcessingBlocks.QBCheckList.Addr4.ToString()))
                                    {
                                        checkList.Address4 = address.InnerText;
                                    }
                                    if (address.Name.Equals(DataProcessingBlocks.QBCheckList.Addr5.ToString()))
                                    {
                                        checkList.Address5 = address.InnerText;
                                    }
                                }
                            }
                            // IsToBePrinted and IsTaxIncluded are kept as the response text, for
                            // example "true", and are not converted to bool.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.IsToBePrinted.ToString()))
                            {
                                checkList.IsToBePrinted = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.IsTaxIncluded.ToString()))
                            {
                                checkList.IsTaxIncluded = childNode.InnerText;
                            }
                            // Only one linked transaction is held. When a check has several
                            // LinkedTxn elements, each one overwrites LinkedTxnID and
                            // LinkedRefNumber, so the values come from the last one in document
                            // order.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode linkTxn in childNode.ChildNodes)
                                {
                                    if (linkTxn.Name.Equals(DataProcessingBlocks.QBCheckList.TxnID.ToString()))
                                    {
                                        checkList.LinkedTxnID = linkTxn.InnerText;
                                    }
                                    if (linkTxn.Name.Equals(DataProcessingBlocks.QBCheckList.RefNumber.ToString()))
                                    {
                                        checkList.LinkedRefNumber = linkTxn.InnerText;
                                    }
                                }
                            }
                            // The name is taken from the QBBillList enum here, but an enum's
                            // ToString returns the member name, so this tests for the same
                            // ExpenseLineRet text as a QBCheckList member of that name would.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBBillList.ExpenseLineRet.ToString()))
                            {
                                // For each child this line lacks, a null is appended first; the
                                // loop below then appends one value for each child the line has.
                                // If each child appears at most once, every Exp list grows by
                                // exactly one entry per line, and index i refers to the i-th
                                // expense line. For example, with two lines where only the first
                                // has a Memo, ExpMemo ends as [that memo, null].
                                checkExpNullEntries(childNode, ref checkList);
                                foreach (XmlNode explineNode in childNode.ChildNodes)
                                {
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.TxnLineID.ToString()))
                                    {
                                        // A line ID longer than 36 characters keeps only its first
                                        // 36 characters, and then leading and trailing whitespace
                                        // is trimmed. A 40-character ID therefore comes back with
                                        // 36 characters or fewer. IDs of 36 characters or fewer
                                        // are stored as they are, without trimming.
                                        if (explineNode.InnerText.Length > 36)
                                            checkList.ExpTxnLineID.Add(explineNode.InnerText.Remove(36, explineNode.InnerText.Length - 36).Trim());
                                        else
                                            checkList.ExpTxnLineID.Add(explineNode.InnerText);
                                    }
                                    // The helper adds a null only when the whole AccountRef
                                    // element is missing. An AccountRef that has no FullName child
                                    // therefore adds nothing to ExpAccountfullName, so the
                                    // alignment above relies on every reference carrying a
                                    // FullName.
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.AccountRef.ToString()))
                                    {
                                        foreach (XmlNode accountnode in explineNode.ChildNodes)
                                        {
                                            if (accountnode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ExpAccountfullName.Add(accountnode.InnerText);
                                            }
                                        }
                                    }
                                    // This Amount shares its element name with the check's Amount.
                                    // Because only children of this expense line are tested here,
                                    // it goes to ExpAmount and never overwrites checkList.Amount.
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.Amount.ToString()))
                                    {
                                        // ExpAmount receives nulls from the helper as well as
                                        // decimals here. Text that cannot be converted throws
                                        // uncaught, as for the header Amount.
                                        checkList.ExpAmount.Add(Convert.ToDecimal(explineNode.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.Memo.ToString()))
                                    {
                                        checkList.ExpMemo.Add(explineNode.InnerText);
                                    }
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode customernode in explineNode.ChildNodes)
                                        {
                                            if (customernode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ExpCustomerFullName.Add(customernode.InnerText);
                                            }
                                        }
                                    }
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode classnode in explineNode.ChildNodes)
                                        {
                                            if (classnode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ExpClassName.Add(classnode.InnerText);
                                            }
                                        }
                                    }
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode saletaxnode in explineNode.ChildNodes)
                                        {
                                            if (saletaxnode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ExpSalesTaxCodefullName.Add(saletaxnode.InnerText);
                                            }
                                        }
                                    }
                                    // Billable status is stored as the response text, with no
                                    // check against a set of allowed values.
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.BillableStatus.ToString()))
                                    {
                                        checkList.ExpBillableStatus.Add(explineNode.InnerText);
                                    }
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode salesrepnode in explineNode.ChildNodes)
                                        {
                                            if (salesrepnode.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ExpSalesRepRefFullName.Add(salesrepnode.InnerText);
                                            }
                                        }
                                    }
                                    // DataExtName and DataExtValue are one pair of lists for the
                                    // whole check. Header, expense, item, group and group-line
                                    // extensions are all appended to them in the order they are
                                    // met.
                                    if (explineNode.Name.Equals(DataProcessingBlocks.QBCheckList.DataExtRet.ToString()))
                                    {
                                        // SelectSingleNode returns null when the child is absent,
                                        // and reading InnerText from that null would throw. Each
                                        // DataExtRet must therefore have a DataExtName child, and
                                        // also a DataExtValue child whenever the name is
                                        // non-empty.
                                        if (!String.IsNullOrEmpty(explineNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            checkList.DataExtName.Add(explineNode.SelectSingleNode("./DataExtName").InnerText);
                                            // A value is appended only under a non-empty name and
                                            // only when the value itself is non-empty. A name
                                            // whose value is empty therefore adds a name but no
                                            // value, and DataExtValue can end up shorter than
                                            // DataExtName.
                                            if (!(String.IsNullOrEmpty(explineNode.SelectSingleNode("./DataExtValue").InnerText)))
                                                checkList.DataExtValue.Add(explineNode.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        // The tally is incremented even when the name is empty and
                                        // nothing was appended.
                                        chkdataext++;
                                    }
                                }
                                chkexpenselist++;
                            }
                            // This branch handles item lines placed directly under the check. Item
                            // lines nested in an ItemGroupLineRet are handled separately and fill
                            // the GroupLine lists instead.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.ItemLineRet.ToString()))
                            {
                                // Uses the same alignment scheme as expense lines. Index i across
                                // ItemTxnLineID, ItemFullName, Quantity, Cost, ItemAmount and the
                                // other item lists describes the i-th item line that is outside
                                // any group.
                                checkNullEntries(childNode, ref checkList);
                                foreach (XmlNode itemChildNode in childNode.ChildNodes)
                                {
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.TxnLineID.ToString()))
                                    {
                                        // Uses the same 36-character limit and trimming rule as
                                        // expense line IDs.
                                        if (itemChildNode.InnerText.Length > 36)
                                            checkList.ItemTxnLineID.Add(itemChildNode.InnerText.Remove(36, itemChildNode.InnerText.Length - 36).Trim());
                                        else
                                            checkList.ItemTxnLineID.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode itemFullnameNode in itemChildNode.ChildNodes)
                                        {
                                            // The name comes from QBBillList.FullName, which as an
                                            // enum member name gives the same FullName text that
                                            // the other branches test for.
                                            if (itemFullnameNode.Name.Equals(DataProcessingBlocks.QBBillList.FullName.ToString()))
                                            {
                                                checkList.ItemFullName.Add(itemFullnameNode.InnerText);
                                            }
                                        }
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.SerialNumber.ToString()))
                                    {
                                        checkList.SerialNumber.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.LotNumber.ToString()))
                                    {
                                        checkList.LotNumber.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.Desc.ToString()))
                                    {
                                        checkList.Desc.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.Quantity.ToString()))
                                    {
                                        // Quantity, Cost and the line Amount are parsed with the
                                        // invariant culture, so a comma in the text is not read as
                                        // a decimal point. Text that cannot be converted throws
                                        // uncaught and stops the parse.
                                        checkList.Quantity.Add(Convert.ToDecimal(itemChildNode.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.UnitOfMeasure.ToString()))
                                    {
                                        checkList.UOM.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.Cost.ToString()))
                                    {
                                        checkList.Cost.Add(Convert.ToDecimal(itemChildNode.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    // The item line's Amount goes to ItemAmount. The check header
                                    // Amount is untouched because only children of this line are
                                    // tested here.
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.Amount.ToString()))
                                    {
                                        checkList.ItemAmount.Add(Convert.ToDecimal(itemChildNode.InnerText, CultureInfo.InvariantCulture));
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.CustomerRef.ToString()))
                                    {
                                        foreach (XmlNode itemCustomerName in itemChildNode.ChildNodes)
                                        {
                                            if (itemCustomerName.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ItemCustomerFullName.Add(itemCustomerName.InnerText);
                                            }
                                        }
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode itemClassName in itemChildNode.ChildNodes)
                                        {
                                            if (itemClassName.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ItemClassFullName.Add(itemClassName.InnerText);
                                            }
                                        }
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode itemSalesTax in itemChildNode.ChildNodes)
                                        {
                                            if (itemSalesTax.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ItemSalesTaxCodeFullName.Add(itemSalesTax.InnerText);
                                            }
                                        }
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.BillableStatus.ToString()))
                                    {
                                        checkList.ItemBillableStatus.Add(itemChildNode.InnerText);
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()))
                                    {
                                        foreach (XmlNode itemSalesRepRef in itemChildNode.ChildNodes)
                                        {
                                            if (itemSalesRepRef.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ItemSalesRepRefFullName.Add(itemSalesRepRef.InnerText);
                                            }
                                        }
                                    }
                                    if (itemChildNode.Name.Equals(DataProcessingBlocks.QBCheckList.DataExtRet.ToString()))
                                    {
                                        if (!String.IsNullOrEmpty(itemChildNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            checkList.DataExtName.Add(itemChildNode.SelectSingleNode("./DataExtName").InnerText);
                                            if (!(String.IsNullOrEmpty(itemChildNode.SelectSingleNode("./DataExtValue").InnerText)))
                                                checkList.DataExtValue.Add(itemChildNode.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        chkdataext++;
                                    }
                                }
                                chkitemlist++;
                            }
                            // A DataExtRet directly under CheckRet has no null-fill step. It adds
                            // to the shared pair only when it is present, and unlike the
                            // line-level cases it adds no null when absent.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.DataExtRet.ToString()))
                            {
                                if (!String.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    checkList.DataExtName.Add(childNode.SelectSingleNode("./DataExtName").InnerText);
                                    if (!(String.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText)))
                                        checkList.DataExtValue.Add(childNode.SelectSingleNode("./DataExtValue").InnerText);
                                }
                                chkdataext++;
                            }
                            // An item group adds its own line ID to GroupTxnLineID and its
                            // ItemGroupRef name to ItemGroupFullName, with no null-fill for
                            // either. Its nested ItemLineRet children feed the separate GroupLine
                            // lists.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBCheckList.ItemGroupLineRet.ToString()))
                            {
                                // Counts the nested item lines of this one group only; it is reset
                                // for each group.
                                int chkitemline = 0;
                                foreach (XmlNode itemchildnode in childNode.ChildNodes)
                                {
                                    if (itemchildnode.Name.Equals(DataProcessingBlocks.QBCheckList.TxnLineID.ToString()))
                                    {
                                        // Uses the same 36-character limit and trimming rule as
                                        // the other line IDs.
                                        if (itemchildnode.InnerText.Length > 36)
                                            checkList.GroupTxnLineID.Add(itemchildnode.InnerText.Remove(36, itemchildnode.InnerText.Length - 36).Trim());
                                        else
                                            checkList.GroupTxnLineID.Add(itemchildnode.InnerText);
                                    }
                                    if (itemchildnode.Name.Equals(DataProcessingBlocks.QBCheckList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode itemgroupref in itemchildnode.ChildNodes)
                                        {
                                            if (itemgroupref.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                            {
                                                checkList.ItemGroupFullName.Add(itemgroupref.InnerText);
                                            }
                                        }
                                    }
                                    // A DataExtRet on the group itself has no null-fill either, so
                                    // a group without one adds nothing to the shared pair.
                                    if (itemchildnode.Name.Equals(DataProcessingBlocks.QBCheckList.DataExtRet.ToString()))
                                    {
                                        if (!String.IsNullOrEmpty(itemchildnode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            checkList.DataExtName.Add(itemchildnode.SelectSingleNode("./DataExtName").InnerText);
                                            if (!(String.IsNullOrEmpty(itemchildnode.SelectSingleNode("./DataExtValue").InnerText)))
                                                checkList.DataExtValue.Add(itemchildnode.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        chkdataext++;
                                    }
                                    if (itemchildnode.Name.Equals(DataProcessingBlocks.QBCheckList.ItemLineRet.ToString()))
                                    {
                                        // Appends nulls for the children this nested line lacks,
                                        // so that the GroupLine lists, shared by every group of
                                        // the check, grow by one entry per nested line.
                                        checkGroupLineNullEntries(itemchildnode, ref checkList);
                                        foreach (XmlNode itemgroupline in itemchildnode.ChildNodes)
                                        {
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.TxnLineID.ToString()))
                                            {
                                                // Uses the same 36-character limit and trimming rule
                                                // as the other line IDs.
                                                if (itemgroupline.InnerText.Length > 36)
                                                    checkList.GroupLineTxnLineID.Add(itemgroupline.InnerText.Remove(36, itemgroupline.InnerText.Length - 36).Trim());
                                                else
                                                    checkList.GroupLineTxnLineID.Add(itemgroupline.InnerText);
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.ItemRef.ToString()))
                                            {
                                                // Enumerating an XmlNode directly walks its child
                                                // nodes, which is the same set the other branches
                                                // reach through ChildNodes.
                                                foreach (XmlNode itemgrouplinefullname in itemgroupline)
                                                {
                                                    if (itemgrouplinefullname.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                                    {
                                                        checkList.GroupLineItemFullName.Add(itemgrouplinefullname.InnerText);
                                                    }
                                                }
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.Desc.ToString()))
                                            {
                                                checkList.GroupLineDesc.Add(itemgroupline.InnerText);
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.Quantity.ToString()))
                                            {
                                                checkList.GroupLineQuantity.Add(Convert.ToDecimal(itemgroupline.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.UnitOfMeasure.ToString()))
                                            {
                                                checkList.GroupLineUOM.Add(itemgroupline.InnerText);
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.Cost.ToString()))
                                            {
                                                checkList.GroupLineCost.Add(Convert.ToDecimal(itemgroupline.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.Amount.ToString()))
                                            {
                                                checkList.GroupLineAmount.Add(Convert.ToDecimal(itemgroupline.InnerText, CultureInfo.InvariantCulture));
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.CustomerRef.ToString()))
                                            {
                                                foreach (XmlNode itemgrouplinecustomer in itemgroupline.ChildNodes)
                                                {
                                                    if (itemgrouplinecustomer.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                                    {
                                                        checkList.GroupLineCustomerFullName.Add(itemgrouplinecustomer.InnerText);
                                                    }
                                                }
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode itemgrouplineclass in itemgroupline.ChildNodes)
                                                {
                                                    // QBBillList.FullName gives the same FullName text
                                                    // as the QBCheckList member, because enum ToString
                                                    // returns the member name.
                                                    if (itemgrouplineclass.Name.Equals(DataProcessingBlocks.QBBillList.FullName.ToString()))
                                                    {
                                                        checkList.GroupLineClassFullName.Add(itemgrouplineclass.InnerText);
                                                    }
                                                }
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode itemgrouplinesalestax in itemgroupline.ChildNodes)
                                                {
                                                    if (itemgrouplinesalestax.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                                    {
                                                        checkList.GroupLineSalesTaxCodeFullName.Add(itemgrouplinesalestax.InnerText);
                                                    }
                                                }
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.BillableStatus.ToString()))
                                            {
                                                checkList.GroupLineBillableStatus.Add(itemgroupline.InnerText);
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()))
                                            {
                                                foreach (XmlNode grouplinesalesrepref in itemgroupline.ChildNodes)
                                                {
                                                    if (grouplinesalesrepref.Name.Equals(DataProcessingBlocks.QBCheckList.FullName.ToString()))
                                                    {
                                                        checkList.GroupLineSalesRepRefFullName.Add(grouplinesalesrepref.InnerText);
                                                    }
                                                }
                                            }
                                            if (itemgroupline.Name.Equals(DataProcessingBlocks.QBCheckList.DataExtRet.ToString()))
                                            {
                                                if (!String.IsNullOrEmpty(itemgroupline.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    checkList.DataExtName.Add(itemgroupline.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!(String.IsNullOrEmpty(itemgroupline.SelectSingleNode("./DataExtValue").InnerText)))
                                                        checkList.DataExtValue.Add(itemgroupline.SelectSingleNode("./DataExtValue").InnerText);
                                                }
                                                chkdataext++;
                                            }
                                        }
                                        // Counted once per nested item line, whether or not any of
                                        // its children matched a known name.
                                        chkitemline++;
                                    }
                                }
                                // GroupLineCount gets one entry per group, in group order, so the
                                // flat GroupLine lists can be split back by group. For example,
                                // groups with 2 and 3 nested lines give [2, 3]: entries 0 and 1 of
                                // each GroupLine list belong to the first group, and entries 2 to
                                // 4 to the second.
                                checkList.GroupLineCount.Add(chkitemline);
                                chkitemgp++;
                            }
                        }
                        // Collection<T>.Add appends at the end and does not compare TxnID. The
                        // same check read twice, for example by two populate calls on one
                        // instance, appears twice.
                        Add(checkList);
                    }
                }
                // Drops the parsed nodes from the local document once every CheckRet has been
                // visited. This line is not reached if a conversion throws earlier.
                xmldocument.RemoveAll();
            }
        }
        /// <summary>
        /// Appends a null to each GroupLine list whose child element is missing from one nested
        /// ItemLineRet. When the line has no DataExtRet, it also appends one null to both
        /// DataExtName and DataExtValue. It only adds entries and never removes or replaces any.
        /// </summary>
        void checkGroupLineNullEntries(XmlNode childNode, ref CheckList checkList)
        {
            // The "./" prefix limits the search to direct children of the line. An element with
            // the same name deeper inside, such as a FullName under a reference, does not count as
            // present.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.TxnLineID.ToString()) == null)
                checkList.GroupLineTxnLineID.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.ItemRef.ToString()) == null)
                checkList.GroupLineItemFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Desc.ToString()) == null)
                checkList.GroupLineDesc.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Quantity.ToString()) == null)
                checkList.GroupLineQuantity.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.UnitOfMeasure.ToString()) == null)
                checkList.GroupLineUOM.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Cost.ToString()) == null)
                checkList.GroupLineCost.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Amount.ToString()) == null)
                checkList.GroupLineAmount.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.CustomerRef.ToString()) == null)
                checkList.GroupLineCustomerFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.ClassRef.ToString()) == null)
                checkList.GroupLineClassFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()) == null)
                checkList.GroupLineSalesTaxCodeFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.BillableStatus.ToString()) == null)
                checkList.GroupLineBillableStatus.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()) == null)
                checkList.GroupLineSalesRepRefFullName.Add(null);
            // A line without an extension still takes one slot in each shared list. A line that
            // has one takes a slot only through the parsing branch, under that branch's non-empty
            // rules.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.DataExtRet.ToString()) == null)
            {
                checkList.DataExtName.Add(null);
                checkList.DataExtValue.Add(null);
            }

        }
        /// <summary>
        /// Appends a null to each plain item-line list whose child element is missing from one
        /// ItemLineRet directly under the check. When the line has no DataExtRet, it also appends a
        /// null to both DataExtName and DataExtValue. The parsing loop that runs after it supplies
        /// the values for the children that are present.
        /// </summary>
        void checkNullEntries(XmlNode node, ref CheckList checkList)
        {
            // Each test looks only at direct children, so a line that has, for example, an ItemRef
            // but no Quantity adds a null only to Quantity.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.TxnLineID.ToString()) == null)
                checkList.ItemTxnLineID.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.ItemRef.ToString()) == null)
                checkList.ItemFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SerialNumber.ToString()) == null)
                checkList.SerialNumber.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.LotNumber.ToString()) == null)
                checkList.LotNumber.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Desc.ToString()) == null)
                checkList.Desc.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Quantity.ToString()) == null)
                checkList.Quantity.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.UnitOfMeasure.ToString()) == null)
                checkList.UOM.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Cost.ToString()) == null)
                checkList.Cost.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Amount.ToString()) == null)
                checkList.ItemAmount.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.CustomerRef.ToString()) == null)
                checkList.ItemCustomerFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.ClassRef.ToString()) == null)
                checkList.ItemClassFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()) == null)
                checkList.ItemSalesTaxCodeFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.BillableStatus.ToString()) == null)
                checkList.ItemBillableStatus.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()) == null)
                checkList.ItemSalesRepRefFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.DataExtRet.ToString()) == null)
            {
                checkList.DataExtName.Add(null);
                checkList.DataExtValue.Add(null);
            }
        }
        /// <summary>
        /// Appends a null to each expense-line list whose child element is missing from one
        /// ExpenseLineRet. When the line has no DataExtRet, it also appends a null to both
        /// DataExtName and DataExtValue. Together with the parsing loop, this keeps one entry per
        /// expense line in every Exp list.
        /// </summary>
        void checkExpNullEntries(XmlNode node, ref CheckList checkList)
        {
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.TxnLineID.ToString()) == null)
                checkList.ExpTxnLineID.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.AccountRef.ToString()) == null)
                checkList.ExpAccountfullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Amount.ToString()) == null)
                checkList.ExpAmount.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.Memo.ToString()) == null)
                checkList.ExpMemo.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.CustomerRef.ToString()) == null)
                checkList.ExpCustomerFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.ClassRef.ToString()) == null)
                checkList.ExpClassName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesTaxCodeRef.ToString()) == null)
                checkList.ExpSalesTaxCodefullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.BillableStatus.ToString()) == null)
                checkList.ExpBillableStatus.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.SalesRepRef.ToString()) == null)
                checkList.ExpSalesRepRefFullName.Add(null);
            // The data extension pair is handled the same way as in the two other null-fill
            // helpers, so every line kind adds the same kind of placeholder to the shared pair.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBCheckList.DataExtRet.ToString()) == null)
            {
                checkList.DataExtName.Add(null);
                checkList.DataExtValue.Add(null);
            }
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="entityFilter"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // Sends a CheckQueryRq through GetListFromQuickBookEntityFilter with the file name and
            // entity filter only, with no date or reference-number range.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("CheckQueryRq", QBFileName, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            // Returns this instance, not a new collection. Records from earlier populate calls on
            // the same instance are still in it, ahead of the new ones.
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="entityFilter"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, DateTime FromDate,
              DateTime ToDate, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // Same request, narrowed by a from and to date in addition to the entity filter.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, DateTime FromDate,
              DateTime ToDate)
        {
            string CheckXmlList = string.Empty;
            // Date range only, with no entity filter.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }

        /// <summary>
        /// In this overload and the one below that also takes a string ToDate, the end of the range
        /// is a string. It is passed through unchanged to ModifiedGetListFromQuickBook alongside
        /// the DateTime start.
        /// </summary>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
             string ToDate, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // The reply is parsed into this collection exactly as for the unmodified overloads.
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// The same call with both range ends as DateTime values, plus the entity filter.
        /// </summary>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
            DateTime ToDate, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// String end of range, no entity filter.
        /// </summary>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
             string ToDate)
        {
            string CheckXmlList = string.Empty;
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Both range ends are DateTime, with no entity filter. Like every overload, it adds to
        /// whatever the collection already holds.
        /// </summary>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
            DateTime ToDate)
        {
            string CheckXmlList = string.Empty;
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <param name="entityFilter"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // Narrows the request by a from and to reference number, both passed as strings, plus
            // the entity filter.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string CheckXmlList = string.Empty;
            // Reference-number range only.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <param name="entityFilter"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, DateTime FromDate,
                    DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // Combines the date range, the reference-number range and the entity filter in one
            // request.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName)
        {
            string CheckXmlList = string.Empty;
            // Only the file name is given, so the request carries none of the date, reference or
            // entity filters.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> PopulateCheckList(string QBFileName, DateTime FromDate,
           DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string CheckXmlList = string.Empty;
            // Date and reference-number ranges, with no entity filter.
            CheckXmlList = QBCommonUtilities.GetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <param name="entityFilter"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
                    DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string CheckXmlList = string.Empty;
            // The Modified variant with date range, reference-number range and entity filter.
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }
        /// <summary>
        /// Populates the CheckList QBCollection object which represents the list of Check
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns>CheckList Collection</returns>
        public System.Collections.ObjectModel.Collection<CheckList> ModifiedPopulateCheckList(string QBFileName, DateTime FromDate,
           DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string CheckXmlList = string.Empty;
            // The Modified variant with date and reference-number ranges and no entity filter.
            CheckXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("CheckQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCheckValuesFromXML(CheckXmlList);
            return this;
        }

        /// <summary>
        /// Returns the XML text of the last non-empty response that loaded, or an empty string if
        /// none has. It sends no new query.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
    }
}
