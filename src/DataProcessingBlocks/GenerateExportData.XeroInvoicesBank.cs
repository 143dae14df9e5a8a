/*
 * Flattens accounting objects from the Xero .NET SDK into DataTables for export, one table each
 * for payable (ACCPAY) invoices, receivable (ACCREC) invoices and bank transactions. Each method
 * builds its own fixed set of string columns and fills one header row per source object, writing
 * dates as text whose day/month order depends on the CountryVersion setting read from
 * CommonUtilities. It then expands line items so the table holds one row per line item, or a
 * single row when there are none. For invoices, payment fields are written into the header row
 * before this expansion, so they repeat on every line item row. The methods share no state; each
 * returns a new table.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData

    {
        #region Invoices
        /// <summary>
        /// Builds the table for payable invoices, keeping only entries whose Type is ACCPAY and
        /// whose Contact is set; every other invoice in the list adds no row. The 32 columns and
        /// the TableName match the receivable-invoice table built by
        /// CreateInvoiceCustomerDataTableForXero.
        /// </summary>
        public DataTable CreateInvoiceDataTableForXero(List<Xero.NetStandard.OAuth2.Model.Accounting.Invoice> allinvoices)
        {
            DataTable dt = new DataTable();
            // Called on a freshly created table with no rows, so there are no pending changes for
            // it to commit.
            dt.AcceptChanges();
            // Columns are added by name only, which gives them the default string type; this order
            // is the column order of the exported table and is repeated exactly in the receivable
            // method.
            dt.Columns.Add("Type");
            dt.Columns.Add("Contact Name");
            dt.Columns.Add("LineItemsDescription"); 
            dt.Columns.Add("LineItemsQuantity");
            dt.Columns.Add("LineItemsUnitAmount"); 
            dt.Columns.Add("LineItemsItemCode");
            dt.Columns.Add("LineItemsAccountCode");
            dt.Columns.Add("LineItemsTaxType");
            dt.Columns.Add("LineItemsTaxAmount");
            dt.Columns.Add("LineItemsLineAmount"); 
            dt.Columns.Add("LineAmountTypes");
            dt.Columns.Add("Date");
            dt.Columns.Add("DueDate");
            dt.Columns.Add("InvoiceID");
            dt.Columns.Add("InvoiceNumber");
            dt.Columns.Add("Reference");
            dt.Columns.Add("Url");
            dt.Columns.Add("CurrencyCode");
            dt.Columns.Add("CurrencyRate");
            dt.Columns.Add("Status");
            dt.Columns.Add("SubTotal");
            dt.Columns.Add("Total");
            dt.Columns.Add("TotalTax");
            dt.Columns.Add("AmountCredited");
            dt.Columns.Add("AmountDue");
            dt.Columns.Add("AmountPaid");
            dt.Columns.Add("SentToContact");
            dt.Columns.Add("UpdatedDateUTC");
            dt.Columns.Add("PaymentDate");
            dt.Columns.Add("PaymentCurrencyRate");
            dt.Columns.Add("PaymentAmount");
            // Every assignment below uses the spelling PaymentRefernces, so renaming this column
            // means changing all of those uses together.
            dt.Columns.Add("PaymentRefernces");
            // Invoices are handled in list order, so the table's rows follow that order, and all
            // rows of one invoice sit next to each other.
            foreach (var obj in allinvoices)
            {
                // A row is created for every invoice but is only added to the table inside the
                // filter below; rows for filtered-out invoices stay detached and are discarded.
                DataRow dr = dt.NewRow();
                // Contact is dereferenced for its name just below, so the null check must stay
                // ahead of that access.
                if (obj.Contact != null && obj.Type == Xero.NetStandard.OAuth2.Model.Accounting.Invoice.TypeEnum.ACCPAY)
                {
                    dr["Type"] = obj.Type;
                    if (obj.Contact.Name == string.Empty)
                    {
                        dr["Contact Name"] = string.Empty;
                    }
                    else
                    {
                        dr["Contact Name"] = obj.Contact.Name;
                    }
                    dr["LineAmountTypes"] = obj.LineAmountTypes;
                    // Dates become text, with the day/month order chosen by CountryVersion: for
                    // day 3 of month 4, "US" gives "04-03-" followed by the four-digit year, and
                    // any other value gives "03-04-" followed by the year.
                    if (obj.Date == null)
                    {
                        dr["Date"] = null;
                    }
                    else
                    {
                        DateTime dtstr = obj.Date.Value;
                        // This is an exact, case-sensitive string comparison, so any value other
                        // than "US", such as "us", takes the day-first branch.
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["Date"] = dtstr.ToString("MM-dd-yyyy"); 
                        }
                        else
                        {
                            dr["Date"] = dtstr.ToString("dd-MM-yyyy");
                        }
                    }
                    if (obj.DueDate == null)
                    {
                        dr["DueDate"] = null;
                    }
                    else
                    {
                        DateTime dtstrdu = obj.DueDate.Value;
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["DueDate"] = dtstrdu.ToString("MM-dd-yyyy"); 
                        }
                        else
                        {
                            dr["DueDate"] = dtstrdu.ToString("dd-MM-yyyy");
                        }
                    }
                    if (obj.InvoiceID == null)
                    {
                        dr["InvoiceID"] = null;
                    }
                    else
                    {
                        dr["InvoiceID"] = obj.InvoiceID;
                    }
                    if (obj.InvoiceNumber == null)
                    {
                        dr["InvoiceNumber"] = null;
                    }
                    else
                    {
                        dr["InvoiceNumber"] = obj.InvoiceNumber;
                    }
                    // An empty Reference is stored as null rather than as an empty string; any
                    // other value, including null, is assigned directly.
                    if (obj.Reference == string.Empty)
                    {
                        dr["Reference"] = null;
                    }
                    else
                    {
                        dr["Reference"] = obj.Reference;
                    }
                    if (obj.Url == string.Empty)
                    {
                        dr["Url"] = null;
                    }
                    else
                    {
                        dr["Url"] = obj.Url;
                    }
                    dr["CurrencyCode"] = obj.CurrencyCode;
                    if (obj.CurrencyRate == null)
                    {
                        dr["CurrencyRate"] = null;
                    }
                    else
                    {
                        dr["CurrencyRate"] = obj.CurrencyRate;
                    }
                    dr["Status"] = obj.Status;
                    if (obj.SubTotal == null)
                    {
                        dr["SubTotal"] = null;
                    }
                    else
                    {
                        dr["SubTotal"] = obj.SubTotal;
                    }
                    if (obj.Total == null)
                    {
                        dr["Total"] = null;
                    }
                    else
                    {
                        dr["Total"] = obj.Total;
                    }
                    if (obj.TotalTax == null)
                    {
                        dr["TotalTax"] = null;
                    }
                    else
                    {
                        dr["TotalTax"] = obj.TotalTax;
                    }
                    if (obj.AmountCredited == null)
                    {
                        dr["AmountCredited"] = null;
                    }
                    else
                    {
                        dr["AmountCredited"] = obj.AmountCredited;
                    }
                    if (obj.AmountDue == null)
                    {
                        dr["AmountDue"] = null;
                    }
                    else
                    {
                        dr["AmountDue"] = obj.AmountDue;
                    }
                    if (obj.AmountPaid == null)
                    {
                        dr["AmountPaid"] = null;
                    }
                    else
                    {
                        dr["AmountPaid"] = obj.AmountPaid;
                    }
                    if (obj.SentToContact == null)
                    {
                        dr["SentToContact"] = null;
                    }
                    else
                    {
                        dr["SentToContact"] = obj.SentToContact;
                    }
                    if (obj.UpdatedDateUTC == null)
                    {
                        dr["UpdatedDateUTC"] = obj.UpdatedDateUTC;
                    }
                    else
                    {
                        // UpdatedDateUTC uses the same date-only format as Date and DueDate, so
                        // its time of day is dropped from the export.
                        DateTime dtstrup = obj.UpdatedDateUTC.Value;
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["UpdatedDateUTC"] = dtstrup.ToString("MM-dd-yyyy");                            
                        }
                        else
                        {
                            dr["UpdatedDateUTC"] = dtstrup.ToString("dd-MM-yyyy");
                        }
                    }

                    // Payments here, and LineItems below, are read without a null check, so every
                    // selected invoice must carry non-null lists for the method to complete.
                    List<Xero.NetStandard.OAuth2.Model.Accounting.Payment> payments = new List<Xero.NetStandard.OAuth2.Model.Accounting.Payment>();
                    payments = obj.Payments;
                    int notWorked = payments.Count;
                    // Each payment writes to the same four payment cells of the one header row, so
                    // after the loop they hold the last payment's values, and with no payments
                    // they stay unset. For example, payments of 40 and then 60 leave PaymentAmount
                    // holding 60.
                    foreach (Xero.NetStandard.OAuth2.Model.Accounting.Payment p in payments)
                    {
                        // Any exception raised while converting or formatting the payment date is
                        // caught and ignored. PaymentDate then keeps whatever an earlier payment
                        // wrote, and execution goes on to the amount fields below.
                        try
                        {
                            
                            if (obj.Date == null)
                            {
                                dr["PaymentDate"] = obj.Date;
                            }
                            else
                            {
                                // Convert.ToDateTime is applied to the payment's Date, and the
                                // result is formatted with the same day/month order as the invoice
                                // dates.
                                DateTime dtstrpa = Convert.ToDateTime((p.Date));
                                if (CommonUtilities.GetInstance().CountryVersion == "US")
                                {
                                    dr["PaymentDate"] = dtstrpa.ToString("MM-dd-yyyy");
                                }
                                else
                                {
                                    dr["PaymentDate"] = dtstrpa.ToString("dd-MM-yyyy");
                                }
                            }                                  
                                                         
                        }
                        catch (Exception)
                        {
                           
                        }
                        // These three assignments sit outside the try block, so they still run
                        // when the date conversion above throws.
                        dr["PaymentCurrencyRate"] = p.CurrencyRate;
                        dr["PaymentAmount"] = p.Amount;
                        dr["PaymentRefernces"] = p.Reference;
                    }
                    // The number of line items decides how many rows the invoice produces. None
                    // gives one row with empty line item columns, one fills the header row itself,
                    // and more than one builds a separate row per item from copies of the header
                    // values.
                    List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem> lineItem = new List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem>();
                    lineItem = obj.LineItems;
                    int len = lineItem.Count;
                    // A count of 0 still yields a row, so every selected invoice appears in the
                    // table at least once.
                    if (len == 0)
                    {
                        dt.Rows.Add(dr);
                    }
                    else if (len == 1)
                    {

                        // The loop runs exactly once here because len is 1; it copies the single
                        // item into the header row before that row is added.
                        foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                        {
                            dr["LineItemsDescription"] = li.Description;
                            dr["LineItemsQuantity"] = li.Quantity;
                            dr["LineItemsUnitAmount"] = li.UnitAmount;
                            dr["LineItemsItemCode"] = li.ItemCode;
                            dr["LineItemsAccountCode"] = li.AccountCode;
                            dr["LineItemsTaxType"] = li.TaxType;
                            dr["LineItemsTaxAmount"] = li.TaxAmount;
                            dr["LineItemsLineAmount"] = li.LineAmount;
                        }
                        // The header row is added only after the item values are copied into it,
                        // so it enters the table complete.
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        // N line items add N rows; for example, an invoice with 3 items yields 3
                        // rows that share InvoiceNumber, totals and payment values. Summing Total
                        // over the rows therefore counts that invoice 3 times. The header row dr
                        // itself is not added in this case.
                        foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                        {
                            DataRow B_DR = dt.NewRow();
                            // Header values are copied with ToString, so a cell that was never set
                            // or holds DBNull becomes an empty string in these rows, while the
                            // single-row cases leave such cells as DBNull. Readers of the table
                            // should treat both as missing.
                            B_DR["Type"] = dr["Type"].ToString();
                            B_DR["Contact Name"] = dr["Contact Name"].ToString();
                            B_DR["LineAmountTypes"] = dr["LineAmountTypes"].ToString();
                            B_DR["Date"] = dr["Date"].ToString();
                            B_DR["DueDate"] = dr["DueDate"].ToString();
                            B_DR["InvoiceID"] = dr["InvoiceID"].ToString();
                            B_DR["InvoiceNumber"] = dr["InvoiceNumber"].ToString();
                            B_DR["Reference"] = dr["Reference"].ToString();
                            B_DR["Url"] = dr["Url"].ToString();
                            B_DR["CurrencyCode"] = dr["CurrencyCode"].ToString();
                            B_DR["CurrencyRate"] = dr["CurrencyRate"].ToString();
                            B_DR["Status"] = dr["Status"].ToString();
                            B_DR["SubTotal"] = dr["SubTotal"].ToString();
                            B_DR["Total"] = dr["Total"].ToString();
                            B_DR["TotalTax"] = dr["TotalTax"].ToString();
                            B_DR["AmountCredited"] = dr["AmountCredited"].ToString();
                            B_DR["AmountDue"] = dr["AmountDue"].ToString();
                            B_DR["AmountPaid"] = dr["AmountPaid"].ToString();
                            B_DR["SentToContact"] = dr["SentToContact"].ToString();
                            B_DR["UpdatedDateUTC"] = dr["UpdatedDateUTC"].ToString();
                            B_DR["PaymentDate"] = dr["PaymentDate"].ToString();
                            B_DR["PaymentCurrencyRate"] = dr["PaymentCurrencyRate"].ToString();
                            B_DR["PaymentAmount"] = dr["PaymentAmount"].ToString();
                            B_DR["PaymentRefernces"] = dr["PaymentRefernces"].ToString();
                            // Only the line item columns differ between the rows of one invoice.
                            B_DR["LineItemsDescription"] = li.Description;
                            B_DR["LineItemsQuantity"] = li.Quantity;
                            B_DR["LineItemsUnitAmount"] = li.UnitAmount;
                            B_DR["LineItemsItemCode"] = li.ItemCode;
                            B_DR["LineItemsAccountCode"] = li.AccountCode;
                            B_DR["LineItemsTaxType"] = li.TaxType;
                            B_DR["LineItemsTaxAmount"] = li.TaxAmount;
                            B_DR["LineItemsLineAmount"] = li.LineAmount;
                            // Each copy is added as soon as it is filled, so the rows keep the
                            // order of the line items.
                            dt.Rows.Add(B_DR);
                        }
                    }
                }
            }
            // Both invoice tables use the name "Invoice", so one must be renamed before the two
            // can be placed in the same DataSet.
            dt.TableName = "Invoice";
            return dt;
        }

       


        /// <summary>
        /// Builds the receivable-invoice table with the same columns, filter shape and row
        /// expansion as CreateInvoiceDataTableForXero, but keeps only invoices whose Type is
        /// ACCREC. Unlike that method, the payment date conversion here has no try block, so an
        /// exception from it ends the whole call.
        /// </summary>
        public DataTable CreateInvoiceCustomerDataTableForXero(List<Xero.NetStandard.OAuth2.Model.Accounting.Invoice> allinvoices)
        {
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            dt.Columns.Add("Type");
            dt.Columns.Add("Contact Name");
            dt.Columns.Add("LineItemsDescription");
            dt.Columns.Add("LineItemsQuantity");
            dt.Columns.Add("LineItemsUnitAmount");
            dt.Columns.Add("LineItemsItemCode");
            dt.Columns.Add("LineItemsAccountCode");
            dt.Columns.Add("LineItemsTaxType");
            dt.Columns.Add("LineItemsTaxAmount");
            dt.Columns.Add("LineItemsLineAmount");
            dt.Columns.Add("LineAmountTypes");
            dt.Columns.Add("Date");
            dt.Columns.Add("DueDate");
            dt.Columns.Add("InvoiceID");
            dt.Columns.Add("InvoiceNumber");
            dt.Columns.Add("Reference");
            dt.Columns.Add("Url");
            dt.Columns.Add("CurrencyCode");
            dt.Columns.Add("CurrencyRate");
            dt.Columns.Add("Status");
            dt.Columns.Add("SubTotal");
            dt.Columns.Add("Total");
            dt.Columns.Add("TotalTax");
            dt.Columns.Add("AmountCredited");
            dt.Columns.Add("AmountDue");
            dt.Columns.Add("AmountPaid");
            dt.Columns.Add("SentToContact");
            dt.Columns.Add("UpdatedDateUTC");
            dt.Columns.Add("PaymentDate");
            dt.Columns.Add("PaymentCurrencyRate");
            dt.Columns.Add("PaymentAmount");
            dt.Columns.Add("PaymentRefernces");
            foreach (var obj in allinvoices)
            {
                DataRow dr = dt.NewRow();
                // Invoices with a null Contact or any other Type are skipped. Splitting one list
                // between this method and the payable method therefore places each ACCREC or
                // ACCPAY invoice in exactly one table, and places invoices of other types in
                // neither.
                if (obj.Contact != null && obj.Type == Xero.NetStandard.OAuth2.Model.Accounting.Invoice.TypeEnum.ACCREC)
                {
                    dr["Type"] = obj.Type;
                    if (obj.Contact.Name == string.Empty)
                    {
                        dr["Contact Name"] = string.Empty;
                    }
                    else
                    {
                        dr["Contact Name"] = obj.Contact.Name;
                    }
                    dr["LineAmountTypes"] = obj.LineAmountTypes;
                    if (obj.Date == null)
                    {
                        dr["Date"] = null;
                    }
                    else
                    {
                        DateTime dtstr = obj.Date.Value;
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["Date"] = dtstr.ToString("MM-dd-yyyy"); 
                        }  else
                        {
                            dr["Date"] = dtstr.ToString("dd-MM-yyyy"); 
                        }
                    }
                    if (obj.DueDate == null)
                    {
                        dr["DueDate"] = null;
                    }
                    else
                    {
                        DateTime dtstrdu = obj.DueDate.Value;
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["DueDate"] = dtstrdu.ToString("MM-dd-yyyy");
                        }
                        else
                        {
                            dr["DueDate"] = dtstrdu.ToString("dd-MM-yyyy");
                        }
                    }
                    if (obj.InvoiceID == null)
                    {
                        dr["InvoiceID"] = null;
                    }
                    else
                    {
                        dr["InvoiceID"] = obj.InvoiceID;
                    }
                    if (obj.InvoiceNumber == null)
                    {
                        dr["InvoiceNumber"] = null;
                    }
                    else
                    {
                        dr["InvoiceNumber"] = obj.InvoiceNumber;
                    }
                    if (obj.Reference == string.Empty)
                    {
                        dr["Reference"] = null;
                    }
                    else
                    {
                        dr["Reference"] = obj.Reference;
                    }
                    if (obj.Url == string.Empty)
                    {
                        dr["Url"] = null;
                    }
                    else
                    {
                        dr["Url"] = obj.Url;
                    }
                    dr["CurrencyCode"] = obj.CurrencyCode;
                    if (obj.CurrencyRate == null)
                    {
                        dr["CurrencyRate"] = null;
                    }
                    else
                    {
                        dr["CurrencyRate"] = obj.CurrencyRate;
                    }
                    dr["Status"] = obj.Status;
                    if (obj.SubTotal == null)
                    {
                        dr["SubTotal"] = null;
                    }
                    else
                    {
                        dr["SubTotal"] = obj.SubTotal;
                    }
                    if (obj.Total == null)
                    {
                        dr["Total"] = null;
                    }
                    else
                    {
                        dr["Total"] = obj.Total;
                    }
                    if (obj.TotalTax == null)
                    {
                        dr["TotalTax"] = null;
                    }
                    else
                    {
                        dr["TotalTax"] = obj.TotalTax;
                    }
                    if (obj.AmountCredited == null)
                    {
                        dr["AmountCredited"] = null;
                    }
                    else
                    {
                        dr["AmountCredited"] = obj.AmountCredited;
                    }
                    if (obj.AmountDue == null)
                    {
                        dr["AmountDue"] = null;
                    }
                    else
                    {
                        dr["AmountDue"] = obj.AmountDue;
                    }
                    if (obj.AmountPaid == null)
                    {
                        dr["AmountPaid"] = null;
                    }
                    else
                    {
                        dr["AmountPaid"] = obj.AmountPaid;
                    }
                    if (obj.SentToContact == null)
                    {
                        dr["SentToContact"] = null;
                    }
                    else
                    {
                        dr["SentToContact"] = obj.SentToContact;
                    }
                    if (obj.UpdatedDateUTC == null)
                    {
                        dr["UpdatedDateUTC"] = obj.UpdatedDateUTC;
                    }
                    else
                    {
                        DateTime dtstrup = obj.UpdatedDateUTC.Value;
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["UpdatedDateUTC"] = dtstrup.ToString("MM-dd-yyyy"); 
                        }
                        else
                        {
                            dr["UpdatedDateUTC"] = dtstrup.ToString("dd-MM-yyyy");
                        }
                    }

                    // The same preconditions apply as in the payable method: Payments and
                    // LineItems must be non-null for each selected invoice.
                    List<Xero.NetStandard.OAuth2.Model.Accounting.Payment> payments = new List<Xero.NetStandard.OAuth2.Model.Accounting.Payment>();
                    payments = obj.Payments;
                    int notWorked = payments.Count;
                    // The last payment wins here too, because each iteration overwrites
                    // PaymentDate, PaymentCurrencyRate, PaymentAmount and PaymentRefernces on the
                    // same row.
                    foreach (var p in payments)
                    {

                        // No try block surrounds this conversion, so a failure propagates out of
                        // the method and no table is returned.
                        DateTime dtstrpa = Convert.ToDateTime((p.Date));
                        if (CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            dr["PaymentDate"] = dtstrpa.ToString("MM-dd-yyyy"); 
                        }
                        else
                        {
                            dr["PaymentDate"] = dtstrpa.ToString("dd-MM-yyyy");
                        }
                        dr["PaymentCurrencyRate"] = p.CurrencyRate;
                        dr["PaymentAmount"] = p.Amount;
                        dr["PaymentRefernces"] = p.Reference;
                    }
                    // Row expansion follows the payable method: zero or one line item gives one
                    // row, and more than one gives one row per item.
                    List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem> lineItem = new List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem>();
                    lineItem = obj.LineItems;
                    int len = lineItem.Count;
                    if (len == 0)
                    {
                        dt.Rows.Add(dr);
                    }
                    else if (len == 1)
                    {

                        foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                        {
                            dr["LineItemsDescription"] = li.Description;
                            dr["LineItemsQuantity"] = li.Quantity;
                            dr["LineItemsUnitAmount"] = li.UnitAmount;
                            dr["LineItemsItemCode"] = li.ItemCode;
                            dr["LineItemsAccountCode"] = li.AccountCode;
                            dr["LineItemsTaxType"] = li.TaxType;
                            dr["LineItemsTaxAmount"] = li.TaxAmount;
                            dr["LineItemsLineAmount"] = li.LineAmount;
                        }
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        // Copied header columns come out as strings, so empty cells become empty
                        // strings in multi-item rows, just as in the payable table.
                        foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                        {
                            DataRow B_DR = dt.NewRow();
                            B_DR["Type"] = dr["Type"].ToString();
                            B_DR["Contact Name"] = dr["Contact Name"].ToString();
                            B_DR["LineAmountTypes"] = dr["LineAmountTypes"].ToString();
                            B_DR["Date"] = dr["Date"].ToString();
                            B_DR["DueDate"] = dr["DueDate"].ToString();
                            B_DR["InvoiceID"] = dr["InvoiceID"].ToString();
                            B_DR["InvoiceNumber"] = dr["InvoiceNumber"].ToString();
                            B_DR["Reference"] = dr["Reference"].ToString();
                            B_DR["Url"] = dr["Url"].ToString();
                            B_DR["CurrencyCode"] = dr["CurrencyCode"].ToString();
                            B_DR["CurrencyRate"] = dr["CurrencyRate"].ToString();
                            B_DR["Status"] = dr["Status"].ToString();
                            B_DR["SubTotal"] = dr["SubTotal"].ToString();
                            B_DR["Total"] = dr["Total"].ToString();
                            B_DR["TotalTax"] = dr["TotalTax"].ToString();
                            B_DR["AmountCredited"] = dr["AmountCredited"].ToString();
                            B_DR["AmountDue"] = dr["AmountDue"].ToString();
                            B_DR["AmountPaid"] = dr["AmountPaid"].ToString();
                            B_DR["SentToContact"] = dr["SentToContact"].ToString();
                            B_DR["UpdatedDateUTC"] = dr["UpdatedDateUTC"].ToString();
                            B_DR["PaymentDate"] = dr["PaymentDate"].ToString();
                            B_DR["PaymentCurrencyRate"] = dr["PaymentCurrencyRate"].ToString();
                            B_DR["PaymentAmount"] = dr["PaymentAmount"].ToString();
                            B_DR["PaymentRefernces"] = dr["PaymentRefernces"].ToString();
                            B_DR["LineItemsDescription"] = li.Description;
                            B_DR["LineItemsQuantity"] = li.Quantity;
                            B_DR["LineItemsUnitAmount"] = li.UnitAmount;
                            B_DR["LineItemsItemCode"] = li.ItemCode;
                            B_DR["LineItemsAccountCode"] = li.AccountCode;
                            B_DR["LineItemsTaxType"] = li.TaxType;
                            B_DR["LineItemsTaxAmount"] = li.TaxAmount;
                            B_DR["LineItemsLineAmount"] = li.LineAmount;
                            dt.Rows.Add(B_DR);
                        }
                    }
                }
            }
            // This table carries the same name as the payable-invoice table.
            dt.TableName = "Invoice";
            return dt;
        }
        #endregion
        #region BankTransactions
        /// <summary>
        /// Builds the bank transaction table. There is no type filter, so each transaction in the
        /// list produces at least one row. The column set adds three bank account columns, has no
        /// payment columns, and leaves out the line item code and tax amount used in the invoice
        /// tables.
        /// </summary>
        public DataTable CreateBankDataTableForXero(List<Xero.NetStandard.OAuth2.Model.Accounting.BankTransaction> allbanktransactions)
        {
            DataTable dt = new DataTable();
            dt.AcceptChanges();
            dt.Columns.Add("Type");
            dt.Columns.Add("Contact Name");
            dt.Columns.Add("LineItemsDescription");
            dt.Columns.Add("LineItemsQuantity");
            dt.Columns.Add("LineItemsUnitAmount");
            dt.Columns.Add("LineItemsAccountCode");
            dt.Columns.Add("LineItemsTaxType");
            dt.Columns.Add("LineItemsLineAmount");
            dt.Columns.Add("Bank Account Type");
            dt.Columns.Add("Bank Account Code");
            dt.Columns.Add("Bank Account Name");
            dt.Columns.Add("BankTransactionID");
            dt.Columns.Add("CurrencyCode");
            dt.Columns.Add("CurrencyRate");
            dt.Columns.Add("Date");
            dt.Columns.Add("IsReconciled");
            dt.Columns.Add("LineAmountTypes");
            dt.Columns.Add("Reference");
            dt.Columns.Add("Status");
            dt.Columns.Add("SubTotal");
            dt.Columns.Add("Total");
            dt.Columns.Add("TotalTax");
            dt.Columns.Add("UpdatedDateUTC");
            dt.Columns.Add("Url");
            foreach (var obj in allbanktransactions)
            {
                // Every row built here ends up in the table, since no transaction is filtered out.
                DataRow dr = dt.NewRow();
                dr["Type"] = obj.Type;
                // Contact and BankAccount are dereferenced without a null check, so each
                // transaction must have both set.
                dr["Contact Name"] = obj.Contact.Name;
                dr["Bank Account Type"] = obj.BankAccount.Type;
                dr["Bank Account Code"] = obj.BankAccount.Code;
                dr["Bank Account Name"] = obj.BankAccount.Name;
                dr["BankTransactionID"] = obj.BankTransactionID;
                dr["CurrencyCode"] = obj.CurrencyCode;
                // CurrencyRate, Reference, Status and the totals are assigned directly, without
                // the null or empty-string handling used in the invoice tables.
                dr["CurrencyRate"] = obj.CurrencyRate;
                if (obj.Date == null)
                {
                    dr["Date"] = null;
                }
                else
                {
                    DateTime dtstr = obj.Date.Value;
                    if (CommonUtilities.GetInstance().CountryVersion == "US")
                    {
                        dr["Date"] = dtstr.ToString("MM-dd-yyyy"); 
                    }
                    else
                    {
                        dr["Date"] = dtstr.ToString("dd-MM-yyyy");
                    }
                }
                dr["IsReconciled"] = obj.IsReconciled;
                dr["LineAmountTypes"] = obj.LineAmountTypes;
                dr["Reference"] = obj.Reference;
                dr["Status"] = obj.Status;
                dr["SubTotal"] = obj.SubTotal;
                dr["Total"] = obj.Total;
                dr["TotalTax"] = obj.TotalTax;
                if (obj.UpdatedDateUTC == null)
                {
                    dr["UpdatedDateUTC"] = null;
                }
                else
                {
                    // As with invoices, only the date part of UpdatedDateUTC is kept, in the
                    // day/month order chosen by CountryVersion.
                    DateTime dtstrup = obj.UpdatedDateUTC.Value;
                    if (CommonUtilities.GetInstance().CountryVersion == "US")
                    {
                        dr["UpdatedDateUTC"] = dtstrup.ToString("MM-dd-yyyy"); 
                    }
                    else
                    {
                        dr["UpdatedDateUTC"] = dtstrup.ToString("dd-MM-yyyy");
                    }
                }
                dr["Url"] = obj.Url;
                List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem> lineItem = new List<Xero.NetStandard.OAuth2.Model.Accounting.LineItem>();
                // A null LineItems falls back to the empty list created above, so such a
                // transaction still produces one row instead of failing on Count.
                lineItem = obj.LineItems ?? lineItem;
                int len = lineItem.Count;
                if (len == 0)
                {
                    // A transaction with no line items is added as a single row with empty line
                    // item columns.
                    dt.Rows.Add(dr);
                }
                else if (len == 1)
                {

                    foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                    {
                        dr["LineItemsDescription"] = li.Description;
                        dr["LineItemsQuantity"] = li.Quantity;
                        dr["LineItemsUnitAmount"] = li.UnitAmount;
                        dr["LineItemsAccountCode"] = li.AccountCode;
                        dr["LineItemsTaxType"] = li.TaxType;
                        dr["LineItemsLineAmount"] = li.LineAmount;
                    }
                    // With exactly one item, that item's values are written into the header row
                    // before it is added.
                    dt.Rows.Add(dr);
                }
                else
                {
                    // For a transaction with 2 line items, two rows are added with identical bank
                    // account, date and total columns; the header row dr is not added.
                    foreach (Xero.NetStandard.OAuth2.Model.Accounting.LineItem li in lineItem)
                    {
                        DataRow B_DR = dt.NewRow();
                        // Header values are copied with ToString, so unset cells become empty
                        // strings in these rows, as in the invoice tables.
                        B_DR["Type"] = dr["Type"].ToString();
                        B_DR["Contact Name"] = dr["Contact Name"].ToString();
                        B_DR["Bank Account Type"] = dr["Bank Account Type"].ToString();
                        B_DR["Bank Account Code"] = dr["Bank Account Code"].ToString();
                        B_DR["Bank Account Name"] = dr["Bank Account Name"].ToString();
                        B_DR["BankTransactionID"] = dr["BankTransactionID"].ToString();
                        B_DR["CurrencyCode"] = dr["CurrencyCode"].ToString();
                        B_DR["CurrencyRate"] = dr["CurrencyRate"].ToString();
                        B_DR["Date"] = dr["Date"].ToString();
                        B_DR["IsReconciled"] = dr["IsReconciled"].ToString();
                        B_DR["LineAmountTypes"] = dr["LineAmountTypes"].ToString();
                        B_DR["Reference"] = dr["Reference"].ToString();
                        B_DR["Status"] = dr["Status"].ToString();
                        B_DR["SubTotal"] = dr["SubTotal"].ToString();
                        B_DR["Total"] = dr["Total"].ToString();
                        B_DR["TotalTax"] = dr["TotalTax"].ToString();
                        B_DR["UpdatedDateUTC"] = dr["UpdatedDateUTC"].ToString();
                        B_DR["Url"] = dr["Url"].ToString();
                        B_DR["LineItemsDescription"] = li.Description;
                        B_DR["LineItemsQuantity"] = li.Quantity;
                        B_DR["LineItemsUnitAmount"] = li.UnitAmount;
                        B_DR["LineItemsAccountCode"] = li.AccountCode;
                        B_DR["LineItemsTaxType"] = li.TaxType;
                        B_DR["LineItemsLineAmount"] = li.LineAmount;
                        // Rows are added in line item order, directly after each one is filled.
                        dt.Rows.Add(B_DR);
                    }
                }
            }
            // The table name is spelled "Bank Transcation", so any lookup of this table by name
            // must use that exact spelling.
            dt.TableName = "Bank Transcation";
            return dt;
        }
        #endregion
        


    }
}
