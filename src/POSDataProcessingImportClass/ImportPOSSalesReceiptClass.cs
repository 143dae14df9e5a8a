/*
 * Turns each row of a mapped DataTable into POS sales receipt entries. It checks every value
 * against a length limit or a number or date format before copying it. A row whose
 * SalesReceiptNumber matches a receipt already built adds only a line item to that receipt. Any
 * other row builds a new receipt with header, shipping, item and tender parts. A bad value opens a
 * dialog: the answer skips the row, ends the import with null, truncates the value, or sets the
 * isIgnoreAll field so later bad values pass without a prompt. Progress goes to the
 * TransactionImporter form's background worker, and the item department is written to the shared
 * CommonUtilities instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Streams;
using DataProcessingBlocks;
using System.Globalization;
using QBPOSEntities;
using System.Threading;

namespace POSDataProcessingImportClass
{
    public partial class ImportPOSSalesReceiptClass
    {
         /// <summary>
         /// Returns the built collection, or null when the user cancels the background worker or
         /// answers No to any validation dialog. The TransactionImporter form must be open when
         /// this runs, because its worker is fetched on entry. QBFileName is only passed to the ALU
         /// and UPC lookups. Rows are read in table order, so grouping and the shared department
         /// value follow that order.
         /// </summary>
         public POSSalesReceiptQBEntryCollection ImportPOSSalesReceiptData(String QBFileName, System.Data.DataTable dt,ref string logDirectory)
         {
             // Both flags are fields of the partial class and live beyond one call. They are reset
             // here so that an Abort answer from an earlier import does not silence the prompts of
             // this one. Within this call, isIgnoreAll stays true once set, for every later row.
             isIgnoreAll = false;
             isQuit = false;

             // This collection is both the result and the lookup table used to group rows. A
             // receipt becomes visible to later rows only after it has been added at the end of
             // the new-receipt branch.
             POSSalesReceiptQBEntryCollection rcvPOSSalesReceiptCollection = new POSSalesReceiptQBEntryCollection();

             // This is a one-based row counter used for the progress percentage and the "i of n
             // records" text. Blank or skipped rows still advance it.
             int i = 1;
             // Application.OpenForms returns null for a name with no open form. If the
             // TransactionImporter form is closed, this line throws before any row is read. The
             // worker is used only to read CancellationPending and to report progress.
             System.ComponentModel.BackgroundWorker bgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

             foreach (System.Data.DataRow dr in dt.Rows)
             {
                 // Cancellation is checked once per row, before any work on it. A cancel request
                 // that arrives while a row is being processed takes effect at the next row.
                 // Returning null drops every receipt built so far rather than returning a partial
                 // collection.
                 if (bgWorker.CancellationPending)
                     return null;


                 // Each row waits 100 milliseconds before it is processed. A table of 600 rows
                 // therefore takes at least 60 seconds, however quickly the fields are validated.
                 Thread.Sleep(100);
                 // The percentage uses integer division. With 3 rows, row 1 reports 100/3 = 33,
                 // row 2 reports 66 and row 3 reports 100. Count is at least 1 inside the loop, so
                 // the division cannot be by zero.
                 bgWorker.ReportProgress(i * 100 / dt.Rows.Count);
                 // The counter text takes the form "2 of 5 records" and is stored on the shared
                 // CommonUtilities instance for other code to display.
                 CommonUtilities.GetInstance().ValidateRowCount = "" + i + " of " + dt.Rows.Count + " records" + "";
                 // The increment comes before the blank-row test, so a skipped empty row still
                 // counts toward the progress figure and the record text.
                 i = i + 1;

                 try
                 {
                     // j counts the null cells in the row, and colCount records whether the row so
                     // far looks fully empty.
                     int j = 0;
                     bool colCount = false;

                     // This loop decides whether every cell is DBNull. Only such rows are skipped.
                     // A cell holding an empty string is not null, so a row of empty strings is
                     // still processed, and each column test below then treats its value as
                     // absent.
                     for (int k = 0; k < dt.Columns.Count; k++)
                     {
                         // colCount takes the null state of the current column. A non-null last
                         // column therefore leaves it false, whatever came before.
                         colCount = dr.IsNull(dt.Columns[k]);
                         if (colCount)
                         {
                             j++;
                             // For a null cell, colCount is cleared again unless this null is the
                             // last one needed to reach the column count. With 3 columns all null,
                             // j becomes 1 and 2 (flag cleared), then 3 (flag kept true).
                             if (j != dt.Columns.Count)
                             {
                                 colCount = false;
                             }
                         }
                     }

                     // The row is skipped only when all columns were null. With zero columns the
                     // loop never runs, colCount stays false, and the row is processed. Any
                     // exception in the check falls to the empty catch, and the row is then
                     // processed as usual.
                     if (colCount && j == dt.Columns.Count)
                         continue;
                 }
                 catch { }


                 // The date strings are declared per row, so a date from an earlier row never
                 // leaks into this one.
                 String shipDate = String.Empty;
                 String txnDate = String.Empty;

                 // dtime receives the result of each date parse. The stored dates are always
                 // re-formatted strings, not this value.
                 DateTime dtime;
                 // This instance is replaced right away by the lookup result or by null, and a
                 // fresh one is created again in the new-receipt branch.
                 POSSalesReceiptQBEntry rcvPOSSalesReceipt = new POSSalesReceiptQBEntry();

                 // Rows are grouped by SalesReceiptNumber. The collection built so far is searched
                 // with this row's raw number, and a match means the row only adds a line item to
                 // that receipt. The search covers every receipt added so far, not just the
                 // previous row, so matching rows need not be adjacent.
                 if (dt.Columns.Contains("SalesReceiptNumber"))
                 {

                     // The value passed is the unvalidated, untruncated column text. A receipt
                     // whose number was stored truncated by an Ignore answer is searched using
                     // this raw text.
                     rcvPOSSalesReceipt = rcvPOSSalesReceiptCollection.FindpurchaseOrderNumberEntry(dr["SalesReceiptNumber"].ToString());
                 }
                 else
                 {
                     // Without a SalesReceiptNumber column, no row can join another, so every row
                     // becomes its own receipt with a single line item.
                     rcvPOSSalesReceipt = null;
                 }

                     // In the new-receipt branch, the row supplies header fields, one shipping
                     // block, one line item and up to eight tender kinds. The receipt is added to
                     // the collection only at the end, so a Cancel answer anywhere in this branch
                     // leaves no trace of the row.
                     if (rcvPOSSalesReceipt == null)
                     {
                         rcvPOSSalesReceipt = new POSSalesReceiptQBEntry();

                         // Every text column follows the same pattern. The column must exist and
                         // be non-empty (a DBNull cell gives an empty string), then its length is
                         // compared with a limit. An over-limit value prompts the user unless
                         // isIgnoreAll is already set. Here the limit for Associate is 40
                         // characters.
                         if (dt.Columns.Contains("Associate") && dr["Associate"].ToString() != System.String.Empty)
                         {
                             if (dr["Associate"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     // The DialogResult is compared by its enum name. Cancel skips
                                     // the row, No aborts the whole import, Ignore truncates, and
                                     // Abort keeps the full value while turning prompts off. Any
                                     // other result leaves the field unset and goes on to the next
                                     // column.
                                     DialogResult result = CommonUtilities.ShowMessage("This Associate (" + dr["Associate"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                     if (Convert.ToString(result) == "Cancel")
                                     {
                                         // continue moves to the next DataRow. The half-built
                                         // receipt was never added to the collection, so it is
                                         // discarded, and a later row with the same number will
                                         // start a fresh receipt.
                                         continue;
                                     }
                                     else if (Convert.ToString(result) == "No")
                                     {
                                         // Returning null abandons the import. Receipts already
                                         // collected from earlier rows are not returned, and the
                                         // caller gets no collection at all.
                                         return null;
                                     }
                                     else if (Convert.ToString(result) == "Ignore")
                                     {
                                         // Ignore keeps the first 40 characters, so a 45-character
                                         // associate is stored as 40 characters, while the
                                         // original text is shown in the prompt only.
                                         rcvPOSSalesReceipt.Associate = dr["Associate"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         // Abort sets isIgnoreAll for the rest of this call and
                                         // stores the value untruncated. From now on, every
                                         // over-limit or unparsable value in any column is
                                         // accepted silently as it stands.
                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.Associate = dr["Associate"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     // When isIgnoreAll is already set, the over-limit value is
                                     // stored whole without a prompt, just as the Abort answer
                                     // does.
                                     rcvPOSSalesReceipt.Associate = dr["Associate"].ToString();
                                 }

                             }
                             else
                             {
                                 // Values at or under 40 characters are copied unchanged,
                                 // including a value of exactly 40.
                                 rcvPOSSalesReceipt.Associate = dr["Associate"].ToString();
                             }

                         }

                         // Cashier uses a 16-character limit. A 20-character name prompts, and
                         // Ignore stores its first 16 characters. Cancel and No behave as for
                         // every other column, skipping the row or ending the import.
                         if (dt.Columns.Contains("Cashier") && dr["Cashier"].ToString() != System.String.Empty)
                         {
                             if (dr["Cashier"].ToString().Length > 16)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Cashier (" + dr["Cashier"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         // Substring(0, 16) is safe here because this branch is
                                         // reached only when the length is above 16.
                                         rcvPOSSalesReceipt.Cashier = dr["Cashier"].ToString().Substring(0, 16);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.Cashier = dr["Cashier"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.Cashier = dr["Cashier"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.Cashier = dr["Cashier"].ToString();
                             }

                         }

                         // Comments are limited to 31 characters. A 40-character comment prompts,
                         // and Ignore keeps characters 0 to 30. Abort or a prior Abort keeps all
                         // 40.
                         if (dt.Columns.Contains("Comments") && dr["Comments"].ToString() != System.String.Empty)
                         {
                             if (dr["Comments"].ToString().Length > 31)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Comments (" + dr["Comments"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         // The truncation length matches the 31-character test
                                         // above, so the stored text is exactly at the limit after
                                         // Ignore.
                                         rcvPOSSalesReceipt.Comments = dr["Comments"].ToString().Substring(0, 31);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.Comments = dr["Comments"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.Comments = dr["Comments"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.Comments = dr["Comments"].ToString();
                             }

                         }

                         // The CustomerFullName column is checked against 31 characters, and its
                         // text, not a looked-up identifier, is what gets stored in
                         // CustomerListID.
                         if (dt.Columns.Contains("CustomerFullName") && dr["CustomerFullName"].ToString() != System.String.Empty)
                         {
                             if (dr["CustomerFullName"].ToString().Length > 31)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Customer Full Name (" + dr["CustomerFullName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         // Ignore stores the first 31 characters of the name in
                                         // CustomerListID. No lookup converts the name to a list
                                         // identifier at this point.
                                         rcvPOSSalesReceipt.CustomerListID = dr["CustomerFullName"].ToString().Substring(0, 31);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.CustomerListID = dr["CustomerFullName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.CustomerListID = dr["CustomerFullName"].ToString();
                                 }
                             }
                             else
                             {
                                 // A name of 31 characters or fewer goes straight into
                                 // CustomerListID as typed in the source row.
                                 rcvPOSSalesReceipt.CustomerListID = dr["CustomerFullName"].ToString();
                             }

                         }

                         // Numeric columns use a parse test instead of a length limit.
                         // decimal.TryParse with the current culture decides validity, and a valid
                         // value is re-formatted through double. An invalid value such as "abc"
                         // prompts, and Ignore or Abort store the raw text unchanged, since there
                         // is nothing to truncate.
                         if (dt.Columns.Contains("Discount") && dr["Discount"].ToString() != System.String.Empty)
                         {
                             decimal decOut;
                             // decOut is only the parse target; the stored value is produced again
                             // from the column text below.
                             if (!decimal.TryParse(dr["Discount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Discount( " + dr["Discount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         // Ignore cannot repair a non-numeric discount, so the raw
                                         // string is passed on as typed.
                                         rcvPOSSalesReceipt.Discount = dr["Discount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.Discount = dr["Discount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.Discount = dr["Discount"].ToString();
                                 }
                             }
                             else
                             {
                                 // The format pads to eight integer digits and six decimals. "7.5"
                                 // becomes "00000007.500000", "-3" becomes "-00000003.000000", and
                                 // a value with nine integer digits keeps all nine. Both the parse
                                 // and the format use the current culture, so "1,234.5" under a
                                 // comma-grouping culture gives "00001234.500000".
                                 rcvPOSSalesReceipt.Discount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["Discount"].ToString()));
                             }


                         }

                         // DiscountPercent follows the numeric pattern of Discount. There is no
                         // range check, so 150 is accepted and stored as "00000150.000000". Only a
                         // value that fails decimal.TryParse prompts the user.
                         if (dt.Columns.Contains("DiscountPercent") && dr["DiscountPercent"].ToString() != System.String.Empty)
                         {
                             decimal decOut;
                             if (!decimal.TryParse(dr["DiscountPercent"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This DiscountPercent( " + dr["DiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         rcvPOSSalesReceipt.DiscountPercent = dr["DiscountPercent"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.DiscountPercent = dr["DiscountPercent"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.DiscountPercent = dr["DiscountPercent"].ToString();
                                 }
                             }
                             else
                             {
                                 // Extra decimals are rounded by the six-place format. A percent
                                 // of 12.3456789 is stored as "00000012.345679".
                                 rcvPOSSalesReceipt.DiscountPercent = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["DiscountPercent"].ToString()));
                             }


                         }

                         // PriceLevelNumber is checked by text length, not by value, against 5
                         // characters. "123456" (six characters) prompts, and Ignore stores
                         // "12345". A non-numeric value of five characters or fewer passes without
                         // a check.
                         if (dt.Columns.Contains("PriceLevelNumber") && dr["PriceLevelNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["PriceLevelNumber"].ToString().Length > 5)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This PriceLevelNumber(" + dr["PriceLevelNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         // Truncation keeps the leading characters, so a long
                                         // number loses its last digits rather than being rounded.
                                         rcvPOSSalesReceipt.PriceLevelNumber = dr["PriceLevelNumber"].ToString().Substring(0, 5);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.PriceLevelNumber = dr["PriceLevelNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.PriceLevelNumber = dr["PriceLevelNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.PriceLevelNumber = dr["PriceLevelNumber"].ToString();
                             }

                         }

                         // PromoCode allows 10 characters. A 12-character code prompts, and Ignore
                         // keeps the first 10. The same dialog outcomes apply as for the header
                         // fields above.
                         if (dt.Columns.Contains("PromoCode") && dr["PromoCode"].ToString() != System.String.Empty)
                         {
                             if (dr["PromoCode"].ToString().Length > 10)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This PromoCode (" + dr["PromoCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         rcvPOSSalesReceipt.PromoCode = dr["PromoCode"].ToString().Substring(0, 10);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.PromoCode = dr["PromoCode"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.PromoCode = dr["PromoCode"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.PromoCode = dr["PromoCode"].ToString();
                             }

                         }

                         // The SalesOrderNumber column is limited to 32 characters, and its text
                         // is stored in SalesOrderTxnID as given. No lookup turns the order number
                         // into a transaction identifier here.
                         if (dt.Columns.Contains("SalesOrderNumber") && dr["SalesOrderNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesOrderNumber"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesOrderNumber (" + dr["SalesOrderNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         // Ignore stores the first 32 characters of the order
                                         // number in SalesOrderTxnID.
                                         rcvPOSSalesReceipt.SalesOrderTxnID = dr["SalesOrderNumber"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.SalesOrderTxnID = dr["SalesOrderNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.SalesOrderTxnID = dr["SalesOrderNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.SalesOrderTxnID = dr["SalesOrderNumber"].ToString();
                             }

                         }

                         // This number is also the grouping key checked above. It is validated
                         // only when the row starts a new receipt; rows that join an existing
                         // receipt never reach this check.
                         if (dt.Columns.Contains("SalesReceiptNumber") && dr["SalesReceiptNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptNumber"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceiptNumber (" + dr["SalesReceiptNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         // After Ignore, the stored number is the first 32
                                         // characters, while the grouping lookup for later rows
                                         // was given the raw column text.
                                         rcvPOSSalesReceipt.SalesReceiptNumber = dr["SalesReceiptNumber"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.SalesReceiptNumber = dr["SalesReceiptNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.SalesReceiptNumber = dr["SalesReceiptNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.SalesReceiptNumber = dr["SalesReceiptNumber"].ToString();
                             }

                         }

                         // SalesReceiptType allows 10 characters. Its text is not compared with
                         // any list of allowed types here; only the length is checked before it is
                         // stored.
                         if (dt.Columns.Contains("SalesReceiptType") && dr["SalesReceiptType"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptType"].ToString().Length > 10)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt Type (" + dr["SalesReceiptType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         rcvPOSSalesReceipt.SalesReceiptType = dr["SalesReceiptType"].ToString().Substring(0, 10);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.SalesReceiptType = dr["SalesReceiptType"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.SalesReceiptType = dr["SalesReceiptType"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.SalesReceiptType = dr["SalesReceiptType"].ToString();
                             }

                         }

                         // Date columns skip the empty test in the outer condition. Inside, both
                         // "<None>" and an empty string (which a DBNull cell also gives) mean no
                         // date, and ShipDate stays unset.
                         if (dt.Columns.Contains("ShipDate"))
                         {

                             if (dr["ShipDate"].ToString() != "<None>" && dr["ShipDate"].ToString() != String.Empty)
                             {


                                 shipDate = dr["ShipDate"].ToString();

                                 // The date is first parsed with the current culture. If that
                                 // fails, it is tried once more as dd/MM/yyyy in the invariant
                                 // culture, which catches day-first dates under a month-first
                                 // culture. Only when both fail does the user see a prompt.
                                 if (!DateTime.TryParse(shipDate, out dtime))
                                 {

                                     DateTime dt1 = new DateTime();
                                     bool isDate = false;

                                     try
                                     {
                                         // ParseExact needs two-digit day and month and a
                                         // four-digit year, so a value with a single-digit day
                                         // does not match this pattern. It throws, and the catch
                                         // below turns that into isDate false.
                                         dt1 = DateTime.ParseExact(shipDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                         isDate = true;
                                     }
                                     catch
                                     {
                                         isDate = false;
                                     }

                                     if (!isDate)
                                     {
                                         if (!isIgnoreAll)
                                         {
                                             DialogResult result = CommonUtilities.ShowMessage("This ShipDate (" + shipDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                 // A date that fails both parses is stored as the
                                                 // original text under Ignore or Abort, not in
                                                 // yyyy-MM-dd form.
                                                 rcvPOSSalesReceipt.ShipDate = shipDate;
                                             }
                                             else if (Convert.ToString(result) == "Abort")
                                             {

                                                 isIgnoreAll = true;
                                                 rcvPOSSalesReceipt.ShipDate = shipDate;
                                             }

                                         }
                                         else
                                         {
                                             rcvPOSSalesReceipt.ShipDate = shipDate;
                                         }
                                     }
                                     else
                                     {
                                         dtime = dt1;
                                         // A date matched by the fallback pattern is stored as
                                         // yyyy-MM-dd, the same form as a date parsed by the
                                         // current culture.
                                         rcvPOSSalesReceipt.ShipDate = dt1.ToString("yyyy-MM-dd");
                                     }


                                 }
                                 else
                                 {
                                     // TryParse already succeeded with the current culture, so
                                     // Convert.ToDateTime and DateTime.Parse, which use the same
                                     // culture, succeed too. The stored text is always yyyy-MM-dd,
                                     // with any time part dropped.
                                     dtime = Convert.ToDateTime(shipDate);
                                     rcvPOSSalesReceipt.ShipDate = DateTime.Parse(shipDate).ToString("yyyy-MM-dd");
                                 }
                             }
                         }

                         // StoreNumber allows 20 characters and is kept as text, so leading zeros
                         // in a value such as "007" survive. Longer values prompt, and Ignore
                         // keeps the first 20.
                         if (dt.Columns.Contains("StoreNumber") && dr["StoreNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["StoreNumber"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Store Number(" + dr["StoreNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         rcvPOSSalesReceipt.StoreNumber = dr["StoreNumber"].ToString().Substring(0, 20);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.StoreNumber = dr["StoreNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.StoreNumber = dr["StoreNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.StoreNumber = dr["StoreNumber"].ToString();
                             }

                         }

                         // TaxCategory allows 20 characters. It is stored on the receipt header
                         // only; line items carry their own tax code from the SalesReceiptTaxCode
                         // column further down.
                         if (dt.Columns.Contains("TaxCategory") && dr["TaxCategory"].ToString() != System.String.Empty)
                         {
                             if (dr["TaxCategory"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Tax Category(" + dr["TaxCategory"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         rcvPOSSalesReceipt.TaxCategory = dr["TaxCategory"].ToString().Substring(0, 20);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.TaxCategory = dr["TaxCategory"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.TaxCategory = dr["TaxCategory"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.TaxCategory = dr["TaxCategory"].ToString();
                             }

                         }

                         // TxnDate uses the same two-step parse as ShipDate: first the current
                         // culture, then dd/MM/yyyy. "<None>" or an empty cell leaves TxnDate
                         // unset on the receipt.
                         if (dt.Columns.Contains("TxnDate"))
                         {

                             if (dr["TxnDate"].ToString() != "<None>" && dr["TxnDate"].ToString() != String.Empty)
                             {

                                 txnDate = dr["TxnDate"].ToString();

                                 if (!DateTime.TryParse(txnDate, out dtime))
                                 {

                                     DateTime dt1 = new DateTime();
                                     bool isDate = false;

                                     try
                                     {
                                         // The fallback pattern is fixed and culture-neutral, so a
                                         // year-first value that the current culture cannot read
                                         // is not rescued by it.
                                         dt1 = DateTime.ParseExact(txnDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                         isDate = true;
                                     }
                                     catch
                                     {
                                         isDate = false;
                                     }

                                     if (!isDate)
                                     {
                                         if (!isIgnoreAll)
                                         {
                                             DialogResult result = CommonUtilities.ShowMessage("This TxnDate (" + txnDate + ") is not valid for this mapping.If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                                 // Under Ignore, the unreadable date text is stored
                                                 // as typed, while a parsed date is re-formatted;
                                                 // downstream code may therefore see either form.
                                                 rcvPOSSalesReceipt.TxnDate = txnDate;
                                             }
                                             else if (Convert.ToString(result) == "Abort")
                                             {

                                                 isIgnoreAll = true;
                                                 rcvPOSSalesReceipt.TxnDate = txnDate;
                                             }

                                         }
                                         else
                                         {
                                             rcvPOSSalesReceipt.TxnDate = txnDate;
                                         }
                                     }
                                     else
                                     {
                                         dtime = dt1;
                                         rcvPOSSalesReceipt.TxnDate = dt1.ToString("yyyy-MM-dd");
                                     }


                                 }
                                 else
                                 {
                                     dtime = Convert.ToDateTime(txnDate);
                                     // Parsed dates are written as yyyy-MM-dd whatever the input
                                     // form.
                                     rcvPOSSalesReceipt.TxnDate = DateTime.Parse(txnDate).ToString("yyyy-MM-dd");
                                 }
                             }
                         }

                         // Workstation allows 20 characters; it is the last header field read
                         // before the shipping block.
                         if (dt.Columns.Contains("Workstation") && dr["Workstation"].ToString() != System.String.Empty)
                         {
                             if (dr["Workstation"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Workstation(" + dr["Workstation"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         rcvPOSSalesReceipt.Workstation = dr["Workstation"].ToString().Substring(0, 20);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         rcvPOSSalesReceipt.Workstation = dr["Workstation"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     rcvPOSSalesReceipt.Workstation = dr["Workstation"].ToString();
                                 }
                             }
                             else
                             {
                                 rcvPOSSalesReceipt.Workstation = dr["Workstation"].ToString();
                             }

                         }

                         // A fresh shipping block is built for every new receipt. It collects
                         // address, phone, carrier and shipping amount columns, and it is attached
                         // only if at least one of them was set.
                         ShippingInformation shpAddress = new ShippingInformation();

                         // ShipAddressName allows 32 characters; over-limit values prompt, and
                         // Ignore keeps the first 32. Cancel here still discards the whole
                         // receipt, header fields included.
                         if (dt.Columns.Contains("ShipAddressName") && dr["ShipAddressName"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipAddressName"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipAddressName (" + dr["ShipAddressName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.AddressName = dr["ShipAddressName"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.AddressName = dr["ShipAddressName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.AddressName = dr["ShipAddressName"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.AddressName = dr["ShipAddressName"].ToString();
                             }

                         }

                         // ShipCity allows 31 characters. A 35-character city prompts, and Ignore
                         // stores 31 characters.
                         if (dt.Columns.Contains("ShipCity") && dr["ShipCity"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipCity"].ToString().Length > 31)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipCity (" + dr["ShipCity"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.City = dr["ShipCity"].ToString().Substring(0, 31);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.City = dr["ShipCity"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.City = dr["ShipCity"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.City = dr["ShipCity"].ToString();
                             }

                         }

                         // ShipCompanyName allows 41 characters, one of the wider limits among the
                         // shipping columns. Ignore keeps 41 characters.
                         if (dt.Columns.Contains("ShipCompanyName") && dr["ShipCompanyName"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipCompanyName"].ToString().Length > 41)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipCompanyName (" + dr["ShipCompanyName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.CompanyName = dr["ShipCompanyName"].ToString().Substring(0, 41);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.CompanyName = dr["ShipCompanyName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.CompanyName = dr["ShipCompanyName"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.CompanyName = dr["ShipCompanyName"].ToString();
                             }

                         }

                         // ShipCountry allows 32 characters and is taken as free text; no country
                         // list is checked.
                         if (dt.Columns.Contains("ShipCountry") && dr["ShipCountry"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipCountry"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipCountry (" + dr["ShipCountry"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         shpAddress.Country = dr["ShipCountry"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Country = dr["ShipCountry"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Country = dr["ShipCountry"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Country = dr["ShipCountry"].ToString();
                             }

                         }

                         // ShipFullName allows 40 characters.
                         if (dt.Columns.Contains("ShipFullName") && dr["ShipFullName"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipFullName"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipFullName (" + dr["ShipFullName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.FullName = dr["ShipFullName"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.FullName = dr["ShipFullName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.FullName = dr["ShipFullName"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.FullName = dr["ShipFullName"].ToString();
                             }

                         }

                         // ShipPhone is checked only by length (40 characters); digits and
                         // separators are not validated, so any text of that length passes.
                         if (dt.Columns.Contains("ShipPhone") && dr["ShipPhone"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipPhone"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Ship Phone (" + dr["ShipPhone"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.Phone = dr["ShipPhone"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Phone = dr["ShipPhone"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Phone = dr["ShipPhone"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Phone = dr["ShipPhone"].ToString();
                             }


                         }

                         // ShipPhone2 repeats the 40-character phone rule and goes into Phone2 of
                         // the same shipping block.
                         if (dt.Columns.Contains("ShipPhone2") && dr["ShipPhone2"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipPhone2"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Ship Phone2 (" + dr["ShipPhone2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.Phone2 = dr["ShipPhone2"].ToString().Substring(0, 40);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Phone2 = dr["ShipPhone2"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Phone2 = dr["ShipPhone2"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Phone2 = dr["ShipPhone2"].ToString();
                             }

                         }

                         // ShipPhone3 also has the 40-character limit; each phone column is
                         // checked and prompted on its own, so one long number can raise several
                         // dialogs in one row.
                         if (dt.Columns.Contains("ShipPhone3") && dr["ShipPhone3"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipPhone3"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Ship Phone3 (" + dr["ShipPhone3"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.Phone3 = dr["ShipPhone3"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Phone3 = dr["ShipPhone3"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Phone3 = dr["ShipPhone3"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Phone3 = dr["ShipPhone3"].ToString();
                             }

                         }

                         // ShipPhone4 is the last of the four phone columns, all limited to 40
                         // characters.
                         if (dt.Columns.Contains("ShipPhone4") && dr["ShipPhone4"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipPhone4"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Ship Phone4 (" + dr["ShipPhone4"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.Phone4 = dr["ShipPhone4"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Phone4 = dr["ShipPhone4"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Phone4 = dr["ShipPhone4"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Phone4 = dr["ShipPhone4"].ToString();
                             }

                         }

                         // ShipPostalCode allows 10 characters. "12345-67890" (11 characters)
                         // prompts, and Ignore stores "12345-6789".
                         if (dt.Columns.Contains("ShipPostalCode") && dr["ShipPostalCode"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipPostalCode"].ToString().Length > 10)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipPostalCode (" + dr["ShipPostalCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.PostalCode = dr["ShipPostalCode"].ToString().Substring(0, 10);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.PostalCode = dr["ShipPostalCode"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.PostalCode = dr["ShipPostalCode"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.PostalCode = dr["ShipPostalCode"].ToString();
                             }

                         }

                         // ShipBy allows 50 characters, the widest limit in the shipping block.
                         if (dt.Columns.Contains("ShipBy") && dr["ShipBy"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipBy"].ToString().Length > 50)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipBy (" + dr["ShipBy"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.ShipBy = dr["ShipBy"].ToString().Substring(0, 50);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.ShipBy = dr["ShipBy"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.ShipBy = dr["ShipBy"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.ShipBy = dr["ShipBy"].ToString();
                             }

                         }

                         // The Shipping amount follows the numeric rule and is stored on the
                         // shipping block, not on the receipt. A valid "12" becomes
                         // "00000012.000000"; an invalid value is kept raw under Ignore.
                         if (dt.Columns.Contains("Shipping") && dr["Shipping"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["Shipping"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Shipping ( " + dr["Shipping"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         shpAddress.Shipping = dr["Shipping"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Shipping = dr["Shipping"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Shipping = dr["Shipping"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Shipping = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["Shipping"].ToString()));
                             }


                         }

                         // ShipState allows 21 characters.
                         if (dt.Columns.Contains("ShipState") && dr["ShipState"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipState"].ToString().Length > 21)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipState (" + dr["ShipState"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         shpAddress.State = dr["ShipState"].ToString().Substring(0, 21);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.State = dr["ShipState"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.State = dr["ShipState"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.State = dr["ShipState"].ToString();
                             }

                         }

                         // ShipStreet allows 41 characters.
                         if (dt.Columns.Contains("ShipStreet") && dr["ShipStreet"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipStreet"].ToString().Length > 41)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipStreet (" + dr["ShipStreet"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         shpAddress.Street = dr["ShipStreet"].ToString().Substring(0, 41);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Street = dr["ShipStreet"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Street = dr["ShipStreet"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Street = dr["ShipStreet"].ToString();
                             }

                         }

                         // ShipStreet2 allows 41 characters, like the first street line.
                         if (dt.Columns.Contains("ShipStreet2") && dr["ShipStreet2"].ToString() != System.String.Empty)
                         {
                             if (dr["ShipStreet2"].ToString().Length > 41)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This ShipStreet2 (" + dr["ShipStreet2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         shpAddress.Street2 = dr["ShipStreet2"].ToString().Substring(0, 41);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         shpAddress.Street2 = dr["ShipStreet2"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     shpAddress.Street2 = dr["ShipStreet2"].ToString();
                                 }
                             }
                             else
                             {
                                 shpAddress.Street2 = dr["ShipStreet2"].ToString();
                             }

                         }

                         // The block is attached only when at least one field is non-null. Fields
                         // whose columns were missing or empty stay unset, so a row with no
                         // shipping columns adds no shipping entry.
                         if (shpAddress.AddressName != null || shpAddress.City != null || shpAddress.CompanyName != null || shpAddress.Country != null || shpAddress.FullName != null || shpAddress.Phone != null || shpAddress.Phone2 != null || shpAddress.Phone3 != null || shpAddress.Phone4 != null || shpAddress.PostalCode != null || shpAddress.State != null || shpAddress.Street != null || shpAddress.Street2 != null || shpAddress.ShipBy != null || shpAddress.Shipping != null)
                         {
                             rcvPOSSalesReceipt.ShippingInformation.Add(shpAddress);
                         }

                         // Each row contributes at most one line item. Later rows with the same
                         // SalesReceiptNumber add further items to the same receipt through the
                         // other branch.
                         SalesReceiptItemAdd RcvSalesReceiptItem = new SalesReceiptItemAdd();

                         // SalesReceiptALU allows 20 characters. The ALU lookup runs only for
                         // values within the limit; an over-limit ALU kept under Ignore or Abort
                         // is stored without a lookup.
                         if (dt.Columns.Contains("SalesReceiptALU") && dr["SalesReceiptALU"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptALU"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt ALU (" + dr["SalesReceiptALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString().Substring(0, 20);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();

                                 // When ALU lookup is switched on in the shared settings, Desc1 is
                                 // filled from the QuickBooks POS company file using this ALU. The
                                 // ItemName and UPC steps below run later and can replace or clear
                                 // this Desc1.
                                 if (CommonUtilities.GetInstance().ALULookup)
                                 {
                                     RcvSalesReceiptItem.Desc1 = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, RcvSalesReceiptItem.ALU);
                                 }
                             }
                         }

                         // SalesReceiptAssociate is the line item's associate, separate from the
                         // header Associate column, and shares its 40-character limit.
                         if (dt.Columns.Contains("SalesReceiptAssociate") && dr["SalesReceiptAssociate"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptAssociate"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt Associate (" + dr["SalesReceiptAssociate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                             }


                         }

                         // SalesReceiptAttribute allows 12 characters. A 15-character attribute
                         // prompts, and Ignore keeps 12.
                         if (dt.Columns.Contains("SalesReceiptAttribute") && dr["SalesReceiptAttribute"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptAttribute"].ToString().Length > 12)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt  Attribute (" + dr["SalesReceiptAttribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString().Substring(0, 12);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                             }
                         }

                         // The line commission uses the numeric rule. "2.5" is stored as
                         // "00000002.500000".
                         if (dt.Columns.Contains("SalesReceiptCommission") && dr["SalesReceiptCommission"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptCommission"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt Commission( " + dr["SalesReceiptCommission"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Commission = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptCommission"].ToString()));
                             }


                         }

                         // ItemName writes Desc1 and so overrides any name set by the ALU lookup
                         // above. The test allows 31 characters.
                         if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != System.String.Empty)
                         {
                             if (dr["ItemName"].ToString().Length > 31)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This  ItemName (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         // Ignore keeps the first 30 characters, one fewer than
                                         // the 31 allowed by the test, so a 40-character name is
                                         // stored as 30 characters.
                                         RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString().Substring(0, 30);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                             }

                         }

                         // The department is written to the shared CommonUtilities instance, not
                         // to this line item. It outlives the row, so a later row without this
                         // column still sees the last department set, and the final value after
                         // the loop is the last one read.
                         if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != System.String.Empty)
                         {
                             if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         // Ignore stores the first 30 characters of the department
                                         // on the shared instance, replacing whatever an earlier
                                         // row had left there.
                                         CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                 }
                             }
                             else
                             {
                                 CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                             }
                         }

                         // SalesReceiptDesc2 allows 500 characters, by far the widest limit here.
                         // A longer description prompts, and Ignore keeps the first 500.
                         if (dt.Columns.Contains("SalesReceiptDesc2") && dr["SalesReceiptDesc2"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptDesc2"].ToString().Length > 500)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Desc2 (" + dr["SalesReceiptDesc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString().Substring(0, 500);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                             }

                         }

                         // The line discount uses the numeric rule, separate from the header
                         // Discount column. Both can be set on the same row.
                         if (dt.Columns.Contains("SalesReceiptDiscount") && dr["SalesReceiptDiscount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptDiscount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount( " + dr["SalesReceiptDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Discount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptDiscount"].ToString()));
                             }


                         }

                         // The line discount percent has no range check. "0.5" is stored as
                         // "00000000.500000".
                         if (dt.Columns.Contains("SalesReceiptDiscountPercent") && dr["SalesReceiptDiscountPercent"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptDiscountPercent"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount Percent( " + dr["SalesReceiptDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.DiscountPercent = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptDiscountPercent"].ToString()));
                             }


                         }

                         // SalesReceiptDiscountType allows 32 characters and is not checked
                         // against a fixed set of values.
                         if (dt.Columns.Contains("SalesReceiptDiscountType") && dr["SalesReceiptDiscountType"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptDiscountType"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount Type (" + dr["SalesReceiptDiscountType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                             }

                         }

                         // The extended price is taken as given and is not checked against price
                         // times quantity. A valid value is padded to "00000000.000000" form.
                         if (dt.Columns.Contains("SalesReceiptExtendedPrice") && dr["SalesReceiptExtendedPrice"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptExtendedPrice"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Extended Price( " + dr["SalesReceiptExtendedPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.ExtendedPrice = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptExtendedPrice"].ToString()));
                             }


                         }

                         // The unit price uses the numeric rule. "19.99" becomes
                         // "00000019.990000".
                         if (dt.Columns.Contains("SalesReceiptPrice") && dr["SalesReceiptPrice"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptPrice"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Price( " + dr["SalesReceiptPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Price = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptPrice"].ToString()));
                             }


                         }

                         // Qty is checked only by length (40 characters), not parsed as a number,
                         // so "abc" passes and is stored unchanged.
                         if (dt.Columns.Contains("SalesReceiptQty") && dr["SalesReceiptQty"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptQty"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Qty (" + dr["SalesReceiptQty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                             }

                         }

                         // SalesReceiptSerialNumber allows 25 characters.
                         if (dt.Columns.Contains("SalesReceiptSerialNumber") && dr["SalesReceiptSerialNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptSerialNumber"].ToString().Length > 25)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Serial Number (" + dr["SalesReceiptSerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString().Substring(0, 25);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                             }

                         }

                         // SalesReceiptSize allows 12 characters.
                         if (dt.Columns.Contains("SalesReceiptSize") && dr["SalesReceiptSize"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptSize"].ToString().Length > 12)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Size (" + dr["SalesReceiptSize"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString().Substring(0, 12);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                             }

                         }

                         // SalesReceiptTaxCode allows 40 characters and sets the line's tax code.
                         if (dt.Columns.Contains("SalesReceiptTaxCode") && dr["SalesReceiptTaxCode"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptTaxCode"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt TaxCode (" + dr["SalesReceiptTaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                             }

                         }

                         // SalesReceiptUnitOfMeasure allows 20 characters.
                         if (dt.Columns.Contains("SalesReceiptUnitOfMeasure") && dr["SalesReceiptUnitOfMeasure"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptUnitOfMeasure"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Unit Of Measure (" + dr["SalesReceiptUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString().Substring(0, 20);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                             }

                         }

                         // SalesReceiptUPC allows 18 characters. A UPC within the limit can
                         // trigger the UPC lookup; an over-limit UPC kept under Ignore or Abort
                         // skips it.
                         if (dt.Columns.Contains("SalesReceiptUPC") && dr["SalesReceiptUPC"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptUPC"].ToString().Length > 18)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt UPC (" + dr["SalesReceiptUPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString().Substring(0, 18);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();

                                 // With UPC lookup switched on, the same helper is called with the
                                 // UPC in the second argument, and its result is stored as the
                                 // item's ListID. Because this runs after the ALU and ItemName
                                 // steps, its outcome takes effect last.
                                 if (CommonUtilities.GetInstance().UPCLookup)
                                 {
                                     RcvSalesReceiptItem.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, RcvSalesReceiptItem.UPC, null);
                                     // A non-null ListID clears Desc1, dropping any name from the
                                     // ALU lookup or ItemName. When the lookup returns null, Desc1
                                     // keeps whatever the earlier steps set.
                                     if (RcvSalesReceiptItem.ListID != null)
                                     {
                                         RcvSalesReceiptItem.Desc1 = null;
                                     }
                                 }
                             }
                         }

                         // The item is added when any checked field is non-null. ListID is not in
                         // the test, but it can only be set after UPC is set, so a UPC lookup
                         // alone still adds the item. A row with none of the item columns adds no
                         // line.
                         if (RcvSalesReceiptItem.ALU != null || RcvSalesReceiptItem.Associate != null || RcvSalesReceiptItem.Attribute != null || RcvSalesReceiptItem.Commission != null || RcvSalesReceiptItem.Desc1 != null || RcvSalesReceiptItem.Desc2 != null || RcvSalesReceiptItem.Discount != null || RcvSalesReceiptItem.DiscountPercent != null || RcvSalesReceiptItem.DiscountType != null || RcvSalesReceiptItem.ExtendedPrice != null || RcvSalesReceiptItem.Price != null || RcvSalesReceiptItem.Qty != null || RcvSalesReceiptItem.SerialNumber != null || RcvSalesReceiptItem.Size != null || RcvSalesReceiptItem.TaxCode != null || RcvSalesReceiptItem.UnitOfMeasure != null || RcvSalesReceiptItem.UPC != null)
                         {
                             rcvPOSSalesReceipt.SalesReceiptItemAdd.Add(RcvSalesReceiptItem);
                         }

                         // Each tender kind gets a fresh object per new receipt and is attached
                         // only if one of its fields was set. A row can therefore add several
                         // tender kinds at once.
                         TenderAccountAdd RcvTenderAccountAdd = new TenderAccountAdd();


                         // The account tender amount uses the numeric rule; a valid "50" is stored
                         // as "00000050.000000".
                         if (dt.Columns.Contains("AccountTenderAmount") && dr["AccountTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["AccountTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Account TenderAmount ( " + dr["AccountTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderAccountAdd.TenderAmount = dr["AccountTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderAccountAdd.TenderAmount = dr["AccountTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderAccountAdd.TenderAmount = dr["AccountTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderAccountAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["AccountTenderAmount"].ToString()));
                             }

                         }

                         // The account tip is optional and independent of the tender amount;
                         // either one alone is enough to attach the account tender.
                         if (dt.Columns.Contains("AccountTipAmount") && dr["AccountTipAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["AccountTipAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Account Tip Amount ( " + dr["AccountTipAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderAccountAdd.TipAmount = dr["AccountTipAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderAccountAdd.TipAmount = dr["AccountTipAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderAccountAdd.TipAmount = dr["AccountTipAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderAccountAdd.TipAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["AccountTipAmount"].ToString()));
                             }

                         }


                         // The account tender is attached when either amount is present.
                         if (RcvTenderAccountAdd.TenderAmount != null || RcvTenderAccountAdd.TipAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderAccountAdd.Add(RcvTenderAccountAdd);

                         }


                         // The cash tender has only an amount, so it is attached only when
                         // CashTenderAmount was supplied.
                         TenderCashAdd RcvTenderCashAdd = new TenderCashAdd();


                         // The cash amount uses the numeric rule; an unparsable value kept under
                         // Ignore is stored raw, which still makes the tender non-null and
                         // attached.
                         if (dt.Columns.Contains("CashTenderAmount") && dr["CashTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["CashTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Cash TenderAmount ( " + dr["CashTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvTenderCashAdd.TenderAmount = dr["CashTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCashAdd.TenderAmount = dr["CashTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCashAdd.TenderAmount = dr["CashTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCashAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["CashTenderAmount"].ToString()));
                             }

                         }

                         // A cash tender is added only when an amount was set, valid or accepted
                         // raw.
                         if (RcvTenderCashAdd.TenderAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderCashAdd.Add(RcvTenderCashAdd);

                         }


                         // The check tender combines a check number with an amount; either one
                         // attaches it.
                         TenderCheckAdd RcvTenderCheckAdd = new TenderCheckAdd();

                         // CheckNumber is text with a 40-character limit; it is not parsed as a
                         // number, so letters pass.
                         if (dt.Columns.Contains("CheckNumber") && dr["CheckNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["CheckNumber"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Check Number (" + dr["CheckNumber"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderCheckAdd.CheckNumber = dr["CheckNumber"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCheckAdd.CheckNumber = dr["CheckNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCheckAdd.CheckNumber = dr["CheckNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCheckAdd.CheckNumber = dr["CheckNumber"].ToString();
                             }

                         }

                         // The check amount uses the numeric rule, e.g. "120.5" becomes
                         // "00000120.500000".
                         if (dt.Columns.Contains("CheckTenderAmount") && dr["CheckTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["CheckTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Check TenderAmount ( " + dr["CheckTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderCheckAdd.TenderAmount = dr["CheckTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCheckAdd.TenderAmount = dr["CheckTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCheckAdd.TenderAmount = dr["CheckTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCheckAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["CheckTenderAmount"].ToString()));
                             }

                         }

                         // A check number without an amount still attaches a check tender, and so
                         // does an amount without a number.
                         if (RcvTenderCheckAdd.CheckNumber != null || RcvTenderCheckAdd.TenderAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderCheckAdd.Add(RcvTenderCheckAdd);

                         }


                         // The credit card tender collects card name, amount and tip from three
                         // columns.
                         TenderCreditCardAdd RcvTenderCreditCardAdd = new TenderCreditCardAdd();

                         // CreditCardName allows 40 characters.
                         if (dt.Columns.Contains("CreditCardName") && dr["CreditCardName"].ToString() != System.String.Empty)
                         {

                             if (dr["CreditCardName"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This CreditCard Name (" + dr["CreditCardName"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderCreditCardAdd.CardName = dr["CreditCardName"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCreditCardAdd.CardName = dr["CreditCardName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCreditCardAdd.CardName = dr["CreditCardName"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCreditCardAdd.CardName = dr["CreditCardName"].ToString();
                             }

                         }

                         // The credit card amount follows the numeric rule.
                         if (dt.Columns.Contains("CreditCardTenderAmount") && dr["CreditCardTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["CreditCardTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This CreditCard TenderAmount ( " + dr["CreditCardTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderCreditCardAdd.TenderAmount = dr["CreditCardTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCreditCardAdd.TenderAmount = dr["CreditCardTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCreditCardAdd.TenderAmount = dr["CreditCardTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCreditCardAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["CreditCardTenderAmount"].ToString()));
                             }
                         }

                         // The credit card tip follows the numeric rule and is attached even when
                         // no card amount is present.
                         if (dt.Columns.Contains("CreditCardTipAmount") && dr["CreditCardTipAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["CreditCardTipAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This CreditCard Tip Amount ( " + dr["CreditCardTipAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderCreditCardAdd.TipAmount = dr["CreditCardTipAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderCreditCardAdd.TipAmount = dr["CreditCardTipAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderCreditCardAdd.TipAmount = dr["CreditCardTipAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderCreditCardAdd.TipAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["CreditCardTipAmount"].ToString()));
                             }

                         }

                         // The credit card tender is attached if any of name, amount or tip is
                         // set.
                         if (RcvTenderCreditCardAdd.CardName != null || RcvTenderCreditCardAdd.TenderAmount != null || RcvTenderCreditCardAdd.TipAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderCreditCardAdd.Add(RcvTenderCreditCardAdd);

                         }


                         // The debit card tender carries a cashback amount and a tender amount.
                         TenderDebitCardAdd RcvTenderDebitCardAdd = new TenderDebitCardAdd();

                         // Cashback follows the numeric rule; "20" is stored as "00000020.000000".
                         if (dt.Columns.Contains("DebitCardCashback") && dr["DebitCardCashback"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["DebitCardCashback"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This DebitCard CashBack ( " + dr["DebitCardCashback"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvTenderDebitCardAdd.Cashback = dr["DebitCardCashback"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderDebitCardAdd.Cashback = dr["DebitCardCashback"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderDebitCardAdd.Cashback = dr["DebitCardCashback"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderDebitCardAdd.Cashback = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["DebitCardCashback"].ToString()));
                             }


                         }

                         // The debit amount follows the numeric rule.
                         if (dt.Columns.Contains("DebitCardTenderAmount") && dr["DebitCardTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["DebitCardTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This DebitCard TenderAmount ( " + dr["DebitCardTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderDebitCardAdd.TenderAmount = dr["DebitCardTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderDebitCardAdd.TenderAmount = dr["DebitCardTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderDebitCardAdd.TenderAmount = dr["DebitCardTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderDebitCardAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["DebitCardTenderAmount"].ToString()));
                             }
                         }


                         // Either the cashback or the amount alone attaches the debit tender.
                         if (RcvTenderDebitCardAdd.Cashback != null || RcvTenderDebitCardAdd.TenderAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderDebitCardAdd.Add(RcvTenderDebitCardAdd);

                         }


                         // The deposit tender has just an amount field.
                         TenderDepositAdd RcvTenderDepositAdd = new TenderDepositAdd();

                         // The deposit amount follows the numeric rule.
                         if (dt.Columns.Contains("DepositTenderAmount") && dr["DepositTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["DepositTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Deposit TenderAmount  ( " + dr["DepositTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderDepositAdd.TenderAmount = dr["DepositTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderDepositAdd.TenderAmount = dr["DepositTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderDepositAdd.TenderAmount = dr["DepositTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderDepositAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["DepositTenderAmount"].ToString()));
                             }
                         }


                         // The deposit tender is attached only when an amount is present.
                         if (RcvTenderDepositAdd.TenderAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderDepositAdd.Add(RcvTenderDepositAdd);

                         }


                         // The gift certificate tender pairs a certificate number with an amount.
                         TenderGiftAdd RcvTenderGiftAdd = new TenderGiftAdd();

                         // GiftCertificateNumber allows 40 characters and is kept as text.
                         if (dt.Columns.Contains("GiftCertificateNumber") && dr["GiftCertificateNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["GiftCertificateNumber"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Gift CertificateNumber (" + dr["GiftCertificateNumber"].ToString() + ") is exceeded maximum length of quickbooks pos .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvTenderGiftAdd.GiftCertificateNumber = dr["GiftCertificateNumber"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderGiftAdd.GiftCertificateNumber = dr["GiftCertificateNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderGiftAdd.GiftCertificateNumber = dr["GiftCertificateNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderGiftAdd.GiftCertificateNumber = dr["GiftCertificateNumber"].ToString();
                             }

                         }

                         // The gift certificate amount follows the numeric rule.
                         if (dt.Columns.Contains("GiftTenderAmount") && dr["GiftTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["GiftTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Gift TenderAmount ( " + dr["GiftTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderGiftAdd.TenderAmount = dr["GiftTenderAmount"].ToString();
                                     }
                                     // The four dialog names are distinct, so this plain if
                                     // behaves like the else-if chains elsewhere: at most one of
                                     // the four branches runs.
                                     if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderGiftAdd.TenderAmount = dr["GiftTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderGiftAdd.TenderAmount = dr["GiftTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderGiftAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["GiftTenderAmount"].ToString()));
                             }

                         }

                         // Either the certificate number or the amount attaches the gift tender.
                         if (RcvTenderGiftAdd.GiftCertificateNumber != null || RcvTenderGiftAdd.TenderAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderGiftAdd.Add(RcvTenderGiftAdd);

                         }

                         // The gift card tender, unlike the gift certificate, carries an amount
                         // and a tip but no number.
                         TenderGiftCardAdd RcvTenderGiftCardAdd = new TenderGiftCardAdd();

                         // The gift card amount follows the numeric rule.
                         if (dt.Columns.Contains("GiftCardTenderAmount") && dr["GiftCardTenderAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["GiftCardTenderAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This GiftCard TenderAmount ( " + dr["GiftCardTenderAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderGiftCardAdd.TenderAmount = dr["GiftCardTenderAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderGiftCardAdd.TenderAmount = dr["GiftCardTenderAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderGiftCardAdd.TenderAmount = dr["GiftCardTenderAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderGiftCardAdd.TenderAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["GiftCardTenderAmount"].ToString()));
                             }
                         }

                         // The gift card tip follows the numeric rule.
                         if (dt.Columns.Contains("GiftCardTipAmount") && dr["GiftCardTipAmount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["GiftCardTipAmount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Gift Card Tip Amount ( " + dr["GiftCardTipAmount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvTenderGiftCardAdd.TipAmount = dr["GiftCardTipAmount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvTenderGiftCardAdd.TipAmount = dr["GiftCardTipAmount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvTenderGiftCardAdd.TipAmount = dr["GiftCardTipAmount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvTenderGiftCardAdd.TipAmount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["GiftCardTipAmount"].ToString()));
                             }

                         }

                         // Either gift card amount attaches the tender.
                         if (RcvTenderGiftCardAdd.TenderAmount != null || RcvTenderGiftCardAdd.TipAmount != null)
                         {
                             rcvPOSSalesReceipt.TenderGiftCardAdd.Add(RcvTenderGiftCardAdd);

                         }





                         // The receipt joins the collection only here, after every column of the
                         // row passed or was accepted. From this point, later rows with the same
                         // SalesReceiptNumber find it and add line items through the else branch.
                         rcvPOSSalesReceiptCollection.Add(rcvPOSSalesReceipt);


                     }
                     else
                     {
                         // A row whose number matched an existing receipt contributes only a line
                         // item. Its header, shipping and tender columns are not read, so a
                         // different Cashier or an extra payment on such a row is silently left
                         // out.
                         SalesReceiptItemAdd RcvSalesReceiptItem = new SalesReceiptItemAdd();

                         // The ALU check repeats the 20-character rule and the optional ALU
                         // lookup. Here a Cancel answer skips only this line; the receipt already
                         // in the collection keeps its earlier items.
                         if (dt.Columns.Contains("SalesReceiptALU") && dr["SalesReceiptALU"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptALU"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt ALU (" + dr["SalesReceiptALU"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
                                     if (Convert.ToString(result) == "Cancel")
                                     {
                                         // Skipping here leaves the existing receipt unchanged;
                                         // only this row's line item is dropped.
                                         continue;
                                     }
                                     else if (Convert.ToString(result) == "No")
                                     {
                                         // No still discards the whole import, including receipts
                                         // finished on earlier rows.
                                         return null;
                                     }
                                     else if (Convert.ToString(result) == "Ignore")
                                     {
                                         RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString().Substring(0, 20);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.ALU = dr["SalesReceiptALU"].ToString();

                                 // The ALU lookup fills Desc1 for the added line in the same way
                                 // as for a new receipt's first line.
                                 if (CommonUtilities.GetInstance().ALULookup)
                                 {
                                     RcvSalesReceiptItem.Desc1 = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, null, RcvSalesReceiptItem.ALU);
                                 }
                             }
                         }

                         // The line associate keeps the 40-character limit of the first-line path.
                         if (dt.Columns.Contains("SalesReceiptAssociate") && dr["SalesReceiptAssociate"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptAssociate"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt Associate (" + dr["SalesReceiptAssociate"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Associate = dr["SalesReceiptAssociate"].ToString();
                             }


                         }

                         // The line attribute keeps the 12-character limit.
                         if (dt.Columns.Contains("SalesReceiptAttribute") && dr["SalesReceiptAttribute"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptAttribute"].ToString().Length > 12)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt  Attribute (" + dr["SalesReceiptAttribute"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString().Substring(0, 12);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Attribute = dr["SalesReceiptAttribute"].ToString();
                             }
                         }

                         // The line commission uses the numeric rule and the same fixed-width
                         // format.
                         if (dt.Columns.Contains("SalesReceiptCommission") && dr["SalesReceiptCommission"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptCommission"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This Sales Receipt Commission( " + dr["SalesReceiptCommission"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Commission = dr["SalesReceiptCommission"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Commission = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptCommission"].ToString()));
                             }


                         }

                         // ItemName overrides any ALU-derived Desc1; an over-limit name stored
                         // under Ignore is 30 characters long.
                         if (dt.Columns.Contains("ItemName") && dr["ItemName"].ToString() != System.String.Empty)
                         {
                             if (dr["ItemName"].ToString().Length > 31)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This  ItemName (" + dr["ItemName"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString().Substring(0, 30);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Desc1 = dr["ItemName"].ToString();
                             }

                         }

                         // Added lines also write the department to the shared CommonUtilities
                         // instance, so the most recent row with this column decides the value
                         // left there, whichever receipt it belongs to.
                         if (dt.Columns.Contains("ItemInventoryDepartment") && dr["ItemInventoryDepartment"].ToString() != System.String.Empty)
                         {
                             if (dr["ItemInventoryDepartment"].ToString().Length > 30)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This  ItemInventory Department (" + dr["ItemInventoryDepartment"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString().Substring(0, 30);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                                 }
                             }
                             else
                             {
                                 CommonUtilities.GetInstance().Department = dr["ItemInventoryDepartment"].ToString();
                             }
                         }

                         // The 500-character Desc2 limit applies to added lines too.
                         if (dt.Columns.Contains("SalesReceiptDesc2") && dr["SalesReceiptDesc2"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptDesc2"].ToString().Length > 500)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Desc2 (" + dr["SalesReceiptDesc2"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString().Substring(0, 500);
                                     }

                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Desc2 = dr["SalesReceiptDesc2"].ToString();
                             }

                         }

                         // The line discount on an added line uses the numeric rule.
                         if (dt.Columns.Contains("SalesReceiptDiscount") && dr["SalesReceiptDiscount"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptDiscount"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount( " + dr["SalesReceiptDiscount"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Discount = dr["SalesReceiptDiscount"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Discount = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptDiscount"].ToString()));
                             }


                         }

                         // The discount percent on an added line is formatted the same way; "15"
                         // becomes "00000015.000000".
                         if (dt.Columns.Contains("SalesReceiptDiscountPercent") && dr["SalesReceiptDiscountPercent"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptDiscountPercent"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount Percent( " + dr["SalesReceiptDiscountPercent"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.DiscountPercent = dr["SalesReceiptDiscountPercent"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.DiscountPercent = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptDiscountPercent"].ToString()));
                             }


                         }

                         // The discount type on an added line allows 32 characters.
                         if (dt.Columns.Contains("SalesReceiptDiscountType") && dr["SalesReceiptDiscountType"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptDiscountType"].ToString().Length > 32)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Discount Type (" + dr["SalesReceiptDiscountType"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString().Substring(0, 32);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.DiscountType = dr["SalesReceiptDiscountType"].ToString();
                             }

                         }

                         // The extended price on an added line uses the numeric rule.
                         if (dt.Columns.Contains("SalesReceiptExtendedPrice") && dr["SalesReceiptExtendedPrice"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptExtendedPrice"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Extended Price( " + dr["SalesReceiptExtendedPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.ExtendedPrice = dr["SalesReceiptExtendedPrice"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.ExtendedPrice = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptExtendedPrice"].ToString()));
                             }

                         }

                         // The unit price on an added line uses the numeric rule.
                         if (dt.Columns.Contains("SalesReceiptPrice") && dr["SalesReceiptPrice"].ToString() != System.String.Empty)
                         {

                             decimal decOut;
                             if (!decimal.TryParse(dr["SalesReceiptPrice"].ToString(), out decOut))
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Price( " + dr["SalesReceiptPrice"].ToString() + " ) is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Price = dr["SalesReceiptPrice"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Price = String.Format("{0:00000000.000000}", Convert.ToDouble(dr["SalesReceiptPrice"].ToString()));
                             }

                         }

                         // Quantity is length-checked at 40 characters, not parsed.
                         if (dt.Columns.Contains("SalesReceiptQty") && dr["SalesReceiptQty"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptQty"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Qty (" + dr["SalesReceiptQty"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Qty = dr["SalesReceiptQty"].ToString();
                             }

                         }

                         // The serial number on an added line allows 25 characters.
                         if (dt.Columns.Contains("SalesReceiptSerialNumber") && dr["SalesReceiptSerialNumber"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptSerialNumber"].ToString().Length > 25)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Serial Number (" + dr["SalesReceiptSerialNumber"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString().Substring(0, 25);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.SerialNumber = dr["SalesReceiptSerialNumber"].ToString();
                             }

                         }

                         // The size on an added line allows 12 characters.
                         if (dt.Columns.Contains("SalesReceiptSize") && dr["SalesReceiptSize"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptSize"].ToString().Length > 12)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Size (" + dr["SalesReceiptSize"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString().Substring(0, 12);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.Size = dr["SalesReceiptSize"].ToString();
                             }

                         }

                         // The tax code on an added line allows 40 characters.
                         if (dt.Columns.Contains("SalesReceiptTaxCode") && dr["SalesReceiptTaxCode"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptTaxCode"].ToString().Length > 40)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt TaxCode (" + dr["SalesReceiptTaxCode"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString().Substring(0, 40);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.TaxCode = dr["SalesReceiptTaxCode"].ToString();
                             }

                         }

                         // The unit of measure on an added line allows 20 characters.
                         if (dt.Columns.Contains("SalesReceiptUnitOfMeasure") && dr["SalesReceiptUnitOfMeasure"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptUnitOfMeasure"].ToString().Length > 20)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt Unit Of Measure (" + dr["SalesReceiptUnitOfMeasure"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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

                                         RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString().Substring(0, 20);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.UnitOfMeasure = dr["SalesReceiptUnitOfMeasure"].ToString();
                             }

                         }

                         // The UPC on an added line allows 18 characters; only values within the
                         // limit reach the optional lookup.
                         if (dt.Columns.Contains("SalesReceiptUPC") && dr["SalesReceiptUPC"].ToString() != System.String.Empty)
                         {
                             if (dr["SalesReceiptUPC"].ToString().Length > 18)
                             {
                                 if (!isIgnoreAll)
                                 {
                                     DialogResult result = CommonUtilities.ShowMessage("This SalesReceipt UPC (" + dr["SalesReceiptUPC"].ToString() + ") is exceeded maximum length of quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Exclamation);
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
                                         RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString().Substring(0, 18);
                                     }
                                     else if (Convert.ToString(result) == "Abort")
                                     {

                                         isIgnoreAll = true;
                                         RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();
                                     }
                                 }
                                 else
                                 {
                                     RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();
                                 }
                             }
                             else
                             {
                                 RcvSalesReceiptItem.UPC = dr["SalesReceiptUPC"].ToString();

                                 // The UPC lookup again runs last, so a found ListID clears any
                                 // Desc1 from the ALU lookup or ItemName for this line.
                                 if (CommonUtilities.GetInstance().UPCLookup)
                                 {
                                     RcvSalesReceiptItem.ListID = QBCommonUtilities.GetNameByALUOrUPCFromQuickBookPOS(QBFileName, RcvSalesReceiptItem.UPC, null);
                                     if (RcvSalesReceiptItem.ListID != null)
                                     {
                                         RcvSalesReceiptItem.Desc1 = null;
                                     }
                                 }
                             }
                         }

                         // Uses the same non-null test as the first line; a joining row with no
                         // item columns adds nothing and leaves the receipt as it was.
                         if (RcvSalesReceiptItem.ALU != null || RcvSalesReceiptItem.Associate != null || RcvSalesReceiptItem.Attribute != null || RcvSalesReceiptItem.Commission != null || RcvSalesReceiptItem.Desc1 != null || RcvSalesReceiptItem.Desc2 != null || RcvSalesReceiptItem.Discount != null || RcvSalesReceiptItem.DiscountPercent != null || RcvSalesReceiptItem.DiscountType != null || RcvSalesReceiptItem.ExtendedPrice != null || RcvSalesReceiptItem.Price != null || RcvSalesReceiptItem.Qty != null || RcvSalesReceiptItem.SerialNumber != null || RcvSalesReceiptItem.Size != null || RcvSalesReceiptItem.TaxCode != null || RcvSalesReceiptItem.UnitOfMeasure != null || RcvSalesReceiptItem.UPC != null)
                         {
                             // The line is appended after the items already on the receipt, so
                             // items keep the order of their rows in the table.
                             rcvPOSSalesReceipt.SalesReceiptItemAdd.Add(RcvSalesReceiptItem);
                         }
                     }
             }

             // This is reached only when the loop finishes without cancellation or a No answer.
             // The collection is empty when the table has no rows, or when every row was blank or
             // skipped.
             return rcvPOSSalesReceiptCollection;

         }


    }
}
