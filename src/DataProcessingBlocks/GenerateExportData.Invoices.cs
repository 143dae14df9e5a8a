/*
 * Builds one flat DataTable from a collection of invoice objects. Each invoice holds single header
 * values plus parallel lists with one entry per line and per group line. For each invoice, a line
 * pass and then a group pass build rows that repeat the header values, so every row of that
 * invoice carries the same header copy. The line pass also turns the invoice's custom-field names
 * and values into extra columns. It creates them on demand in the same table that later invoices
 * keep writing to. Whenever a row is built for an invoice, that invoice's null text header fields
 * are set to empty strings on the input object itself.
 */
using Streams;
using System.Data;
using System.Linq;
using System.Web;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Security.Cryptography;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Flattens invoice collections into a single export table: one row per invoice line and one
    /// row per grouped-item line, each repeating its invoice's header fields.
    /// </summary>
    public partial class GenerateExportData
    {
        /// <summary>
        /// Turns off JIT optimization and inlining for this method only; the rows and columns it
        /// produces are the same either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public DataTable CreateInvoiceDataTable(QBInvoicesListCollection QbInvoiceListColl)
        {
            // Every fixed column is added by name alone, so each one is string-typed, and this
            // order is the export column order. Custom-field columns come after these, in the
            // order they are first met.
            var dataTable = new DataTable();
            // With no rows and no columns yet, this commits nothing. Every row added later stays
            // in the Added state, because the table is not committed again before it is returned.
            dataTable.AcceptChanges();
            // TxnID comes from the invoice's scalar TxnID and is the same on every row built for
            // one invoice. Together with TxnLineID or GroupLineTxnLineID, it identifies which
            // invoice and which line a row stands for.
            dataTable.Columns.Add("TxnID");
            dataTable.Columns.Add("TxnNumber");
            // This column is filled from the property CustomerFullName, and ClassRefFullName below
            // is filled from ClassFullName. Column names and property names differ here, so both
            // sides must be checked when either is renamed.
            dataTable.Columns.Add("CustomerRefFullName");
            dataTable.Columns.Add("ClassRefFullName");
            // ARAccountRefFullName and TemplateRefFullName are filled from ARAccountFullName and
            // TemplateFullName, header values that repeat on each row of the invoice.
            dataTable.Columns.Add("ARAccountRefFullName");
            dataTable.Columns.Add("TemplateRefFullName");
            // TxnDate is copied as the invoice holds it, with null becoming an empty string. No
            // date parsing or formatting happens here.
            dataTable.Columns.Add("TxnDate");
            dataTable.Columns.Add("RefNumber");
            // Addr1 to Country are the billing address parts. Each is taken from the invoice
            // property of the same name and normalized to an empty string when null.
            dataTable.Columns.Add("Addr1");
            dataTable.Columns.Add("Addr2");
            dataTable.Columns.Add("Addr3");
            dataTable.Columns.Add("Addr4");
            dataTable.Columns.Add("Addr5");
            dataTable.Columns.Add("City");
            dataTable.Columns.Add("State");
            dataTable.Columns.Add("PostalCode");
            dataTable.Columns.Add("Country");
            // ShipAddr1 is filled from the property shipAddr1, which starts with a lowercase
            // letter. ShipAddr2 to ShipCountry come from properties whose names match their
            // columns.
            dataTable.Columns.Add("ShipAddr1");
            dataTable.Columns.Add("ShipAddr2");
            dataTable.Columns.Add("ShipAddr3");
            dataTable.Columns.Add("ShipAddr4");
            dataTable.Columns.Add("ShipAddr5");
            dataTable.Columns.Add("ShipCity");
            dataTable.Columns.Add("ShipState");
            dataTable.Columns.Add("ShipPostalCode");
            dataTable.Columns.Add("ShipCountry");
            // IsPending is filled from the property ISPending. This flag and the other Is columns
            // are written as the invoice holds them, with null becoming an empty string. No
            // conversion to a boolean happens here.
            dataTable.Columns.Add("IsPending");
            dataTable.Columns.Add("IsFinanceCharge");
            // PONumber, TermsFullName and DueDate are invoice-level values, repeated on every line
            // row and group row of that invoice.
            dataTable.Columns.Add("PONumber");
            dataTable.Columns.Add("TermsFullName");
            dataTable.Columns.Add("DueDate");
            dataTable.Columns.Add("SalesRepFullName");
            dataTable.Columns.Add("FOB");
            // This column name starts with a lowercase letter, unlike its neighbours. It is filled
            // from the property ShipDate, and the table keeps the lowercase name.
            dataTable.Columns.Add("shipDate");
            dataTable.Columns.Add("ShipMethodFullName");
            dataTable.Columns.Add("Memo");
            // ItemSalesTaxFullName and SalesTaxPercentage are header values. The percentage is
            // handled as text and gets the same empty-string substitution as the names.
            dataTable.Columns.Add("ItemSalesTaxFullName");
            dataTable.Columns.Add("SalesTaxPercentage");
            // AppliedAmount, BalanceRemaining, ExchangeRate and BalanceRemainingInHomeCurrency
            // appear identically on every row of an invoice. For example, an invoice with three
            // line rows and BalanceRemaining 100 adds up to 300 if this column is summed over all
            // rows.
            dataTable.Columns.Add("AppliedAmount");
            dataTable.Columns.Add("BalanceRemaining");
            // CurrencyFullName is text and is normalized to an empty string, unlike the exchange
            // rate beside it.
            dataTable.Columns.Add("CurrencyFullName");
            dataTable.Columns.Add("ExchangeRate");
            dataTable.Columns.Add("BalanceRemainingInHomeCurrency");
            dataTable.Columns.Add("IsPaid");
            // CustomerMsgFullName through IsTaxIncluded come from header properties of the same
            // names and repeat on every row of the invoice.
            dataTable.Columns.Add("CustomerMsgFullName");
            dataTable.Columns.Add("IsToBePrinted");
            dataTable.Columns.Add("IsToBeEmailed");
            dataTable.Columns.Add("IsTaxIncluded");
            // The column name spells Taxcode with a lowercase c, while the property it is filled
            // from is CustomerSalesTaxCodeFullName. This header tax code sits beside the per-line
            // SalesTaxCodeFullName column; they are two separate columns.
            dataTable.Columns.Add("CustomerSalesTaxcodeFullName");
            // SuggestedDiscountAmount is copied without substitution, while SuggestedDiscountDate
            // beside it is normalized to an empty string.
            dataTable.Columns.Add("SuggestedDiscountAmount");
            dataTable.Columns.Add("SuggestedDiscountDate");
            // LinkedTxnID is filled from the single header property LinkTxnID. It holds one value
            // per invoice, repeated on every row.
            dataTable.Columns.Add("LinkedTxnID");
            // TxnLineID through SalesTaxCodeFullName are the line columns. Only the line pass
            // writes them, each from entry c of a list on the invoice.
            dataTable.Columns.Add("TxnLineID");
            dataTable.Columns.Add("ItemRefFullName");
            dataTable.Columns.Add("Desc");
            dataTable.Columns.Add("Quantity");
            dataTable.Columns.Add("UOM");
            dataTable.Columns.Add("OverrideUOMFullName");
            dataTable.Columns.Add("Rate");
            // LineClassRefFullName comes from the per-line list ClassRefFullName, not from the
            // header ClassFullName that fills the ClassRefFullName column. The two column names
            // differ only by the Line prefix.
            dataTable.Columns.Add("LineClassRefFullName");
            dataTable.Columns.Add("Amount");
            // InventorySiteLocationRefFullName is filled from the list InventorySiteLocationRef,
            // whose name lacks the FullName suffix.
            dataTable.Columns.Add("InventorySiteRefFullName");
            dataTable.Columns.Add("InventorySiteLocationRefFullName");
            // SerialNumber and LotNumber are per-line values; a line without one gets an empty
            // string.
            dataTable.Columns.Add("SerialNumber");
            dataTable.Columns.Add("LotNumber");
            dataTable.Columns.Add("ServiceDate");
            dataTable.Columns.Add("SalesTaxCodeFullName");
            // Other is a single header value, while Other1 and Other2 vary by row. Line rows take
            // them from the lists Other1 and Other2, and group rows take them from LineOther1 and
            // LineOther2.
            dataTable.Columns.Add("Other");
            dataTable.Columns.Add("Other1");
            dataTable.Columns.Add("Other2");
            // GroupTxnLineID through IsPrintItemsInGroup are read at the same index as each group
            // line. A group with three lines therefore needs its group values repeated three times
            // in those lists, and they appear in three rows.
            dataTable.Columns.Add("GroupTxnLineID");
            dataTable.Columns.Add("GroupItemFullName");
            dataTable.Columns.Add("GroupDesc");
            dataTable.Columns.Add("GroupQuantity");
            dataTable.Columns.Add("GroupUOM");
            dataTable.Columns.Add("IsPrintItemsInGroup");
            // GroupLineTxnLineID through GroupLineSalesTaxCodeFullName hold the values of each
            // single line inside a group, one group row per entry.
            dataTable.Columns.Add("GroupLineTxnLineID");
            dataTable.Columns.Add("GroupLineItemFullName");
            dataTable.Columns.Add("GroupLineDesc");
            dataTable.Columns.Add("GroupLineQuantity");
            dataTable.Columns.Add("GroupLineUOM");
            // GroupLineOverrideUOM has no FullName suffix, unlike the line column
            // OverrideUOMFullName. It is filled from the list GroupLineOverrideUOM.
            dataTable.Columns.Add("GroupLineOverrideUOM");
            dataTable.Columns.Add("GroupLineClassRefFullName");
            dataTable.Columns.Add("GroupLineRate");
            dataTable.Columns.Add("GroupLineAmount");
            dataTable.Columns.Add("GroupLineServiceDate");
            dataTable.Columns.Add("GroupLineSalesTaxCodeFullName");
            // These are the last fixed columns. Custom-field columns created by the line pass are
            // appended after them, so the index of every fixed column stays the same whatever
            // fields appear.
            dataTable.Columns.Add("ItemGroupInventorySite");
            dataTable.Columns.Add("ItemGroupInventorySiteLocation");

            // Invoices come out in collection order: all of an invoice's line rows, then all of
            // its group rows. An empty collection gives a table with just the fixed columns and no
            // rows.
            foreach (InvoicesList qbInvoiceListRet in QbInvoiceListColl)
            {
                // c is the line index and id the group-line index. Both restart at 0 for each
                // invoice and rise once per pass, even on passes that add no row, so every
                // parallel list keeps the same position as the list the loop walks.
                int c = 0, id = 0;
                // TxnLineID drives this loop, and ItemFullName, Desc, Quantity, Rate, Amount and
                // the other line lists are read at the same index c. For example, if TxnLineID is
                // [L1, null, L3], two rows are added, and the L3 row takes index 2 of every line
                // list.
                for (int i = 0; i < qbInvoiceListRet.TxnLineID.Count; i++)
                {
                    // A null line ID adds no row, but c still advances after this block, so the
                    // next line still lines up with its own data.
                    if (qbInvoiceListRet.TxnLineID[i] != null)
                    {
                        // The new row starts with DBNull in every column and is not part of the
                        // table until Rows.Add at the end of this block. Nothing here catches
                        // exceptions, so an exception before then leaves the row out and ends the
                        // whole call.
                        DataRow dr = dataTable.NewRow();
                        // The chained assignment writes the empty-string substitute back onto the
                        // invoice object as well. After this method the caller's header fields are
                        // never null, and the group-row pass reads the normalized values.
                        dr["TxnID"] = qbInvoiceListRet.TxnID = qbInvoiceListRet.TxnID == null ? string.Empty : qbInvoiceListRet.TxnID;
                        // The substitution runs on every row, but only the first row built for an
                        // invoice can change the object; later rows read the empty string already
                        // stored. An invoice with no non-null line ID and no non-null group-line
                        // ID builds no rows, so its null fields stay null.
                        dr["TxnNumber"] = qbInvoiceListRet.TxnNumber = qbInvoiceListRet.TxnNumber == null ? string.Empty : qbInvoiceListRet.TxnNumber;
                        dr["CustomerRefFullName"] = qbInvoiceListRet.CustomerFullName = qbInvoiceListRet.CustomerFullName == null ? string.Empty : qbInvoiceListRet.CustomerFullName;
                        dr["ClassRefFullName"] = qbInvoiceListRet.ClassFullName = qbInvoiceListRet.ClassFullName == null ? string.Empty : qbInvoiceListRet.ClassFullName;
                        dr["ARAccountRefFullName"] = qbInvoiceListRet.ARAccountFullName = qbInvoiceListRet.ARAccountFullName == null ? string.Empty : qbInvoiceListRet.ARAccountFullName;
                        dr["TemplateRefFullName"] = qbInvoiceListRet.TemplateFullName = qbInvoiceListRet.TemplateFullName == null ? string.Empty : qbInvoiceListRet.TemplateFullName;
                        dr["TxnDate"] = qbInvoiceListRet.TxnDate = qbInvoiceListRet.TxnDate == null ? string.Empty : qbInvoiceListRet.TxnDate;
                        dr["RefNumber"] = qbInvoiceListRet.RefNumber = qbInvoiceListRet.RefNumber == null ? string.Empty : qbInvoiceListRet.RefNumber;
                        dr["Addr1"] = qbInvoiceListRet.Addr1 = qbInvoiceListRet.Addr1 == null ? string.Empty : qbInvoiceListRet.Addr1;
                        dr["Addr2"] = qbInvoiceListRet.Addr2 = qbInvoiceListRet.Addr2 == null ? string.Empty : qbInvoiceListRet.Addr2;
                        dr["Addr3"] = qbInvoiceListRet.Addr3 = qbInvoiceListRet.Addr3 == null ? string.Empty : qbInvoiceListRet.Addr3;
                        dr["Addr4"] = qbInvoiceListRet.Addr4 = qbInvoiceListRet.Addr4 == null ? string.Empty : qbInvoiceListRet.Addr4;
                        dr["Addr5"] = qbInvoiceListRet.Addr5 = qbInvoiceListRet.Addr5 == null ? string.Empty : qbInvoiceListRet.Addr5;
                        dr["City"] = qbInvoiceListRet.City = qbInvoiceListRet.City == null ? string.Empty : qbInvoiceListRet.City;
                        dr["State"] = qbInvoiceListRet.State = qbInvoiceListRet.State == null ? string.Empty : qbInvoiceListRet.State;
                        dr["PostalCode"] = qbInvoiceListRet.PostalCode = qbInvoiceListRet.PostalCode == null ? string.Empty : qbInvoiceListRet.PostalCode;
                        dr["Country"] = qbInvoiceListRet.Country = qbInvoiceListRet.Country == null ? string.Empty : qbInvoiceListRet.Country;
                        dr["ShipAddr1"] = qbInvoiceListRet.shipAddr1 = qbInvoiceListRet.shipAddr1 == null ? string.Empty : qbInvoiceListRet.shipAddr1;
                        dr["ShipAddr2"] = qbInvoiceListRet.ShipAddr2 = qbInvoiceListRet.ShipAddr2 == null ? string.Empty : qbInvoiceListRet.ShipAddr2;
                        dr["ShipAddr3"] = qbInvoiceListRet.ShipAddr3 = qbInvoiceListRet.ShipAddr3 == null ? string.Empty : qbInvoiceListRet.ShipAddr3;
                        dr["ShipAddr4"] = qbInvoiceListRet.ShipAddr4 = qbInvoiceListRet.ShipAddr4 == null ? string.Empty : qbInvoiceListRet.ShipAddr4;
                        dr["ShipAddr5"] = qbInvoiceListRet.ShipAddr5 = qbInvoiceListRet.ShipAddr5 == null ? string.Empty : qbInvoiceListRet.ShipAddr5;
                        dr["ShipCity"] = qbInvoiceListRet.ShipCity = qbInvoiceListRet.ShipCity == null ? string.Empty : qbInvoiceListRet.ShipCity;
                        dr["ShipState"] = qbInvoiceListRet.ShipState = qbInvoiceListRet.ShipState == null ? string.Empty : qbInvoiceListRet.ShipState;
                        dr["ShipPostalCode"] = qbInvoiceListRet.ShipPostalCode = qbInvoiceListRet.ShipPostalCode == null ? string.Empty : qbInvoiceListRet.ShipPostalCode;
                        dr["ShipCountry"] = qbInvoiceListRet.ShipCountry = qbInvoiceListRet.ShipCountry == null ? string.Empty : qbInvoiceListRet.ShipCountry;
                        dr["IsPending"] = qbInvoiceListRet.ISPending = qbInvoiceListRet.ISPending == null ? string.Empty : qbInvoiceListRet.ISPending;
                        dr["IsFinanceCharge"] = qbInvoiceListRet.IsFinanceCharge = qbInvoiceListRet.IsFinanceCharge == null ? string.Empty : qbInvoiceListRet.IsFinanceCharge;
                        dr["PONumber"] = qbInvoiceListRet.PONumber = qbInvoiceListRet.PONumber == null ? string.Empty : qbInvoiceListRet.PONumber;
                        dr["TermsFullName"] = qbInvoiceListRet.TermsFullName = qbInvoiceListRet.TermsFullName == null ? string.Empty : qbInvoiceListRet.TermsFullName;
                        // DueDate, like TxnDate, is copied as text with no date handling.
                        dr["DueDate"] = qbInvoiceListRet.DueDate = qbInvoiceListRet.DueDate == null ? string.Empty : qbInvoiceListRet.DueDate;
                        dr["SalesRepFullName"] = qbInvoiceListRet.SalesRepFullName = qbInvoiceListRet.SalesRepFullName == null ? string.Empty : qbInvoiceListRet.SalesRepFullName;
                        dr["FOB"] = qbInvoiceListRet.FOB = qbInvoiceListRet.FOB == null ? string.Empty : qbInvoiceListRet.FOB;
                        dr["shipDate"] = qbInvoiceListRet.ShipDate = qbInvoiceListRet.ShipDate == null ? string.Empty : qbInvoiceListRet.ShipDate;
                        dr["ShipMethodFullName"] = qbInvoiceListRet.ShipMethodFullName = qbInvoiceListRet.ShipMethodFullName == null ? string.Empty : qbInvoiceListRet.ShipMethodFullName;
                        dr["Memo"] = qbInvoiceListRet.Memo = qbInvoiceListRet.Memo == null ? string.Empty : qbInvoiceListRet.Memo;
                        dr["ItemSalesTaxFullName"] = qbInvoiceListRet.ItemSalesTaxFullName = qbInvoiceListRet.ItemSalesTaxFullName == null ? string.Empty : qbInvoiceListRet.ItemSalesTaxFullName;
                        dr["SalesTaxPercentage"] = qbInvoiceListRet.SalesTaxPercentage = qbInvoiceListRet.SalesTaxPercentage == null ? string.Empty : qbInvoiceListRet.SalesTaxPercentage;
                        // AppliedAmount, BalanceRemaining, ExchangeRate,
                        // BalanceRemainingInHomeCurrency and SuggestedDiscountAmount are copied as
                        // they stand, without the empty-string substitution used for the text
                        // fields.
                        dr["AppliedAmount"] = qbInvoiceListRet.AppliedAmount;
                        dr["BalanceRemaining"] = qbInvoiceListRet.BalanceRemaining;
                        dr["CurrencyFullName"] = qbInvoiceListRet.CurrencyFullName = qbInvoiceListRet.CurrencyFullName == null ? string.Empty : qbInvoiceListRet.CurrencyFullName;
                        dr["ExchangeRate"] = qbInvoiceListRet.ExchangeRate;
                        dr["BalanceRemainingInHomeCurrency"] = qbInvoiceListRet.BalanceRemainingInHomeCurrency;
                        // IsPaid is a header flag, so every row of an invoice shows the same paid
                        // state even though the rows stand for different lines.
                        dr["IsPaid"] = qbInvoiceListRet.IsPaid = qbInvoiceListRet.IsPaid == null ? string.Empty : qbInvoiceListRet.IsPaid;
                        dr["CustomerMsgFullName"] = qbInvoiceListRet.CustomerMsgFullName = qbInvoiceListRet.CustomerMsgFullName == null ? string.Empty : qbInvoiceListRet.CustomerMsgFullName;
                        dr["IsToBePrinted"] = qbInvoiceListRet.IsToBePrinted = qbInvoiceListRet.IsToBePrinted == null ? string.Empty : qbInvoiceListRet.IsToBePrinted;
                        dr["IsToBeEmailed"] = qbInvoiceListRet.IsToBeEmailed = qbInvoiceListRet.IsToBeEmailed == null ? string.Empty : qbInvoiceListRet.IsToBeEmailed;
                        dr["IsTaxIncluded"] = qbInvoiceListRet.IsTaxIncluded = qbInvoiceListRet.IsTaxIncluded == null ? string.Empty : qbInvoiceListRet.IsTaxIncluded;
                        dr["CustomerSalesTaxcodeFullName"] = qbInvoiceListRet.CustomerSalesTaxCodeFullName = qbInvoiceListRet.CustomerSalesTaxCodeFullName == null ? string.Empty : qbInvoiceListRet.CustomerSalesTaxCodeFullName;
                        dr["SuggestedDiscountAmount"] = qbInvoiceListRet.SuggestedDiscountAmount;
                        dr["SuggestedDiscountDate"] = qbInvoiceListRet.SuggestedDiscountDate = qbInvoiceListRet.SuggestedDiscountDate == null ? string.Empty : qbInvoiceListRet.SuggestedDiscountDate;
                        dr["LinkedTxnID"] = qbInvoiceListRet.LinkTxnID = qbInvoiceListRet.LinkTxnID == null ? string.Empty : qbInvoiceListRet.LinkTxnID;
                        // Other is the header value. The line-specific Other1 and Other2 are set
                        // later in this block, after the custom fields.
                        dr["Other"] = qbInvoiceListRet.Other = qbInvoiceListRet.Other == null ? string.Empty : qbInvoiceListRet.Other;
                        // ElementAtOrDefault returns null past the end of a list. A line list
                        // shorter than TxnLineID therefore gives an empty cell for the missing
                        // positions instead of throwing.
                        if (qbInvoiceListRet.TxnLineID.Count != 0 && qbInvoiceListRet.TxnLineID.ElementAtOrDefault(c) != null)
                        {
                            // At this point c always equals i, since both start at 0 and step once
                            // per pass. This therefore reads the same ID the loop just checked for
                            // null.
                            dr["TxnLineID"] = qbInvoiceListRet.TxnLineID[c];
                        }
                        else
                        {
                            dr["TxnLineID"] = (string.Empty);
                        }

                        // The Count test is evaluated first and short-circuits. Every list read
                        // here must itself be non-null, because reading Count on a null list
                        // throws NullReferenceException; the same holds for each list below.
                        if (qbInvoiceListRet.ItemFullName.Count != 0 && qbInvoiceListRet.ItemFullName.ElementAtOrDefault(c) != null)
                        {
                            dr["ItemRefFullName"] = qbInvoiceListRet.ItemFullName[c];
                        }
                        else
                        {
                            dr["ItemRefFullName"] = (string.Empty);
                        }
                        // For example, with TxnLineID [L1, L2] and Desc ["Bolt", null], the L1 row
                        // gets "Bolt" and the L2 row gets an empty string. With Desc ["Bolt"]
                        // alone, the L2 row also gets an empty string.
                        if (qbInvoiceListRet.Desc.Count != 0 && qbInvoiceListRet.Desc.ElementAtOrDefault(c) != null)
                        {
                            dr["Desc"] = qbInvoiceListRet.Desc[c];
                        }
                        else
                        {
                            dr["Desc"] = (string.Empty);
                        }
                        // Quantity is copied as stored, with no arithmetic. A missing or null
                        // entry gives an empty string, not zero.
                        if (qbInvoiceListRet.Quantity.Count != 0 && qbInvoiceListRet.Quantity.ElementAtOrDefault(c) != null)
                        {
                            dr["Quantity"] = qbInvoiceListRet.Quantity[c];
                        }
                        else
                        {
                            dr["Quantity"] = (string.Empty);
                        }
                        // UOM and OverrideUOMFullName are separate lists read at the same c, so
                        // one line row can carry both a unit and an override unit.
                        if (qbInvoiceListRet.UOM.Count != 0 && qbInvoiceListRet.UOM.ElementAtOrDefault(c) != null)
                        {
                            dr["UOM"] = qbInvoiceListRet.UOM[c];
                        }
                        else
                        {
                            dr["UOM"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.OverrideUOMFullName.Count != 0 && qbInvoiceListRet.OverrideUOMFullName.ElementAtOrDefault(c) != null)
                        {
                            dr["OverrideUOMFullName"] = qbInvoiceListRet.OverrideUOMFullName[c];
                        }
                        else
                        {
                            dr["OverrideUOMFullName"] = (string.Empty);
                        }
                        // Rate is copied from its own list. Amount below is also copied from its
                        // own list, not computed as Quantity times Rate, and no check ties the
                        // three together.
                        if (qbInvoiceListRet.Rate.Count != 0 && qbInvoiceListRet.Rate.ElementAtOrDefault(c) != null)
                        {
                            dr["Rate"] = qbInvoiceListRet.Rate[c];
                        }
                        else
                        {
                            dr["Rate"] = (string.Empty);
                        }
                        // This reads the per-line list ClassRefFullName, whereas the header column
                        // ClassRefFullName was filled from ClassFullName. The cell written here is
                        // LineClassRefFullName.
                        if (qbInvoiceListRet.ClassRefFullName.Count != 0 && qbInvoiceListRet.ClassRefFullName.ElementAtOrDefault(c) != null)
                        {
                            dr["LineClassRefFullName"] = qbInvoiceListRet.ClassRefFullName[c];
                        }
                        else
                        {
                            dr["LineClassRefFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.Amount.Count != 0 && qbInvoiceListRet.Amount.ElementAtOrDefault(c) != null)
                        {
                            dr["Amount"] = qbInvoiceListRet.Amount[c];
                        }
                        else
                        {
                            dr["Amount"] = (string.Empty);
                        }
                        // InventorySiteRefFullName and the site location below are per-line lists,
                        // read at c like the others.
                        if (qbInvoiceListRet.InventorySiteRefFullName.Count != 0 && qbInvoiceListRet.InventorySiteRefFullName.ElementAtOrDefault(c) != null)
                        {
                            dr["InventorySiteRefFullName"] = qbInvoiceListRet.InventorySiteRefFullName[c];
                        }
                        else
                        {
                            dr["InventorySiteRefFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.InventorySiteLocationRef.Count != 0 && qbInvoiceListRet.InventorySiteLocationRef.ElementAtOrDefault(c) != null)
                        {
                            dr["InventorySiteLocationRefFullName"] = qbInvoiceListRet.InventorySiteLocationRef[c];
                        }
                        else
                        {
                            dr["InventorySiteLocationRefFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.SerialNumber.Count != 0 && qbInvoiceListRet.SerialNumber.ElementAtOrDefault(c) != null)
                        {
                            dr["SerialNumber"] = qbInvoiceListRet.SerialNumber[c];
                        }
                        else
                        {
                            dr["SerialNumber"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.LotNumber.Count != 0 && qbInvoiceListRet.LotNumber.ElementAtOrDefault(c) != null)
                        {
                            dr["LotNumber"] = qbInvoiceListRet.LotNumber[c];
                        }
                        else
                        {
                            dr["LotNumber"] = (string.Empty);
                        }
                        // ServiceDate is per line; the invoice-level dates are in TxnDate, DueDate
                        // and shipDate.
                        if (qbInvoiceListRet.ServiceDate.Count != 0 && qbInvoiceListRet.ServiceDate.ElementAtOrDefault(c) != null)
                        {
                            dr["ServiceDate"] = qbInvoiceListRet.ServiceDate[c];
                        }
                        else
                        {
                            dr["ServiceDate"] = (string.Empty);
                        }
                        // This per-line tax code is separate from the header column
                        // CustomerSalesTaxcodeFullName.
                        if (qbInvoiceListRet.SalesTaxCodeFullName.Count != 0 && qbInvoiceListRet.SalesTaxCodeFullName.ElementAtOrDefault(c) != null)
                        {
                            dr["SalesTaxCodeFullName"] = qbInvoiceListRet.SalesTaxCodeFullName[c];
                        }
                        else
                        {
                            dr["SalesTaxCodeFullName"] = (string.Empty);
                        }

                        // Custom fields are applied only to line rows; group rows never receive
                        // custom-field values. DataExtValue is indexed by the same a as
                        // DataExtName, so it needs at least as many entries.
                        for (int a = 0; a < qbInvoiceListRet.DataExtName.Count; a++)
                        {
                            // Null or empty names are skipped, and their values are ignored even
                            // if present.
                            if (!string.IsNullOrEmpty(qbInvoiceListRet.DataExtName[a]))
                            {
                                // A name of the form "name|lineID" ties the field to one invoice
                                // line. For example, name "Color|L3" with value "Red|L3" puts
                                // "Red" in column "Color" on the L3 row only. Segments after the
                                // second are ignored.
                                if (qbInvoiceListRet.DataExtName[a].Contains("|"))
                                {
                                    // Because the name contains '|', Split returns at least two
                                    // parts. extNames[1] therefore exists even for a name like
                                    // "Color|", where it is an empty string and matches only an
                                    // empty line ID. The match below uses string ==, which is
                                    // ordinal and case-sensitive, so "Color|l3" does not match the
                                    // line "L3".
                                    var extNames = qbInvoiceListRet.DataExtName[a].Split('|');
                                    // The paired value must contain a '|' too. Otherwise Split
                                    // returns one element, and extValues[1] throws
                                    // IndexOutOfRangeException.
                                    var extValues = qbInvoiceListRet.DataExtValue[a].Split('|');
                                    // The value is written only when both the name and the value
                                    // carry this row's line ID. A tagged field for another line
                                    // leaves this row's cell unset.
                                    if (qbInvoiceListRet.TxnLineID[c] == extNames[1] && qbInvoiceListRet.TxnLineID[c] == extValues[1])
                                    {
                                        // Columns are created on first use. Rows added before that
                                        // column existed hold DBNull in it, which the export shows
                                        // as blank. Column lookup by name falls back to a
                                        // case-insensitive match, so "color" and "Color" share one
                                        // column.
                                        if (!dataTable.Columns.Contains(extNames[0]))
                                        {
                                            // Columns.Add with only a name makes a string column
                                            // appended after every existing column. It is created
                                            // in the shared table, so every row of every invoice,
                                            // earlier or later, has this column.
                                            dataTable.Columns.Add(extNames[0]);
                                        }
                                        // If a custom name matches a fixed column such as "Memo",
                                        // this overwrites the header value already set on this
                                        // row.
                                        dr[extNames[0]] = extValues[0];
                                    }
                                }
                                else
                                {
                                    // An untagged field belongs to the whole invoice, so it is
                                    // written on every line row of that invoice.
                                    if (!dataTable.Columns.Contains(qbInvoiceListRet.DataExtName[a]))
                                    {
                                        // An untagged name is used whole as the column name, so a
                                        // field called "Region" gets a column "Region".
                                        dataTable.Columns.Add(qbInvoiceListRet.DataExtName[a]);
                                    }
                                    // The value is written unsplit: name "Region" with value
                                    // "North|L1" puts "North|L1" in the cell. When the same name
                                    // occurs twice in DataExtName, the later index runs last and
                                    // its value replaces the earlier one on this row.
                                    dr[qbInvoiceListRet.DataExtName[a]] = qbInvoiceListRet.DataExtValue[a];
                                }
                            }
                        }
                        // Other1 and Other2 are set after the custom fields, so they win over a
                        // custom field with the same name.
                        if (qbInvoiceListRet.Other1.Count != 0 && qbInvoiceListRet.Other1.ElementAtOrDefault(c) != null)
                        {
                            dr["Other1"] = qbInvoiceListRet.Other1[c];
                        }
                        else
                        {
                            dr["Other1"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.Other2.Count != 0 && qbInvoiceListRet.Other2.ElementAtOrDefault(c) != null)
                        {
                            dr["Other2"] = qbInvoiceListRet.Other2[c];
                        }
                        else
                        {
                            dr["Other2"] = (string.Empty);
                        }
                        // Only now does the row join the table, after every cell, including the
                        // custom fields, has been set. A pass with a null TxnLineID never reaches
                        // this line.
                        dataTable.Rows.Add(dr);
                    }
                    // Stepping c outside the null check keeps c equal to i on the next pass. If it
                    // were moved into the if block, then for TxnLineID [L1, null, L3] the L3 row
                    // would read index 1 of every list and take the null line's data.
                    c++;
                }

                // The loop count comes from GroupLineTxnLineID, and every group list
                // (GroupTxnLineID, ItemGroupFullName, GroupDesc and the rest) is read at index id.
                // The group-level values therefore need one entry per group line, repeated for
                // each line of the same group.
                for (int j = 0; j < qbInvoiceListRet.GroupLineTxnLineID.Count; j++)
                {
                    // id and j start together and advance together, so they index the same entry.
                    // A null group-line ID adds no row, but id still advances after this block.
                    if (qbInvoiceListRet.GroupLineTxnLineID[id] != null)
                    {
                        // Line-level columns such as TxnLineID, ItemRefFullName and Amount are
                        // never set on group rows, and the group columns are never set on line
                        // rows. Which set is filled tells the two row kinds apart.
                        DataRow dr = dataTable.NewRow();
                        // The group pass repeats the header copy. If the line pass built any row,
                        // these fields are already normalized and the assignments change nothing.
                        // If it built none, this is where the invoice's null fields first become
                        // empty strings.
                        dr["TxnID"] = qbInvoiceListRet.TxnID = qbInvoiceListRet.TxnID == null ? string.Empty : qbInvoiceListRet.TxnID;
                        dr["TxnNumber"] = qbInvoiceListRet.TxnNumber = qbInvoiceListRet.TxnNumber == null ? string.Empty : qbInvoiceListRet.TxnNumber;
                        dr["CustomerRefFullName"] = qbInvoiceListRet.CustomerFullName = qbInvoiceListRet.CustomerFullName == null ? string.Empty : qbInvoiceListRet.CustomerFullName;
                        dr["ClassRefFullName"] = qbInvoiceListRet.ClassFullName = qbInvoiceListRet.ClassFullName == null ? string.Empty : qbInvoiceListRet.ClassFullName;
                        dr["ARAccountRefFullName"] = qbInvoiceListRet.ARAccountFullName = qbInvoiceListRet.ARAccountFullName == null ? string.Empty : qbInvoiceListRet.ARAccountFullName;
                        dr["TemplateRefFullName"] = qbInvoiceListRet.TemplateFullName = qbInvoiceListRet.TemplateFullName == null ? string.Empty : qbInvoiceListRet.TemplateFullName;
                        dr["TxnDate"] = qbInvoiceListRet.TxnDate = qbInvoiceListRet.TxnDate == null ? string.Empty : qbInvoiceListRet.TxnDate;
                        dr["RefNumber"] = qbInvoiceListRet.RefNumber = qbInvoiceListRet.RefNumber == null ? string.Empty : qbInvoiceListRet.RefNumber;
                        dr["Addr1"] = qbInvoiceListRet.Addr1 = qbInvoiceListRet.Addr1 == null ? string.Empty : qbInvoiceListRet.Addr1;
                        dr["Addr2"] = qbInvoiceListRet.Addr2 = qbInvoiceListRet.Addr2 == null ? string.Empty : qbInvoiceListRet.Addr2;
                        dr["Addr3"] = qbInvoiceListRet.Addr3 = qbInvoiceListRet.Addr3 == null ? string.Empty : qbInvoiceListRet.Addr3;
                        dr["Addr4"] = qbInvoiceListRet.Addr4 = qbInvoiceListRet.Addr4 == null ? string.Empty : qbInvoiceListRet.Addr4;
                        dr["Addr5"] = qbInvoiceListRet.Addr5 = qbInvoiceListRet.Addr5 == null ? string.Empty : qbInvoiceListRet.Addr5;
                        dr["City"] = qbInvoiceListRet.City = qbInvoiceListRet.City == null ? string.Empty : qbInvoiceListRet.City;
                        dr["State"] = qbInvoiceListRet.State = qbInvoiceListRet.State == null ? string.Empty : qbInvoiceListRet.State;
                        dr["PostalCode"] = qbInvoiceListRet.PostalCode = qbInvoiceListRet.PostalCode == null ? string.Empty : qbInvoiceListRet.PostalCode;
                        dr["Country"] = qbInvoiceListRet.Country = qbInvoiceListRet.Country == null ? string.Empty : qbInvoiceListRet.Country;
                        dr["ShipAddr1"] = qbInvoiceListRet.shipAddr1 = qbInvoiceListRet.shipAddr1 == null ? string.Empty : qbInvoiceListRet.shipAddr1;
                        dr["ShipAddr2"] = qbInvoiceListRet.ShipAddr2 = qbInvoiceListRet.ShipAddr2 == null ? string.Empty : qbInvoiceListRet.ShipAddr2;
                        dr["ShipAddr3"] = qbInvoiceListRet.ShipAddr3 = qbInvoiceListRet.ShipAddr3 == null ? string.Empty : qbInvoiceListRet.ShipAddr3;
                        dr["ShipAddr4"] = qbInvoiceListRet.ShipAddr4 = qbInvoiceListRet.ShipAddr4 == null ? string.Empty : qbInvoiceListRet.ShipAddr4;
                        dr["ShipAddr5"] = qbInvoiceListRet.ShipAddr5 = qbInvoiceListRet.ShipAddr5 == null ? string.Empty : qbInvoiceListRet.ShipAddr5;
                        dr["ShipCity"] = qbInvoiceListRet.ShipCity = qbInvoiceListRet.ShipCity == null ? string.Empty : qbInvoiceListRet.ShipCity;
                        dr["ShipState"] = qbInvoiceListRet.ShipState = qbInvoiceListRet.ShipState == null ? string.Empty : qbInvoiceListRet.ShipState;
                        dr["ShipPostalCode"] = qbInvoiceListRet.ShipPostalCode = qbInvoiceListRet.ShipPostalCode == null ? string.Empty : qbInvoiceListRet.ShipPostalCode;
                        dr["ShipCountry"] = qbInvoiceListRet.ShipCountry = qbInvoiceListRet.ShipCountry == null ? string.Empty : qbInvoiceListRet.ShipCountry;
                        dr["IsPending"] = qbInvoiceListRet.ISPending = qbInvoiceListRet.ISPending == null ? string.Empty : qbInvoiceListRet.ISPending;
                        dr["IsFinanceCharge"] = qbInvoiceListRet.IsFinanceCharge = qbInvoiceListRet.IsFinanceCharge == null ? string.Empty : qbInvoiceListRet.IsFinanceCharge;
                        dr["PONumber"] = qbInvoiceListRet.PONumber = qbInvoiceListRet.PONumber == null ? string.Empty : qbInvoiceListRet.PONumber;
                        dr["TermsFullName"] = qbInvoiceListRet.TermsFullName = qbInvoiceListRet.TermsFullName == null ? string.Empty : qbInvoiceListRet.TermsFullName;
                        dr["DueDate"] = qbInvoiceListRet.DueDate = qbInvoiceListRet.DueDate == null ? string.Empty : qbInvoiceListRet.DueDate;
                        dr["SalesRepFullName"] = qbInvoiceListRet.SalesRepFullName = qbInvoiceListRet.SalesRepFullName == null ? string.Empty : qbInvoiceListRet.SalesRepFullName;
                        dr["FOB"] = qbInvoiceListRet.FOB = qbInvoiceListRet.FOB == null ? string.Empty : qbInvoiceListRet.FOB;
                        dr["shipDate"] = qbInvoiceListRet.ShipDate = qbInvoiceListRet.ShipDate == null ? string.Empty : qbInvoiceListRet.ShipDate;
                        dr["ShipMethodFullName"] = qbInvoiceListRet.ShipMethodFullName = qbInvoiceListRet.ShipMethodFullName == null ? string.Empty : qbInvoiceListRet.ShipMethodFullName;
                        dr["Memo"] = qbInvoiceListRet.Memo = qbInvoiceListRet.Memo == null ? string.Empty : qbInvoiceListRet.Memo;
                        dr["ItemSalesTaxFullName"] = qbInvoiceListRet.ItemSalesTaxFullName = qbInvoiceListRet.ItemSalesTaxFullName == null ? string.Empty : qbInvoiceListRet.ItemSalesTaxFullName;
                        dr["SalesTaxPercentage"] = qbInvoiceListRet.SalesTaxPercentage = qbInvoiceListRet.SalesTaxPercentage == null ? string.Empty : qbInvoiceListRet.SalesTaxPercentage;
                        dr["AppliedAmount"] = qbInvoiceListRet.AppliedAmount;
                        dr["BalanceRemaining"] = qbInvoiceListRet.BalanceRemaining;
                        dr["CurrencyFullName"] = qbInvoiceListRet.CurrencyFullName = qbInvoiceListRet.CurrencyFullName == null ? string.Empty : qbInvoiceListRet.CurrencyFullName;
                        dr["ExchangeRate"] = qbInvoiceListRet.ExchangeRate;
                        dr["BalanceRemainingInHomeCurrency"] = qbInvoiceListRet.BalanceRemainingInHomeCurrency;
                        dr["IsPaid"] = qbInvoiceListRet.IsPaid = qbInvoiceListRet.IsPaid == null ? string.Empty : qbInvoiceListRet.IsPaid;
                        dr["CustomerMsgFullName"] = qbInvoiceListRet.CustomerMsgFullName = qbInvoiceListRet.CustomerMsgFullName == null ? string.Empty : qbInvoiceListRet.CustomerMsgFullName;
                        dr["IsToBePrinted"] = qbInvoiceListRet.IsToBePrinted = qbInvoiceListRet.IsToBePrinted == null ? string.Empty : qbInvoiceListRet.IsToBePrinted;
                        dr["IsToBeEmailed"] = qbInvoiceListRet.IsToBeEmailed = qbInvoiceListRet.IsToBeEmailed == null ? string.Empty : qbInvoiceListRet.IsToBeEmailed;
                        dr["IsTaxIncluded"] = qbInvoiceListRet.IsTaxIncluded = qbInvoiceListRet.IsTaxIncluded == null ? string.Empty : qbInvoiceListRet.IsTaxIncluded;
                        dr["CustomerSalesTaxcodeFullName"] = qbInvoiceListRet.CustomerSalesTaxCodeFullName = qbInvoiceListRet.CustomerSalesTaxCodeFullName == null ? string.Empty : qbInvoiceListRet.CustomerSalesTaxCodeFullName;
                        dr["SuggestedDiscountAmount"] = qbInvoiceListRet.SuggestedDiscountAmount;
                        dr["SuggestedDiscountDate"] = qbInvoiceListRet.SuggestedDiscountDate = qbInvoiceListRet.SuggestedDiscountDate == null ? string.Empty : qbInvoiceListRet.SuggestedDiscountDate;
                        dr["LinkedTxnID"] = qbInvoiceListRet.LinkTxnID = qbInvoiceListRet.LinkTxnID == null ? string.Empty : qbInvoiceListRet.LinkTxnID;
                        // Group rows carry every header column the line rows carry, so selecting
                        // rows by TxnID returns both kinds for that invoice.
                        dr["Other"] = qbInvoiceListRet.Other = qbInvoiceListRet.Other == null ? string.Empty : qbInvoiceListRet.Other;
                        // The same null-or-missing rule as the line pass applies here: a group
                        // list shorter than GroupLineTxnLineID gives empty cells.
                        if (qbInvoiceListRet.GroupTxnLineID.Count != 0 && qbInvoiceListRet.GroupTxnLineID.ElementAtOrDefault(id) != null)
                        {
                            // For example, one group G1 with lines GL1 and GL2 needs
                            // GroupLineTxnLineID [GL1, GL2] and GroupTxnLineID [G1, G1], and both
                            // rows then show G1. If GroupTxnLineID were just [G1], the GL2 row
                            // would get an empty GroupTxnLineID.
                            dr["GroupTxnLineID"] = qbInvoiceListRet.GroupTxnLineID[id];
                        }
                        else
                        {
                            dr["GroupTxnLineID"] = (string.Empty);
                        }
                        // GroupItemFullName is filled from the list ItemGroupFullName, whose word
                        // order differs from the column name.
                        if (qbInvoiceListRet.ItemGroupFullName.Count != 0 && qbInvoiceListRet.ItemGroupFullName.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupItemFullName"] = qbInvoiceListRet.ItemGroupFullName[id];
                        }
                        else
                        {
                            dr["GroupItemFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupDesc.Count != 0 && qbInvoiceListRet.GroupDesc.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupDesc"] = qbInvoiceListRet.GroupDesc[id];
                        }
                        else
                        {
                            dr["GroupDesc"] = (string.Empty);
                        }
                        // GroupQuantity is read from its own list at id, separate from the list
                        // GroupLineQuantity read further down.
                        if (qbInvoiceListRet.GroupQuantity.Count != 0 && qbInvoiceListRet.GroupQuantity.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupQuantity"] = qbInvoiceListRet.GroupQuantity[id];
                        }
                        else
                        {
                            dr["GroupQuantity"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupUOM.Count != 0 && qbInvoiceListRet.GroupUOM.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupUOM"] = qbInvoiceListRet.GroupUOM[id];
                        }
                        else
                        {
                            dr["GroupUOM"] = (string.Empty);
                        }
                        // IsPrintItemsInGroup is copied as stored, with no conversion to a
                        // boolean; a missing entry gives an empty string.
                        if (qbInvoiceListRet.IsPrintItemsInGroup.Count != 0 && qbInvoiceListRet.IsPrintItemsInGroup.ElementAtOrDefault(id) != null)
                        {
                            dr["IsPrintItemsInGroup"] = qbInvoiceListRet.IsPrintItemsInGroup[id];
                        }
                        else
                        {
                            dr["IsPrintItemsInGroup"] = (string.Empty);
                        }
                        // id always equals j here, so this reads the same group-line ID that the
                        // null test above has just passed.
                        if (qbInvoiceListRet.GroupLineTxnLineID.Count != 0 && qbInvoiceListRet.GroupLineTxnLineID.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineTxnLineID"] = qbInvoiceListRet.GroupLineTxnLineID[id];
                        }
                        else
                        {
                            dr["GroupLineTxnLineID"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineItemFullName.Count != 0 && qbInvoiceListRet.GroupLineItemFullName.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineItemFullName"] = qbInvoiceListRet.GroupLineItemFullName[id];
                        }
                        else
                        {
                            dr["GroupLineItemFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineDesc.Count != 0 && qbInvoiceListRet.GroupLineDesc.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineDesc"] = qbInvoiceListRet.GroupLineDesc[id];
                        }
                        else
                        {
                            dr["GroupLineDesc"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineQuantity.Count != 0 && qbInvoiceListRet.GroupLineQuantity.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineQuantity"] = qbInvoiceListRet.GroupLineQuantity[id];
                        }
                        else
                        {
                            dr["GroupLineQuantity"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineUOM.Count != 0 && qbInvoiceListRet.GroupLineUOM.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineUOM"] = qbInvoiceListRet.GroupLineUOM[id];
                        }
                        else
                        {
                            dr["GroupLineUOM"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineOverrideUOM.Count != 0 && qbInvoiceListRet.GroupLineOverrideUOM.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineOverrideUOM"] = qbInvoiceListRet.GroupLineOverrideUOM[id];
                        }
                        else
                        {
                            dr["GroupLineOverrideUOM"] = (string.Empty);
                        }
                        // GroupLineRate and GroupLineAmount come from separate lists. The amount
                        // is copied, not computed from quantity and rate.
                        if (qbInvoiceListRet.GroupLineRate.Count != 0 && qbInvoiceListRet.GroupLineRate.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineRate"] = qbInvoiceListRet.GroupLineRate[id];
                        }
                        else
                        {
                            dr["GroupLineRate"] = (string.Empty);
                        }
                        // GroupLineClassRefFullName is read per group line, and is the group
                        // counterpart of LineClassRefFullName on line rows.
                        if (qbInvoiceListRet.GroupLineClassRefFullName.Count != 0 && qbInvoiceListRet.GroupLineClassRefFullName.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineClassRefFullName"] = qbInvoiceListRet.GroupLineClassRefFullName[id];
                        }
                        else
                        {
                            dr["GroupLineClassRefFullName"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineAmount.Count != 0 && qbInvoiceListRet.GroupLineAmount.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineAmount"] = qbInvoiceListRet.GroupLineAmount[id];
                        }
                        else
                        {
                            dr["GroupLineAmount"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.GroupLineServiceDate.Count != 0 && qbInvoiceListRet.GroupLineServiceDate.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineServiceDate"] = qbInvoiceListRet.GroupLineServiceDate[id];
                        }
                        else
                        {
                            dr["GroupLineServiceDate"] = (string.Empty);
                        }
                        // This per-group-line tax code fills its own column, separate from the
                        // line column SalesTaxCodeFullName.
                        if (qbInvoiceListRet.GroupLineSalesTaxCodeFullName.Count != 0 && qbInvoiceListRet.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(id) != null)
                        {
                            dr["GroupLineSalesTaxCodeFullName"] = qbInvoiceListRet.GroupLineSalesTaxCodeFullName[id];
                        }
                        else
                        {
                            dr["GroupLineSalesTaxCodeFullName"] = (string.Empty);
                        }
                        // ItemGroupInventorySite and ItemGroupInventorySiteLocation are read at id
                        // like the other group-line lists. Their column names lack the GroupLine
                        // prefix used above.
                        if (qbInvoiceListRet.ItemGroupInventorySite.Count != 0 && qbInvoiceListRet.ItemGroupInventorySite.ElementAtOrDefault(id) != null)
                        {
                            dr["ItemGroupInventorySite"] = qbInvoiceListRet.ItemGroupInventorySite[id];
                        }
                        else
                        {
                            dr["ItemGroupInventorySite"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.ItemGroupInventorySiteLocation.Count != 0 && qbInvoiceListRet.ItemGroupInventorySiteLocation.ElementAtOrDefault(id) != null)
                        {
                            dr["ItemGroupInventorySiteLocation"] = qbInvoiceListRet.ItemGroupInventorySiteLocation[id];
                        }
                        else
                        {
                            dr["ItemGroupInventorySiteLocation"] = (string.Empty);
                        }
                        // Group rows put LineOther1 and LineOther2 into the same Other1 and Other2
                        // columns that line rows fill from Other1 and Other2.
                        if (qbInvoiceListRet.LineOther1.Count != 0 && qbInvoiceListRet.LineOther1.ElementAtOrDefault(id) != null)
                        {
                            // On a group row this is the only source for Other1; the line list
                            // Other1 is not read in this pass.
                            dr["Other1"] = qbInvoiceListRet.LineOther1[id];
                        }
                        else
                        {
                            dr["Other1"] = (string.Empty);
                        }
                        if (qbInvoiceListRet.LineOther2.Count != 0 && qbInvoiceListRet.LineOther2.ElementAtOrDefault(id) != null)
                        {
                            dr["Other2"] = qbInvoiceListRet.LineOther2[id];
                        }
                        else
                        {
                            dr["Other2"] = (string.Empty);
                        }
                        // The finished group row joins the table after every line row of the same
                        // invoice and before any row of the next invoice.
                        dataTable.Rows.Add(dr);
                    }
                    // As with c, stepping id outside the null check keeps id equal to j. Inside
                    // the check, a null group-line ID would shift every later group row onto its
                    // neighbour's data.
                    id++;
                }
            }
            // The name is applied once all rows are in. Every call returns a new table named
            // "Invoice", whatever the input.
            dataTable.TableName = "Invoice";
            // The returned columns are the fixed ones plus every custom field name met on any line
            // row of any invoice. Two calls on different input can therefore return different
            // column sets.
            return dataTable;

        }
	}
}
