/*
 * Turns a QuickBooks CreditMemo query response into CreditMemoList objects and appends them to
 * this collection. Each Populate or ModifiedPopulate overload passes a filter to QBCommonUtilities
 * under the request name "CreditMemoQueryRq", hands the returned XML to GetCreditMemoValuesFromXML
 * and returns this same collection. The parser copies header fields into scalar properties. It
 * copies detail lines and group lines into parallel lists on the CreditMemoList, and the
 * check...NullEntries helpers add null placeholders for absent elements. The raw response is kept
 * in XmlFileData for GetXmlFileData. Parsing and GetTxnLineIdList both read the cancel flag of a
 * background worker owned by the open TransactionImporter form, so that form must be open while
 * they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using DataProcessingBlocks;
using Streams;
using System.Globalization;


namespace Streams
{
    /// <summary>
    /// Holds the parsed credit memos as an ordered collection with one CreditMemoList per
    /// CreditMemoRet element. Every populate call appends to the items already present and never
    /// clears them, so calling two overloads on one instance returns the results of both queries
    /// together.
    /// </summary>
    public class QBCreditMemoListCollection : Collection<CreditMemoList>
    {
        #region Functions

        /// <summary>
        /// Keeps the raw XML text from the most recent non-empty response that
        /// GetCreditMemoValuesFromXML parsed or that GetTxnLineIdList loaded. Each of those calls
        /// overwrites it, and GetXmlFileData returns it as is.
        /// </summary>
        string XmlFileData = string.Empty;
        /// <summary>
        /// Read QuickBooks CreditMemo values from xml file
        /// </summary>
        public void GetCreditMemoValuesFromXML(string CreditMemoXmlList)
        {
            // Looks up the TransactionImporter form by name among the open forms and borrows its
            // item-loader worker so that a user cancel can stop the record loop.
            // Application.OpenForms returns null for a name that is not open, and the member
            // access would then throw, so this method depends on that form being open.
            BackgroundWorker ImportBackgroundWorker = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;

            // The document is loaded from the string argument and is emptied with RemoveAll after
            // every record has been read.
            XmlDocument QBCustomerMemoXmlDoc = new XmlDocument();
            CreditMemoList _CreditMemoList;
            // Reads the display name of the current Windows region once per call. All date fields
            // below are compared against the literal "United States" to choose between month-first
            // and day-first output.
            string datePat = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty response string skips all parsing, so the collection and XmlFileData keep
            // their previous contents.
            if (CreditMemoXmlList != string.Empty)
            {
                QBCustomerMemoXmlDoc.LoadXml(CreditMemoXmlList);
                XmlFileData = CreditMemoXmlList;
                // GetElementsByTagName searches the whole tree, so CreditMemoRet elements are
                // found at any depth. Each one becomes one CreditMemoList.
                XmlNodeList isNullNodeList = QBCustomerMemoXmlDoc.GetElementsByTagName(QBCreditMemoList.CreditMemoRet.ToString());
                foreach (XmlNode childNodes in isNullNodeList)
                {
                    // After a cancel is requested the loop keeps walking the remaining
                    // CreditMemoRet nodes but skips their bodies. Records already added stay in
                    // the collection, and no exception is raised.
                    if (!ImportBackgroundWorker.CancellationPending)
                    {
                        // DataExtRetCountLine is never incremented, so every header custom field
                        // is tagged with the TxnLineID at index 0, when there is one.
                        int DataExtRetCountLine = 0;
                        // These counters are increased as DataExtRet and group elements are met.
                        // They restart at zero for each credit memo.
                        int DataExtRetCount = 0;
                        int DataExtRetEntryCount = 0;
                        // A fresh object per record keeps one memo's line lists from mixing with
                        // the next one's, because every line-level value below is appended to a
                        // list on this object.
                        _CreditMemoList = new CreditMemoList();

                        // Each direct child of the CreditMemoRet is tested against every tag name
                        // in the chain of ifs below. The order of the children in the XML decides
                        // the order in which line lists are filled.
                        foreach (XmlNode node in childNodes.ChildNodes)
                        {
                            string nodeName = node.Name;
                            // The transaction ID is copied unchanged. Only the header branches
                            // write scalar properties, and a repeated element overwrites the
                            // earlier value.
                            if (nodeName.Equals(QBCreditMemoList.TxnID.ToString()))
                            {
                                _CreditMemoList.TxnID = node.InnerText;
                            }
                            // For reference elements such as CustomerRef only the FullName child
                            // is copied. Any other child of the reference is ignored.
                            if (nodeName.Equals(QBCreditMemoList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.CustomerRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.ClassRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.ARAccountRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.TemplateRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            // Convert.ToDateTime parses with the current culture. A value it
                            // accepts is written back in the format chosen by the region check,
                            // and a value it rejects is stored as the raw text.
                            if (nodeName.Equals(QBCreditMemoList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(node.InnerText);
                                    // With the region named "United States" a parsed date becomes
                                    // MM/dd/yyyy. Any other region name gives dd/MM/yyyy, so the
                                    // same stored date can show its day and month in either order
                                    // depending on the machine's region setting.
                                    if (datePat == "United States")
                                        _CreditMemoList.TxnDate = date.ToString("MM/dd/yyyy");
                                    else
                                        _CreditMemoList.TxnDate = date.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    // Any parse exception is swallowed here, so a malformed date
                                    // never stops the import. The field simply keeps the text
                                    // exactly as QuickBooks sent it.
                                    _CreditMemoList.TxnDate = node.InnerText;
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.RefNumber.ToString()))
                            {
                                _CreditMemoList.RefNumber = node.InnerText;
                            }
                            // Only Addr1, Addr2, City, State, PostalCode and Country are copied
                            // from the billing address. Other children of BillAddress are ignored.
                            if (nodeName.Equals(QBCreditMemoList.BillAddress.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Addr1.ToString()))
                                    {
                                        _CreditMemoList.Addr1 = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Addr2.ToString()))
                                    {
                                        _CreditMemoList.Addr2 = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.City.ToString()))
                                    {
                                        _CreditMemoList.City = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.State.ToString()))
                                    {
                                        _CreditMemoList.State = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.PostalCode.ToString()))
                                    {
                                        _CreditMemoList.PostalCode = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Country.ToString()))
                                    {
                                        _CreditMemoList.Country = childNodes_1.InnerText;
                                    }
                                }
                            }
                            // The same address tags are matched again here but written to the
                            // Ship-prefixed properties, so billing and shipping values never share
                            // a field.
                            if (nodeName.Equals(QBCreditMemoList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Addr1.ToString()))
                                    {
                                        _CreditMemoList.ShipAddr1 = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Addr2.ToString()))
                                    {
                                        _CreditMemoList.ShipAddr2 = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.City.ToString()))
                                    {
                                        _CreditMemoList.ShipCity = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.State.ToString()))
                                    {
                                        _CreditMemoList.ShipState = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.PostalCode.ToString()))
                                    {
                                        _CreditMemoList.ShipPostalCode = childNodes_1.InnerText;
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Country.ToString()))
                                    {
                                        _CreditMemoList.ShipCountry = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.IsPending.ToString()))
                            {
                                _CreditMemoList.IsPending = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.PONumber.ToString()))
                            {
                                _CreditMemoList.PONumber = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.TermsRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.TermsRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            // The due date follows the same parse, reformat and raw-text fallback
                            // as TxnDate.
                            if (nodeName.Equals(QBCreditMemoList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(node.InnerText);
                                    if (datePat == "United States")
                                        _CreditMemoList.DueDate = date.ToString("MM/dd/yyyy");
                                    else
                                        _CreditMemoList.DueDate = date.ToString("dd/MM/yyyy");
                                }
                                catch { _CreditMemoList.DueDate = node.InnerText; }
                                
                            }
                            // The FullName match for the sales rep is tested against the name
                            // taken from QBSalesReceiptList rather than QBCreditMemoList.
                            if (nodeName.Equals(QBCreditMemoList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBSalesReceiptList.FullName.ToString()))
                                    {
                                        _CreditMemoList.SalesRepRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.FOB.ToString()))
                            {
                                _CreditMemoList.FOB = node.InnerText;
                            }
                            // The ship date uses the same region-based formatting and keeps the
                            // raw text when parsing fails.
                            if (nodeName.Equals(QBCreditMemoList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(node.InnerText);
                                    if (datePat == "United States")
                                        _CreditMemoList.ShipDate = date.ToString("MM/dd/yyyy");
                                    else
                                        _CreditMemoList.ShipDate = date.ToString("dd/MM/yyyy");
                                }
                                catch { _CreditMemoList.ShipDate = node.InnerText; }
                            }
                            if (nodeName.Equals(QBCreditMemoList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.ShipMethodRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.ItemSalesTaxRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.SalesTaxPercentage.ToString()))
                            {
                                _CreditMemoList.SalesTaxPercentage = node.InnerText;
                            }
                            // Amounts are parsed with the invariant culture, so a dot is always
                            // the decimal separator whatever the machine locale. For example
                            // "1234.50" becomes 1234.50. There is no try block around this call,
                            // so text that is not a number throws out of the whole method.
                            if (nodeName.Equals(QBCreditMemoList.TotalAmount.ToString()))
                            {
                                _CreditMemoList.TotalAmount = Convert.ToDecimal(node.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBCreditMemoList.CreditRemaining.ToString()))
                            {
                                _CreditMemoList.CreditRemaining = Convert.ToDecimal(node.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBCreditMemoList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.CurrencyRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            // The exchange rate and the remaining credit in home currency are
                            // parsed the same way as the amounts above and also have no fallback.
                            if (nodeName.Equals(QBCreditMemoList.ExchangeRate.ToString()))
                            {
                                _CreditMemoList.ExchangeRate = Convert.ToDecimal(node.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBCreditMemoList.CreditRemainingInHomeCurrency.ToString()))
                            {
                                _CreditMemoList.CreditRemainingInHomeCurrency = Convert.ToDecimal(node.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBCreditMemoList.Memo.ToString()))
                            {
                                _CreditMemoList.Memo = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.CustomerMsgRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.IsToBePrinted.ToString()))
                            {
                                _CreditMemoList.IsToBePrinted = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.IsToBeEmailed.ToString()))
                            {
                                _CreditMemoList.IsToBeEmailed = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.IsTaxIncluded.ToString()))
                            {
                                _CreditMemoList.IsTaxIncluded = node.InnerText;
                            }
                            if (nodeName.Equals(QBCreditMemoList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                    {
                                        _CreditMemoList.CustomerSalesTaxCodeRefFullName = childNodes_1.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBCreditMemoList.Other.ToString()))
                            {
                                _CreditMemoList.Other = node.InnerText;
                            }

                            // A LinkedTxn element writes its TxnID child into a single property.
                            // When a memo has several LinkedTxn elements, each assignment
                            // overwrites the one before, so the last one in document order is
                            // kept.
                            if (nodeName.Equals(QBCreditMemoList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.TxnID.ToString()))
                                    {
                                        _CreditMemoList.LinkedTxnID = childNodes_1.InnerText;
                                    }
                                }
                            }

                            // Header Datext
                            if (nodeName.Equals(QBCreditMemoList.DataExtRet.ToString()))
                            {
                                // A header custom field is stored as its name joined by "|" to a
                                // line ID. If no detail line has been parsed yet, the line ID part
                                // is empty, so a field named Color becomes "Color|".
                                if (!String.IsNullOrEmpty(node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    _CreditMemoList.DataExtName.Add(node.SelectSingleNode("./DataExtName").InnerText + "|" + (_CreditMemoList.TxnLineID.Count > DataExtRetCountLine ? _CreditMemoList.TxnLineID[DataExtRetCountLine] : string.Empty));
                                    // A value is added only when its text is non-empty, and a name
                                    // is added only when its own text is non-empty. The
                                    // DataExtName and DataExtValue lists can therefore hold
                                    // different numbers of entries.
                                    if (!String.IsNullOrEmpty(node.SelectSingleNode("./DataExtValue").InnerText))
                                        _CreditMemoList.DataExtValue.Add(node.SelectSingleNode("./DataExtValue").InnerText + "|" + (_CreditMemoList.TxnLineID.Count > DataExtRetCountLine ? _CreditMemoList.TxnLineID[DataExtRetCountLine] : string.Empty));
                                }
                                DataExtRetCount++;
                            }


                            // Each CreditMemoLineRet is one detail line. Its values are appended
                            // to the parallel line lists, so position i in TxnLineID,
                            // ItemRefFullName, Desc, Quantity and the other line lists describes
                            // the i-th line of the memo.
                            if (nodeName.Equals(QBCreditMemoList.CreditMemoLineRet.ToString()))
                            {
                                // The placeholders are added before the children are read, so a
                                // line with no Desc still takes one slot in Desc and later lines
                                // keep their positions in that list.
                                checkNullEntries(node, ref _CreditMemoList);
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.TxnLineID.ToString()))
                                    {
                                        // A line ID longer than 36 characters is cut to its first
                                        // 36 and trimmed. For a 40-character ID, Remove(36, 4)
                                        // drops the last four characters. IDs of 36 characters or
                                        // fewer are stored unchanged.
                                        if (childNodes_1.InnerText.Length > 36)
                                        {
                                            _CreditMemoList.TxnLineID.Add(childNodes_1.InnerText.Remove(36, childNodes_1.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            _CreditMemoList.TxnLineID.Add(childNodes_1.InnerText);
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                            {
                                                // An item full name longer than 59 characters is cut
                                                // to its first 59 and trimmed. A 70-character name
                                                // loses its final 11 characters.
                                                if (childNodes_2.InnerText.Length > 59)
                                                {
                                                    _CreditMemoList.ItemRefFullName.Add(childNodes_2.InnerText.Remove(59, childNodes_2.InnerText.Length - 59).Trim());
                                                }
                                                else
                                                {

                                                    _CreditMemoList.ItemRefFullName.Add(childNodes_2.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Desc.ToString()))
                                    {
                                        _CreditMemoList.Desc.Add(childNodes_1.InnerText);
                                    }
                                    // Quantity, Rate and Amount use invariant-culture parsing
                                    // inside an empty catch. A value that fails to parse adds
                                    // nothing to its list, and the import continues with the next
                                    // element.
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Quantity.ToString()))
                                    {
                                        try { _CreditMemoList.Quantity.Add(Convert.ToDecimal(childNodes_1.InnerText, CultureInfo.InvariantCulture)); }
                                        catch { }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.UnitOfMeasure.ToString()))
                                    {
                                        _CreditMemoList.UOM.Add(childNodes_1.InnerText);
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Rate.ToString()))
                                    {
                                        try { _CreditMemoList.Rate.Add(Convert.ToDecimal(childNodes_1.InnerText, CultureInfo.InvariantCulture)); }
                                        catch { }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Amount.ToString()))
                                    {
                                        try { _CreditMemoList.Amount.Add(Convert.ToDecimal(childNodes_1.InnerText, CultureInfo.InvariantCulture)); }
                                        catch { }
                                    }
                                    // Inventory site, site location, serial number and lot number
                                    // are appended in the same way as the other line fields, one
                                    // entry per matching element.
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                            {
                                                _CreditMemoList.InventorySiteRefFullName.Add(childNodes_2.InnerText);
                                            }
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                _CreditMemoList.InventorySiteLocationRef.Add(childNodes_2.InnerText);
                                            }
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.SerialNumber.ToString()))
                                    {
                                        _CreditMemoList.SerialNumber.Add(childNodes_1.InnerText);
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.LotNumber.ToString()))
                                    {
                                        _CreditMemoList.LotNumber.Add(childNodes_1.InnerText);
                                    }
                                    // A line's service date gets the same region-based formatting
                                    // as the header dates, and its raw text is added when the
                                    // parse fails.
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime date = Convert.ToDateTime(childNodes_1.InnerText);
                                            if (datePat == "United States")
                                                _CreditMemoList.ServiceDate.Add(date.ToString("MM/dd/yyyy"));
                                            else
                                                _CreditMemoList.ServiceDate.Add(date.ToString("dd/MM/yyyy"));
                                        }
                                        catch
                                        {
                                            _CreditMemoList.ServiceDate.Add(childNodes_1.InnerText);
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                            {
                                                _CreditMemoList.SalesTaxCodeRefFullName.Add(childNodes_2.InnerText);
                                            }
                                        }
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Other1.ToString()))
                                    {
                                        _CreditMemoList.Other1.Add(childNodes_1.InnerText);
                                    }
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.Other2.ToString()))
                                    {
                                        _CreditMemoList.Other2.Add(childNodes_1.InnerText);
                                    }
                                    // Line Datext
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.DataExtRet.ToString()))
                                    {
                                        // A line custom field is tagged with the last entry in
                                        // TxnLineID. That entry is this line's ID when its
                                        // TxnLineID element came first, or the null placeholder
                                        // from checkNullEntries when the line has none. Joining a
                                        // string with null gives an empty part, so the stored text
                                        // is "Name|".
                                        if (!String.IsNullOrEmpty(childNodes_1.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Header and line custom fields share the DataExtName
                                            // and DataExtValue lists. The text after the "|" is
                                            // the only thing that ties an entry to a particular
                                            // line.
                                            _CreditMemoList.DataExtName.Add(childNodes_1.SelectSingleNode("./DataExtName").InnerText + "|" + _CreditMemoList.TxnLineID[_CreditMemoList.TxnLineID.Count - 1]);
                                            if (!String.IsNullOrEmpty(childNodes_1.SelectSingleNode("./DataExtValue").InnerText))
                                                _CreditMemoList.DataExtValue.Add(childNodes_1.SelectSingleNode("./DataExtValue").InnerText + "|" + _CreditMemoList.TxnLineID[_CreditMemoList.TxnLineID.Count - 1]);
                                        }
                                        DataExtRetCount++;
                                    }

                                }
                            }
                            // A CreditMemoLineGroupRet holds a group item with its own ID and item
                            // reference plus nested CreditMemoLineRet elements. The nested lines
                            // fill the GroupLine-prefixed lists, which stay separate from the
                            // detail-line lists above.
                            if (nodeName.Equals(QBCreditMemoList.CreditMemoLineGroupRet.ToString()))
                            {
                                // Both counters start at zero for every group. LinegroupCount1 is
                                // the one that tells the first nested line apart from the later
                                // ones.
                                int LinegroupCount = 0;
                                int LinegroupCount1 = 0;
                                foreach (XmlNode childNodes_1 in node.ChildNodes)
                                {
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.TxnLineID.ToString()))
                                    {
                                        // Group IDs use the same 36-character limit as detail line
                                        // IDs.
                                        if (childNodes_1.InnerText.Length > 36)
                                        {
                                            _CreditMemoList.GroupTxnLineID.Add(childNodes_1.InnerText.Remove(36, childNodes_1.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            _CreditMemoList.GroupTxnLineID.Add(childNodes_1.InnerText);
                                        }
                                    }
                                    // The group's item name goes into GroupItemRefFullName once,
                                    // from the FullName child of ItemGroupRef.
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                            {
                                                _CreditMemoList.GroupItemRefFullName.Add(childNodes_2.InnerText);
                                            }
                                        }
                                    }
                                    // Each line nested in a group is read here. checkNullEntries
                                    // is not called for it, so a nested line adds nothing to the
                                    // detail-line lists.
                                    if (childNodes_1.Name.Equals(QBCreditMemoList.CreditMemoLineRet.ToString()))
                                    {
                                        // For every nested line after the first, a null is added
                                        // to both group-level lists. A group with three lines
                                        // therefore leaves GroupTxnLineID as the group ID followed
                                        // by two nulls, which matches the three entries of
                                        // GroupLineTxnLineID, provided the group's own TxnLineID
                                        // precedes its lines.
                                        if (LinegroupCount1 != 0)
                                        {
                                            checkGroupNullEntries(childNodes_1, ref _CreditMemoList);
                                        }
                                        LinegroupCount1 += 1;
                                        // Null placeholders go into the GroupLine lists for
                                        // elements this nested line lacks, so each GroupLine list
                                        // gains one slot per nested line.
                                        checkGroupLineNullEntries(childNodes_1, ref _CreditMemoList);
                                        foreach (XmlNode childNodes_2 in childNodes_1.ChildNodes)
                                        {
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.TxnLineID.ToString()))
                                            {
                                                if (childNodes_2.InnerText.Length > 36)
                                                {
                                                    // Nested line IDs use the same 36-character limit,
                                                    // but their item names are stored without the
                                                    // 59-character limit that detail lines get.
                                                    _CreditMemoList.GroupLineTxnLineID.Add(childNodes_2.InnerText.Remove(36, childNodes_2.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    _CreditMemoList.GroupLineTxnLineID.Add(childNodes_2.InnerText);
                                                }
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode childNodes_3 in childNodes_2.ChildNodes)
                                                {
                                                    if (childNodes_3.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        _CreditMemoList.GroupLineItemRefFullName.Add(childNodes_3.InnerText);
                                                    }
                                                }
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Desc.ToString()))
                                            {
                                                _CreditMemoList.GroupLineDesc.Add(childNodes_2.InnerText);
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Quantity.ToString()))
                                            {
                                                // Numeric group-line values follow the detail-line
                                                // rule: a failed parse adds nothing to the list.
                                                try { _CreditMemoList.GroupLineQuantity.Add(Convert.ToDecimal(childNodes_2.InnerText, CultureInfo.InvariantCulture)); }
                                                catch { }
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.UnitOfMeasure.ToString()))
                                            {
                                                _CreditMemoList.GroupLineUOM.Add(childNodes_2.InnerText);
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Rate.ToString()))
                                            {
                                                try { _CreditMemoList.GroupLineRate.Add(Convert.ToDecimal(childNodes_2.InnerText, CultureInfo.InvariantCulture)); }
                                                catch { }
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Amount.ToString()))
                                            {
                                                try { _CreditMemoList.GroupLineAmount.Add(Convert.ToDecimal(childNodes_2.InnerText, CultureInfo.InvariantCulture)); }
                                                catch { }
                                            }
                                            // Group-line service dates use the same region-based
                                            // formatting and raw-text fallback.
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime date = Convert.ToDateTime(childNodes_2.InnerText);
                                                    if (datePat == "United States")
                                                        _CreditMemoList.GroupLineServiceDate.Add(date.ToString("MM/dd/yyyy"));
                                                    else
                                                        _CreditMemoList.GroupLineServiceDate.Add(date.ToString("dd/MM/yyyy"));
                                                }
                                                catch
                                                {
                                                    _CreditMemoList.GroupLineServiceDate.Add(childNodes_2.InnerText);
                                                }
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Other1.ToString()))
                                            {
                                                _CreditMemoList.GroupLineOther1.Add(childNodes_2.InnerText);
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.Other2.ToString()))
                                            {
                                                _CreditMemoList.GroupLineOther2.Add(childNodes_2.InnerText);
                                            }
                                            if (childNodes_2.Name.Equals(QBCreditMemoList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode childNodes_3 in childNodes_2.ChildNodes)
                                                {
                                                    if (childNodes_3.Name.Equals(QBCreditMemoList.FullName.ToString()))
                                                    {
                                                        _CreditMemoList.GroupLineSalesTaxCodeRefFullName.Add(childNodes_3.InnerText);
                                                    }
                                                }
                                            }

                                        }
                                        LinegroupCount += 1;
                                    }
                                }
                                DataExtRetEntryCount = DataExtRetEntryCount + 1;
                            }
                        }
                        // The record is added even when it has no lines, so a CreditMemoRet with
                        // only header elements still produces one entry.
                        Add(_CreditMemoList);
                    }
                }
                // Clearing the document after the loop drops the parsed tree. XmlFileData still
                // holds the text.
                QBCustomerMemoXmlDoc.RemoveAll();
            }
        }

        /// <summary>
        /// Adds one null to GroupTxnLineID and one to GroupItemRefFullName whatever the node holds.
        /// The caller runs it for each nested group line except the first, so the two group-level
        /// lists grow in step with the GroupLine lists.
        /// </summary>
        private void checkGroupNullEntries(XmlNode childNode, ref CreditMemoList creditMemoList)
        {
            creditMemoList.GroupTxnLineID.Add(null);
            creditMemoList.GroupItemRefFullName.Add(null);
        }
        /// <summary>
        /// Adds a null to each GroupLine list whose element is not a direct child of this nested
        /// line. Together with the values read afterwards, every GroupLine list gets one entry per
        /// line as long as the element was present and its value parsed. Unlike checkNullEntries it
        /// does not cover inventory site, serial, lot or custom fields, because nested lines have
        /// no lists for them.
        /// </summary>
        private void checkGroupLineNullEntries(XmlNode childNode, ref CreditMemoList creditMemoList)
        {
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.TxnLineID.ToString()) == null)
                creditMemoList.GroupLineTxnLineID.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.ItemRef.ToString()) == null)
                creditMemoList.GroupLineItemRefFullName.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Desc.ToString()) == null)
                creditMemoList.GroupLineDesc.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Quantity.ToString()) == null)
                creditMemoList.GroupLineQuantity.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.UnitOfMeasure.ToString()) == null)
                creditMemoList.GroupLineUOM.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Rate.ToString()) == null)
                creditMemoList.GroupLineRate.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Amount.ToString()) == null)
                creditMemoList.GroupLineAmount.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.ServiceDate.ToString()) == null)
                creditMemoList.GroupLineServiceDate.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.SalesTaxCodeRef.ToString()) == null)
                creditMemoList.GroupLineSalesTaxCodeRefFullName.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Other1.ToString()) == null)
                creditMemoList.GroupLineOther1.Add(null);
            if (childNode.SelectSingleNode("./" + QBCreditMemoList.Other2.ToString()) == null)
                creditMemoList.GroupLineOther2.Add(null);
        }

        /// <summary>
        /// Adds a null to every detail-line list whose element is not a direct child of this
        /// CreditMemoLineRet, using a relative XPath for each tag. A line holding only ItemRef and
        /// Amount gets nulls in TxnLineID, Desc, Quantity, UOM, Rate and the remaining lists.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref CreditMemoList creditMemoList)
        {
            if (node.SelectSingleNode("./" + QBCreditMemoList.TxnLineID.ToString()) == null)
                creditMemoList.TxnLineID.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.ItemRef.ToString()) == null)
                creditMemoList.ItemRefFullName.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Desc.ToString()) == null)
                creditMemoList.Desc.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Quantity.ToString()) == null)
                creditMemoList.Quantity.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.UnitOfMeasure.ToString()) == null)
                creditMemoList.UOM.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Rate.ToString()) == null)
                creditMemoList.Rate.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Amount.ToString()) == null)
                creditMemoList.Amount.Add(null);

            if (node.SelectSingleNode("./" + QBCreditMemoList.InventorySiteRef.ToString()) == null)
                creditMemoList.InventorySiteRefFullName.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.SerialNumber.ToString()) == null)
                creditMemoList.SerialNumber.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.LotNumber.ToString()) == null)
                creditMemoList.LotNumber.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.ServiceDate.ToString()) == null)
                creditMemoList.ServiceDate.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.SalesTaxCodeRef.ToString()) == null)
                creditMemoList.SalesTaxCodeRefFullName.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Other1.ToString()) == null)
                creditMemoList.Other1.Add(null);
            if (node.SelectSingleNode("./" + QBCreditMemoList.Other2.ToString()) == null)
                creditMemoList.Other2.Add(null);
            // A line without custom fields adds null to both DataExtName and DataExtValue, so
            // those shared lists hold a slot for such a line next to any tagged header and line
            // entries.
            if (node.SelectSingleNode("./" + QBCreditMemoList.DataExtRet.ToString()) == null)
            {
                creditMemoList.DataExtName.Add(null);
                creditMemoList.DataExtValue.Add(null);
            }
        }

        /// <summary>
        /// Get List of Transaction from QuickBooks
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Same query by date range as the overload above but with no entity filter. The response
        /// is parsed into this collection, which is then returned.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Sends the query through ModifiedGetListFromQuickBook, with the end of the range given as
        /// a string, and applies the entity filter.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Variant of the Modified query with both ends of the range given as DateTime values, plus
        /// the entity filter.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Modified query with a string end value and no entity filter. The response is appended to
        /// this collection.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Modified query with two DateTime values and no entity filter.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Queries by entity filter alone, with no date or reference-number range, and appends
        /// every returned memo.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBookEntityFilter("CreditMemoQueryRq", QBFileName, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Queries by a range of reference numbers, passed as strings, together with the entity
        /// filter.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Reference-number range query with no entity filter.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Combines a date range, a reference-number range and the entity filter in one request.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Requests credit memos with only the company file name as input, then parses whatever the
        /// call returns.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }
        /// <summary>
        /// Date range and reference-number range together, with no entity filter.
        /// </summary>
        public Collection<CreditMemoList> PopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.GetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Modified query that passes a date range, a reference-number range and the entity filter.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }

        /// <summary>
        /// Modified query with a date range and a reference-number range and no entity filter.
        /// </summary>
        public Collection<CreditMemoList> ModifiedPopulateCreditMemoList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string strXMLOutput = string.Empty;
            strXMLOutput = QBCommonUtilities.ModifiedGetListFromQuickBook("CreditMemoQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetCreditMemoValuesFromXML(strXMLOutput);
            return this;
        }
        /// <summary> 
        /// Get TxnLinId List from QuickBooks for a particular transaction
        /// </summary>
        /// <param name="QBFileName">Quickbook Company file name</param>
        /// <param name="TxnId">TxnID</param>
        /// <returns>List<string></returns>
        public List<string> GetTxnLineIdList(string QBFileName, string TxnId)
        {
            // Gathers the TxnLineID of every detail line in the response. Group lines are not
            // included, because only direct CreditMemoLineRet children of each CreditMemoRet are
            // visited.
            List<string> TxnLineId = new List<string>();
            string strXMLResult = string.Empty;
            // The transaction ID is passed to GetAllListFromQuickBook together with the CreditMemo
            // request name. The reply is loaded without an empty-string check, unlike the main
            // parser.
            strXMLResult = QBCommonUtilities.GetAllListFromQuickBook("CreditMemoQueryRq", QBFileName, TxnId);
            XmlDocument QBSalesRecedisptXMLDoc = new XmlDocument();
            QBSalesRecedisptXMLDoc.LoadXml(strXMLResult);
            // This overwrites the response kept from an earlier parse, so GetXmlFileData
            // afterwards returns this per-transaction reply.
            XmlFileData = strXMLResult;
            XmlNodeList SalesOrderNodeList = QBSalesRecedisptXMLDoc.GetElementsByTagName(QBCreditMemoList.CreditMemoRet.ToString());
            // The worker lookup has the same requirement as in GetCreditMemoValuesFromXML: the
            // TransactionImporter form must be open.
            BackgroundWorker ImportBackgroundWorker = ((TransactionImporter.TransactionImporter)(Application.OpenForms["TransactionImporter"])).backgroundWorkerQBItemLoader;
            foreach (XmlNode childnodes in SalesOrderNodeList)
            {
                if (!ImportBackgroundWorker.CancellationPending)
                {
                    foreach (XmlNode innerChildnodes in childnodes.ChildNodes)
                    {
                        if (innerChildnodes.Name.Equals(QBCreditMemoList.CreditMemoLineRet.ToString()))
                        {
                            foreach (XmlNode optionalNode in innerChildnodes.ChildNodes)
                            {
                                if (optionalNode.Name.Equals(QBCreditMemoList.TxnLineID.ToString()))
                                {
                                    // IDs are added exactly as received, without the 36-character
                                    // cut applied during full parsing, so a long ID here can
                                    // differ from the stored one.
                                    TxnLineId.Add(optionalNode.InnerText);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A pending cancel returns null instead of a partial list, so callers must
                    // test for null before using the result.
                    return null;
                }
            }
            // When no CreditMemoRet or no detail line is found, the result is an empty list rather
            // than null.
            return TxnLineId;
        }

        /// <summary>
        /// Returns the last raw response kept by either reader, or an empty string if neither has
        /// stored anything yet.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        #endregion
    }
}
