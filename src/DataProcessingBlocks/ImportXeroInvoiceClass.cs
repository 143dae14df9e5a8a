/*
 * Turns the rows of a DataTable into Xero accounting Invoice objects. Consecutive rows that share
 * an invoice number are grouped into one invoice, with one line item per row.
 * ImportInvoiceXeroData reports progress and checks for cancellation through the
 * TransactionImporter form's background worker, and returns null when that worker is cancelled.
 * Each mapped column is copied onto the current invoice or its line item. An over-long or invalid
 * value raises a warning dialog, and the answer decides what happens: skip the row, abort the
 * whole import, usually shorten or default the value, or keep it and stop asking for the rest of
 * the call through the shared isIgnoreAll flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Windows.Forms;
using EDI.Constant;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Invoice = Xero.NetStandard.OAuth2.Model.Accounting.Invoice;
using Contact = Xero.NetStandard.OAuth2.Model.Accounting.Contact;
using LineItem = Xero.NetStandard.OAuth2.Model.Accounting.LineItem;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the row-to-invoice mapping and its per-run flags. Instances can come from the public
    /// constructor or from GetInstance, and only those from GetInstance share one set of flags.
    /// </summary>
    class ImportXeroInvoiceClass
    {

        #region Member Variables
        /// <summary>
        /// The one instance GetInstance hands out. It stays null until the first call to
        /// GetInstance.
        /// </summary>
        private static ImportXeroInvoiceClass m_ImportXeroInvoiceClass;
        /// <summary>
        /// Reset to false at the start of each import and set to true when the user answers Abort
        /// to any warning. While it is true, no more dialogs appear in that call. Over-long values
        /// then take the branch that keeps them whole, an unparsable date leaves the date
        /// unchanged, and an unrecognised LineAmountTypes becomes Exclusive.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;
        #endregion

        #region Constructor
        /// <summary>
        /// Does no setup. Both flags start false by default and are reset again at the start of
        /// every import.
        /// </summary>
        public ImportXeroInvoiceClass()
        {

        }
        #endregion


        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call. Because of this, the public flags set by one import are visible to anyone
        /// else holding the instance.
        /// </summary>
        public static ImportXeroInvoiceClass GetInstance()
        {
            if (m_ImportXeroInvoiceClass == null)
            {
                m_ImportXeroInvoiceClass = new ImportXeroInvoiceClass();
            }
            return m_ImportXeroInvoiceClass;
        }    

        #region Method
        /// <summary>
        ///  Build Xero invoices from the rows of the data table
        /// </summary>
        public Invoices ImportInvoiceXeroData(DataTable dt, ref string logDirectory)
        {
            // This is the result. Its _Invoices list is only created when the first invoice gets
            // its first line item, so if every row is skipped the list stays null.
            Invoices invoices = new Invoices();

            // xeroInvoice always refers to the invoice the current row adds to. It starts as a
            // blank invoice whose InvoiceNumber is null, so the first row never matches it and
            // always starts a fresh invoice, even when that row's number is empty.
            Invoice xeroInvoice = new Invoice();
            // Resetting the flags here means an Abort answered during one import does not carry
            // over into the next call on the shared instance.
            isIgnoreAll = false;
            isQuit = false;
            // Counter used only by the second pass over the rows, where it drives progress
            // reporting.
            int iDateTimeFail = 1;
            // One-based position of the row being read, used for the progress percentage and the
            // "n of m records" text. It is increased before the blank-row check, so skipped rows
            // are still counted.
            int iRow = 1;
            // Shared by Date and DueDate. It holds only the calendar part of the most recent
            // successful parse.
            DateTime oDate = new DateTime();
            string[] formats;
            string StrDate = string.Empty;


            // The layouts are tried in order with the invariant culture until one matches, so
            // day-first layouts win whenever both readings fit. For example, "03/04/2020" fails
            // "d-M-yyyy" on its separator and then matches "d/M/yyyy" as 3 April 2020.
            // "04/13/2020" fails every day-first layout because 13 is not a month, and "M/d/yyyy"
            // then reads it as 13 April 2020. No layout contains a time; any time part is cut off
            // before parsing.
            formats = new string[] {
                           "d-M-yyyy", "d/M/yyyy", "d-MM-yyyy", "d/MM/yyyy",
                           "dd-M-yyyy", "dd/M/yyyy", "dd-MM-yyyy", "dd/MM/yyyy",
                           "M-d-yyyy", "M/d/yyyy", "MM-d-yyyy", "MM/d/yyyy",
                           "M-dd-yyyy", "M/dd/yyyy", "MM-dd-yyyy", "MM/dd/yyyy",
                           "yyyy-M-d", "yyyy/M/d", "yyyy-MM-d", "yyyy/MM/d",
                           "yyyy-M-dd", "yyyy/M/dd", "yyyy-MM-dd", "yyyy/MM/dd" };

            // Finds the open form named TransactionImporter and uses its worker for progress and
            // cancellation. Application.OpenForms returns null for a form name that is not open,
            // so that form must be open when this runs, or reading the field throws.
            BackgroundWorker backgroundWorkerProcessLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            // Rows are read in table order, and only consecutive rows with the same invoice number
            // are merged. For example, numbers A, A, B, A give three invoices, with the last A
            // kept separate from the first.
            foreach (DataRow dr in dt.Rows)
            {

                // Cancellation is checked before each row. Once it is pending, the else branch at
                // the end of this loop returns null, and every invoice built so far is discarded.
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    // Pauses 100 ms on every row, so a 50-row table waits about five seconds in
                    // this pass alone.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached; for example, row 3 of 8 gives 300 /
                        // 8 = 37. The table has at least one row inside this loop, so the division
                        // cannot be by zero. Any exception from ReportProgress, such as the one
                        // BackgroundWorker throws when progress reporting is not enabled, is
                        // swallowed so that progress never stops the import.
                        backgroundWorkerProcessLoader.ReportProgress(iRow * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {

                    }
                    // Publishes text such as "3 of 8 records" on the shared CommonUtilities
                    // instance.
                    CommonUtilities.GetInstance().ValidateRowCount = iRow + " of " + dt.Rows.Count + " records";
                    iRow = iRow + 1;


                    // Skips a row only when every column is DBNull. bCheck is forced back to false
                    // after each null column until the null count reaches the column count, so it
                    // ends true only when all columns were null. For example, with three columns
                    // holding (null, null, "x"), the count stops at 2 and the row is kept. Empty
                    // strings are not DBNull, so a row of empty strings is not skipped here. Any
                    // exception in this check is ignored and the row is processed.
                    try
                    {

                        //To ignore checking header if is none
                        int iCheckColumn = 0;
                        bool bCheck = false;
                        //check weather column is null and count total no of none columns
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            bCheck = dr.IsNull(dt.Columns[col]);
                            if (bCheck == true)
                            {
                                iCheckColumn++;
                                if (iCheckColumn != dt.Columns.Count)
                                {
                                    bCheck = false;
                                }
                            }

                        }

                        // A table with no columns never enters the loop above, so bCheck stays
                        // false and its rows are processed.
                        if (bCheck == true && iCheckColumn == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }

                    // Stays empty when the column is missing, the cell is empty, or the dialog
                    // returns an answer other than the four handled below. Empty numbers still
                    // group, so consecutive rows without a number share one invoice.
                    string strInvoiceNumber = "";
                    if (dt.Columns.Contains("InvoiceNumber"))
                    {
                        if (dr["InvoiceNumber"].ToString() != string.Empty)
                        {
                            // Every warning in this method uses the same answer mapping. Cancel
                            // skips the rest of the row, No ends the import with null, Ignore goes
                            // on with a shortened value, and Abort keeps the full value and sets
                            // isIgnoreAll so no more warnings appear in this call. Any other
                            // answer assigns nothing for the field.
                            if (dr["InvoiceNumber"].ToString().Length > 500)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This InvoiceNumber ( " + dr["InvoiceNumber"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    // The DialogResult is compared through its enum name, so the
                                    // text "Cancel" matches DialogResult.Cancel, and likewise for
                                    // No, Ignore and Abort.
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        // Returning null here throws away the invoices built from
                                        // all earlier rows, not only this row.
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        // A number longer than 500 characters keeps only its first
                                        // 100 on Ignore; for example, a 600-character number
                                        // becomes its first 100 characters.
                                        strInvoiceNumber = dr["InvoiceNumber"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        // Abort keeps this value whole and silences all later
                                        // warnings in this call, for every field and every
                                        // remaining row.
                                        isIgnoreAll = true;
                                        strInvoiceNumber = dr["InvoiceNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    // Reached only after an earlier Abort, so the long number is
                                    // kept without asking.
                                    strInvoiceNumber = dr["InvoiceNumber"].ToString();
                                }

                            }
                            else
                                strInvoiceNumber = dr["InvoiceNumber"].ToString();
                        }
                    }


                    // A number equal to that of the invoice in progress means this row adds
                    // another line to it, and the assignment leaves the number unchanged. The
                    // header fields set below, such as contact, dates and reference, are then
                    // overwritten by this row wherever its cells are non-empty. The last such row
                    // of a group therefore decides them.
                    if (xeroInvoice.InvoiceNumber != null && xeroInvoice.InvoiceNumber.Equals(strInvoiceNumber))
                    {
                        xeroInvoice.InvoiceNumber = strInvoiceNumber;
                    }
                    else
                    {
                        // A new invoice is added to the result once its first line item is
                        // added, so a row skipped earlier by Cancel leaves no empty invoice in
                        // the list.
                        xeroInvoice = new Invoice();

                        // The new invoice becomes the current one before it has any line. If this
                        // row is then cancelled, the next row with the same number continues this
                        // invoice instead of starting another one.
                        xeroInvoice.InvoiceNumber = strInvoiceNumber;

                        //Add LineItems to Xero's Invoice
                        xeroInvoice.LineItems = new List<LineItem>();
                    }

                    // A fresh Contact is built for each row and holds only a name. It is assigned
                    // only when the row has a ContactName, so a row with an empty name keeps the
                    // contact taken from earlier rows of the same invoice. A value copied before a
                    // later Cancel in the same row, such as this contact, stays on the invoice
                    // even though the row's line item is dropped.
                    Contact xero_Contact = new Contact();
                    if (dt.Columns.Contains("ContactName"))
                    {
                        if (dr["ContactName"].ToString() != string.Empty)
                        {
                            // Names longer than 500 characters prompt, and Ignore keeps their
                            // first 100 characters.
                            if (dr["ContactName"].ToString().Length > 500)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This ContactName ( " + dr["ContactName"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xero_Contact.Name = dr["ContactName"].ToString().Substring(0, 100);
                                        xeroInvoice.Contact = xero_Contact;
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xero_Contact.Name = dr["ContactName"].ToString();
                                        xeroInvoice.Contact = xero_Contact;
                                    }
                                }
                                else
                                {
                                    xero_Contact.Name = dr["ContactName"].ToString();
                                    xeroInvoice.Contact = xero_Contact;
                                }

                            }
                            else
                            {
                                xero_Contact.Name = dr["ContactName"].ToString();
                                xeroInvoice.Contact = xero_Contact;
                            }

                        }
                    }




                    //-------------------------------------------------------Create and Add LineItems-------------------------------------------- 
                    LineItem xeroLineItem = new LineItem();
                    // Each row builds one line item. Its Tracking list starts empty and receives
                    // at most one entry from TrackingName1 and one from TrackingName2.
                    xeroLineItem.Tracking = new List<LineItemTracking>();

                    if (dt.Columns.Contains("LineItemsDescription"))
                    {
                        if (dr["LineItemsDescription"].ToString() != string.Empty)
                        {
                            // Descriptions longer than 100 characters prompt, and Ignore keeps
                            // only their first 25 characters.
                            if (dr["LineItemsDescription"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsDescription ( " + dr["LineItemsDescription"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroLineItem.Description = dr["LineItemsDescription"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroLineItem.Description = dr["LineItemsDescription"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroLineItem.Description = dr["LineItemsDescription"].ToString();
                                }
                            }
                            else
                            {
                                xeroLineItem.Description = dr["LineItemsDescription"].ToString();
                            }
                        }
                    }

                    if (dt.Columns.Contains("LineItemsQuantity"))
                    {
                        // Quantity is parsed as a double under the current culture's number rules
                        // and then converted to decimal. For example, "2.5" gives 2.5 in a culture
                        // that uses a dot as decimal separator, and "1e3" gives 1000.
                        double Quantity = 0;
                        if (dr["LineItemsQuantity"].ToString() != string.Empty)
                        {
                            if (dr["LineItemsQuantity"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsQuantity ( " + dr["LineItemsQuantity"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        Quantity = Convert.ToDouble(dr["LineItemsQuantity"].ToString().Substring(0, 25));
                                        xeroLineItem.Quantity = Convert.ToDecimal(Quantity);
                                        xeroInvoice.LineItems.Add(xeroLineItem);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        Quantity = Convert.ToDouble(dr["LineItemsQuantity"].ToString());
                                        xeroLineItem.Quantity = Convert.ToDecimal(Quantity);
                                    }
                                }
                                else
                                {
                                    Quantity = Convert.ToDouble(dr["LineItemsQuantity"].ToString());
                                    xeroLineItem.Quantity = Convert.ToDecimal(Quantity);
                                }
                            }
                            else
                            {
                                double dbQuantity = 0;
                                if (double.TryParse(dr["LineItemsQuantity"].ToString(), out dbQuantity))
                                {

                                    Quantity = Convert.ToDouble(dr["LineItemsQuantity"].ToString());
                                    xeroLineItem.Quantity = Convert.ToDecimal(Quantity);
                                }
                            }
                        }
                    }

                    if (dt.Columns.Contains("LineItemsUnitAmount"))
                    {
                        // Unit amount follows the quantity rules exactly: it is parsed as a double
                        // under the current culture and then converted to decimal, and only short
                        // values get a TryParse check.
                        double UnitAmount = 0;
                        if (dr["LineItemsUnitAmount"].ToString() != string.Empty)
                        {
                            if (dr["LineItemsUnitAmount"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsUnitAmount ( " + dr["LineItemsUnitAmount"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        UnitAmount = Convert.ToDouble(dr["LineItemsUnitAmount"].ToString().Substring(0, 25));
                                        xeroLineItem.UnitAmount = Convert.ToDecimal(UnitAmount);
                                        xeroInvoice.LineItems.Add(xeroLineItem);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        UnitAmount = Convert.ToDouble(dr["LineItemsUnitAmount"].ToString());
                                        xeroLineItem.UnitAmount = Convert.ToDecimal(UnitAmount);
                                    }
                                }
                                else
                                {
                                    UnitAmount = Convert.ToDouble(dr["LineItemsUnitAmount"].ToString());
                                    xeroLineItem.UnitAmount = Convert.ToDecimal(UnitAmount);
                                }
                            }
                            else
                            {
                                double dbUnitAmount = 0;
                                if (double.TryParse(dr["LineItemsUnitAmount"].ToString(), out dbUnitAmount))
                                {
                                    UnitAmount = Convert.ToDouble(dr["LineItemsUnitAmount"].ToString());
                                    xeroLineItem.UnitAmount = Convert.ToDecimal(UnitAmount);
                                }

                            }
                        }
                    }

                    if (dt.Columns.Contains("LineItemsItemCode"))
                    {
                        if (dr["LineItemsItemCode"].ToString() != string.Empty)
                        {
                            // Item codes longer than 500 characters prompt, and Ignore keeps their
                            // first 100 characters.
                            if (dr["LineItemsItemCode"].ToString().Length > 500)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsItemCode ( " + dr["LineItemsItemCode"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroLineItem.ItemCode = dr["LineItemsItemCode"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroLineItem.ItemCode = dr["LineItemsItemCode"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroLineItem.ItemCode = dr["LineItemsItemCode"].ToString();
                                }

                            }
                            else
                            {
                                xeroLineItem.ItemCode = dr["LineItemsItemCode"].ToString();
                            }

                        }
                    }


                    if (dt.Columns.Contains("LineItemsAccountCode"))
                    {
                        if (dr["LineItemsAccountCode"].ToString() != string.Empty)
                        {
                            // Account codes longer than 100 characters prompt, and Ignore keeps
                            // their first 25 characters. The code is copied as given, with no
                            // lookup.
                            if (dr["LineItemsAccountCode"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsAccountCode ( " + dr["LineItemsAccountCode"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroLineItem.AccountCode = dr["LineItemsAccountCode"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroLineItem.AccountCode = dr["LineItemsAccountCode"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroLineItem.AccountCode = dr["LineItemsAccountCode"].ToString();
                                }
                            }
                            else
                            {
                                xeroLineItem.AccountCode = dr["LineItemsAccountCode"].ToString();
                            }


                        }
                    }



                    if (dt.Columns.Contains("LineItemsTaxType"))
                    {
                        if (dr["LineItemsTaxType"].ToString() != string.Empty)
                        {
                            // Tax types longer than 100 characters prompt, and Ignore keeps their
                            // first 25 characters. The text is not checked against any list of tax
                            // types.
                            if (dr["LineItemsTaxType"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsTaxType ( " + dr["LineItemsTaxType"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroLineItem.TaxType = dr["LineItemsTaxType"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroLineItem.TaxType = dr["LineItemsTaxType"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroLineItem.TaxType = dr["LineItemsTaxType"].ToString();
                                }
                            }
                            else
                            {
                                xeroLineItem.TaxType = dr["LineItemsTaxType"].ToString();
                            }

                        }
                    }

                    if (dt.Columns.Contains("LineItemsTaxAmount"))
                    {
                        // A short tax amount is parsed directly as a decimal, and a value that
                        // does not fit, such as "1e30", is dropped silently. Over-long values
                        // still use Convert.ToDecimal.
                        decimal TaxAmount = 0;
                        if (dr["LineItemsTaxAmount"].ToString() != string.Empty)
                        {
                            if (dr["LineItemsTaxAmount"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsTaxAmount ( " + dr["LineItemsTaxAmount"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        TaxAmount = Convert.ToDecimal(dr["LineItemsTaxAmount"].ToString().Substring(0, 25));
                                        xeroLineItem.TaxAmount = TaxAmount;
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        TaxAmount = Convert.ToDecimal(dr["LineItemsTaxAmount"].ToString());
                                        xeroLineItem.TaxAmount = TaxAmount;
                                    }
                                }
                                else
                                {
                                    TaxAmount = Convert.ToDecimal(dr["LineItemsTaxAmount"].ToString());
                                    xeroLineItem.TaxAmount = TaxAmount;
                                }
                            }
                            else
                            {
                                // Uses the current culture, so "1,234.50" reads as 1234.50 where a
                                // comma groups thousands. Text that TryParse rejects leaves the
                                // line item's tax amount unset.
                                if (decimal.TryParse(dr["LineItemsTaxAmount"].ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out TaxAmount))
                                {
                                    xeroLineItem.TaxAmount = TaxAmount;
                                }

                            }
                        }
                    }
                    // Line amount is read the same way as tax amount.
                    if (dt.Columns.Contains("LineItemsLineAmount"))
                    {
                        decimal LineAmount = 0;
                        if (dr["LineItemsLineAmount"].ToString() != string.Empty)
                        {
                            // On Ignore, an over-long amount is parsed from its first 25
                            // characters only. Those characters must still form a valid number, or
                            // Convert.ToDecimal throws.
                            if (dr["LineItemsLineAmount"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This LineItemsLineAmount ( " + dr["LineItemsLineAmount"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        LineAmount = Convert.ToDecimal(dr["LineItemsLineAmount"].ToString().Substring(0, 25));
                                        xeroLineItem.LineAmount = LineAmount;
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        LineAmount = Convert.ToDecimal(dr["LineItemsLineAmount"].ToString());
                                        xeroLineItem.LineAmount = LineAmount;
                                    }
                                }
                                else
                                {
                                    LineAmount = Convert.ToDecimal(dr["LineItemsLineAmount"].ToString());
                                    xeroLineItem.LineAmount = LineAmount;
                                }
                            }
                            else
                            {
                                if (decimal.TryParse(dr["LineItemsLineAmount"].ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out LineAmount))
                                {
                                    xeroLineItem.LineAmount = LineAmount;
                                }

                            }
                        }
                    }

                    // Adds one tracking entry built from TrackingName1 and TrackingOption1. The
                    // TrackingOption1 column is read without a Contains check, so it must exist
                    // whenever TrackingName1 has a value. When its cell is empty, the option is
                    // sent as an empty string.
                    if (dt.Columns.Contains("TrackingName1"))
                    {
                        Guid trackingCategoryId = new Guid();
                        string name = "";
                        string option = "";
                        if (dr["TrackingName1"].ToString() != string.Empty)
                        {
                            // For a name longer than 100 characters, both Ignore and Abort keep
                            // the full name; unlike the other fields, Ignore does not shorten it
                            // here.
                            if (dr["TrackingName1"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This TrackingName1 ( " + dr["TrackingName1"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        name = dr["TrackingName1"].ToString();

                                        if (dr["TrackingOption1"].ToString() != string.Empty)
                                        {
                                            option = dr["TrackingOption1"].ToString();
                                        }

                                        xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        name = dr["TrackingName1"].ToString();

                                        if (dr["TrackingOption1"].ToString() != string.Empty)
                                        {
                                            option = dr["TrackingOption1"].ToString();
                                        }

                                        xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                    }
                                }
                                else
                                {
                                    name = dr["TrackingName1"].ToString();

                                    if (dr["TrackingOption1"].ToString() != string.Empty)
                                    {
                                        option = dr["TrackingOption1"].ToString();
                                    }

                                    xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                }
                            }
                            else
                            {
                                name = dr["TrackingName1"].ToString();

                                if (dr["TrackingOption1"].ToString() != string.Empty)
                                {
                                    option = dr["TrackingOption1"].ToString();
                                }

                                xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                            }

                        }
                    }


                    // Second tracking category, read exactly like the first from TrackingName2 and
                    // TrackingOption2 and appended after it in the Tracking list.
                    if (dt.Columns.Contains("TrackingName2"))
                    {
                        Guid trackingCategoryId = new Guid();
                        string name = "";
                        string option = "";
                        if (dr["TrackingName2"].ToString() != string.Empty)
                        {
                            if (dr["TrackingName2"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This TrackingName2 ( " + dr["TrackingName2"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        name = dr["TrackingName2"].ToString();

                                        if (dr["TrackingOption2"].ToString() != string.Empty)
                                        {
                                            option = dr["TrackingOption2"].ToString();
                                        }

                                        xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        name = dr["TrackingName2"].ToString();

                                        if (dr["TrackingOption2"].ToString() != string.Empty)
                                        {
                                            option = dr["TrackingOption2"].ToString();
                                        }

                                        xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                    }
                                }
                                else
                                {
                                    name = dr["TrackingName2"].ToString();

                                    if (dr["TrackingOption2"].ToString() != string.Empty)
                                    {
                                        option = dr["TrackingOption2"].ToString();
                                    }

                                    xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                                }
                            }
                            else
                            {
                                name = dr["TrackingName2"].ToString();

                                if (dr["TrackingOption2"].ToString() != string.Empty)
                                {
                                    option = dr["TrackingOption2"].ToString();
                                }

                                xeroLineItem.Tracking.Add(new LineItemTracking() { TrackingCategoryID = trackingCategoryId, Name = name, Option = option });
                            }

                        }
                    }
                    //------------------------------------------------------End Add LineItems------------------------------

                    if (dt.Columns.Contains("Date"))
                    {
                        // The literal text "<None>" is treated like an empty cell and leaves the
                        // date unset for this row.
                        if (dr["Date"].ToString() != "<None>" && dr["Date"].ToString() != string.Empty)
                        {
                            StrDate = dr["Date"].ToString();
                            // Trimming first matters here. With a leading space, as in "
                            // 2020-01-05", the cut below would otherwise keep only the empty text
                            // before that space.
                            StrDate = StrDate.Trim();
                            
                            // Only the text before the first space is parsed, which drops any time
                            // part; for example, "2020-01-05 10:30:00" becomes "2020-01-05".
                            if (StrDate.Contains(" "))
                            {
                                int i = StrDate.IndexOf(" ");
                                StrDate = StrDate.Substring(0, i);
                            }

                            DateTime Test1 = new DateTime();
                            bool bParseResult = false;
                            for (var i = 0; i < formats.Length; i++)
                            {
                                // The first format that accepts the text wins. The formats list
                                // explains how day-first and month-first inputs are resolved.
                                bParseResult = DateTime.TryParseExact(StrDate, formats[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out Test1);
                                if (bParseResult)
                                {
                                    break;
                                }
                            }

                            if (bParseResult)
                            {
                                // Keeps only the calendar date, at midnight.
                                oDate = new DateTime(Test1.Year, Test1.Month, Test1.Day);
                                xeroInvoice.Date = oDate;
                            }
                            else
                            {
                                // A date that no format accepts becomes today's date on Ignore or
                                // Abort. When isIgnoreAll is already true, no dialog appears and
                                // the invoice date is left as it was, which for a continued
                                // invoice is the date from an earlier row.
                                DateTime Test3 = DateTime.Today;
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Date (" + StrDate + ") is not valid for this mapping.Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss).If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        xeroInvoice.Date = Test3;
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroInvoice.Date = Test3;
                                    }
                                }
                            }

                        }
                    }

                    if (dt.Columns.Contains("DueDate"))
                    {
                        if (dr["DueDate"].ToString() != "<None>" && dr["DueDate"].ToString() != string.Empty)
                        {
                            // The due date goes through the same trimming, cutting and format
                            // search as Date, and reuses StrDate and oDate.
                            StrDate = dr["DueDate"].ToString();
                            StrDate = StrDate.Trim();
                            
                            if (StrDate.Contains(" "))
                            {
                                int i = StrDate.IndexOf(" ");
                                StrDate = StrDate.Substring(0, i);
                            }

                            DateTime Test1 = new DateTime();
                            bool bParseResult = false;
                            for (var i = 0; i < formats.Length; i++)
                            {
                                bParseResult = DateTime.TryParseExact(StrDate, formats[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out Test1);
                                if (bParseResult)
                                {
                                    break;
                                }
                            }

                            if (bParseResult)
                            {
                                oDate = new DateTime(Test1.Year, Test1.Month, Test1.Day);
                                xeroInvoice.DueDate = oDate;
                            }
                            else
                            {
                                // An unparsable due date falls back to today on Ignore or Abort.
                                // Once warnings are silenced, it stays unchanged instead.
                                DateTime Test3 = DateTime.Today;
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result = CommonUtilities.ShowMessage("This Date (" + StrDate + ") is not valid for this mapping.Please Enter Date in format of (yyyy-MM-dd'T'HH':'mm':'ss).If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result) == "Ignore")
                                    {
                                        xeroInvoice.DueDate = Test3;
                                    }
                                    else if (Convert.ToString(result) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroInvoice.DueDate = Test3;
                                    }
                                }
                            }

                        }
                    }

                    if (dt.Columns.Contains("LineAmountTypes"))
                    {
                        // Matching ignores case and surrounding spaces, so " Inclusive " becomes
                        // "inclusive" and maps to Inclusive. Only the three exact words are
                        // accepted, so "no tax" with a space counts as invalid.
                        string sstatus = dr["LineAmountTypes"].ToString().ToLower().Trim();

                        if (sstatus != string.Empty)
                        {
                            if (sstatus.Equals("exclusive"))
                            {
                                xeroInvoice.LineAmountTypes = LineAmountTypes.Exclusive;
                            }
                            else if (sstatus.Equals("inclusive"))
                            {
                                xeroInvoice.LineAmountTypes = LineAmountTypes.Inclusive;
                            }
                            else if (sstatus.Equals("notax"))
                            {
                                xeroInvoice.LineAmountTypes = LineAmountTypes.NoTax;
                            }
                            else if (isIgnoreAll == false)
                            {
                                // An unrecognised value prompts only while warnings are still on,
                                // and both Ignore and Abort fall back to Exclusive.
                                DialogResult result1 = CommonUtilities.ShowMessage("This LineAmountTypes value ( " + dr["LineAmountTypes"].ToString() + " )  is invalid .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                if (Convert.ToString(result1) == "Cancel")
                                {
                                    continue;
                                }
                                else if (Convert.ToString(result1) == "No")
                                {
                                    return null;
                                }
                                else if (Convert.ToString(result1) == "Ignore")
                                {
                                    xeroInvoice.LineAmountTypes = LineAmountTypes.Exclusive;
                                }
                                else if (Convert.ToString(result1) == "Abort")
                                {
                                    isIgnoreAll = true;
                                    xeroInvoice.LineAmountTypes = LineAmountTypes.Exclusive;
                                }
                            }
                            // Defaults to exclusive
                            else
                            {
                                xeroInvoice.LineAmountTypes = LineAmountTypes.Exclusive;
                            }
                        }
                    }

                    // The column is matched by the exact name "Refernces", so a column named
                    // "References" is not read. References longer than 500 characters prompt, and
                    // Ignore keeps their first 100 characters.
                    if (dt.Columns.Contains("Refernces"))
                    {
                        if (dr["Refernces"].ToString() != string.Empty)
                        {
                            if (dr["Refernces"].ToString().Length > 500)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Reference ( " + dr["Refernces"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroInvoice.Reference = dr["Refernces"].ToString().Substring(0, 100);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroInvoice.Reference = dr["Refernces"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroInvoice.Reference = dr["Refernces"].ToString();
                                }

                            }
                            else
                                xeroInvoice.Reference = dr["Refernces"].ToString();

                        }
                    }
                    if (dt.Columns.Contains("Url"))
                    {
                        if (dr["Url"].ToString() != string.Empty)
                        {
                            // Urls longer than 100 characters prompt, and Ignore keeps only their
                            // first 25 characters.
                            if (dr["Url"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Url ( " + dr["Url"].ToString() + " ) is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        xeroInvoice.Url = dr["Url"].ToString().Substring(0, 25);
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        xeroInvoice.Url = dr["Url"].ToString();
                                    }
                                }
                                else
                                {
                                    xeroInvoice.Url = dr["Url"].ToString();
                                }

                            }
                            else
                                xeroInvoice.Url = dr["Url"].ToString();

                        }
                    }

                    if (dt.Columns.Contains("CurrencyCode"))
                    {
                        if (dr["CurrencyCode"].ToString() != string.Empty && dr["CurrencyCode"].ToString() != null)
                        {
                            string currecyCode = string.Empty;
                            // The code is upper-cased before the lookup below because
                            // Enum.IsDefined compares member names case-sensitively; for example,
                            // "usd" becomes "USD". Codes longer than 100 characters prompt first,
                            // and Ignore keeps their first 100 characters.
                            if (dr["CurrencyCode"].ToString().Length > 100)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This CurrencyCode ( " + dr["CurrencyCode"].ToString() + " )  is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        currecyCode = dr["CurrencyCode"].ToString().Substring(0, 100).ToUpper();
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        currecyCode = dr["CurrencyCode"].ToString().ToUpper();
                                    }
                                }
                                else
                                {
                                    currecyCode = dr["CurrencyCode"].ToString().ToUpper();
                                }
                            }
                            else
                            {
                                currecyCode = dr["CurrencyCode"].ToString().ToUpper();
                            }

                            // IsDefined guards Enum.Parse, so an unknown code never throws here.
                            // Such a code is dropped without any warning, and the currency stays
                            // unset or as an earlier row of the same invoice set it.
                            if (Enum.IsDefined(typeof(CurrencyCode), currecyCode))
                            {
                                xeroInvoice.CurrencyCode = (CurrencyCode)Enum.Parse(typeof(CurrencyCode), currecyCode);
                            }
                        }
                    }

                    #region Status
                    if (dt.Columns.Contains("Status"))
                    {
                        if (dr["Status"].ToString() != string.Empty && dr["Status"].ToString() != null)
                        {
                            string statusValue = string.Empty;
                            // Status text longer than 25 characters prompts. Ignore keeps its
                            // first 25 characters, upper-cased, and that text still has to name a
                            // status member to be used.
                            if (dr["Status"].ToString().Length > 25)
                            {
                                if (isIgnoreAll == false)
                                {
                                    DialogResult result1 = CommonUtilities.ShowMessage("This Status (" + dr["Status"].ToString() + ") is exceeded maximum length of Xero .If you press cancel this record will not be added to Xero.If Ignore it will proceed.", MessageBoxIcon.Warning);
                                    if (Convert.ToString(result1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(result1) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(result1) == "Ignore")
                                    {
                                        statusValue = dr["Status"].ToString().Substring(0, 25).ToUpper();
                                    }
                                    else if (Convert.ToString(result1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        statusValue = dr["Status"].ToString().ToUpper();
                                    }
                                }
                                else
                                {
                                    statusValue = dr["Status"].ToString().ToUpper();
                                }
                            }
                            else
                            {
                                statusValue = dr["Status"].ToString().ToUpper();
                            }

                            // Upper-casing lets lower-case input such as "draft" match an
                            // upper-case member name. Text that names no StatusEnum member is
                            // dropped without any warning.
                            if (Enum.IsDefined(typeof(Invoice.StatusEnum), statusValue))
                            {
                                xeroInvoice.Status = (Invoice.StatusEnum)Enum.Parse(typeof(Invoice.StatusEnum), statusValue);
                            }
                        }
                    }
                    #endregion
                    // The line is added once every field of the row has been read, so a Cancel in
                    // any prompt of the row leaves it out.
                    //Add LineItem to Xero's Invoice
                    xeroInvoice.LineItems.Add(xeroLineItem);

                    //Add Invoice to Xero's Invoices
                    if (invoices._Invoices == null)
                    {
                        // The list is created only when a row reaches this point, so it exists
                        // only once at least one row has been fully read.
                        invoices._Invoices = new List<Invoice>();
                    }

                    // Once the current invoice is in the list, it is always the last entry,
                    // because grouping only ever continues the invoice in progress. Comparing by
                    // reference therefore adds each invoice exactly once. For example, rows INV1,
                    // INV1, INV2 give [INV1] after the first row, no change after the second, and
                    // [INV1, INV2] after the third.
                    if (invoices._Invoices.Count == 0 || !ReferenceEquals(invoices._Invoices[invoices._Invoices.Count - 1], xeroInvoice))
                    {
                        invoices._Invoices.Add(xeroInvoice);
                    }

                }
                else
                {
                    // Cancellation stops the import at once with null and discards all invoices
                    // collected so far.
                    return null;
                }
            }

            // A second pass over the rows changes no invoice. It repeats the 100 ms pause per row
            // and reports progress again. While cancellation is pending it skips each row instead
            // of returning null, so it never discards the result.
            foreach (DataRow dr in dt.Rows)
            {
                if (!backgroundWorkerProcessLoader.CancellationPending)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Same integer percentage as the first pass, but counted with
                        // iDateTimeFail; for example, four rows report 25, 50, 75 and 100.
                        backgroundWorkerProcessLoader.ReportProgress(iDateTimeFail * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex)
                    {

                    }
                    iDateTimeFail = iDateTimeFail + 1;

                }
            }

            // Invoices appear in the order their first line item was added. An empty table never
            // enters either loop, so it reports no progress and returns an Invoices whose list was
            // never created.
            return invoices;
        }
        #endregion
    }
}
