/*
 * Flattens collections of bill payments (check and credit card), journal entries and time entries
 * into DataTables for export, one table per call. Each table has a fixed set of string-typed
 * columns and a TableName label. The bill payment and journal methods expand each transaction into
 * one row per listed applied-to transaction or per journal line, repeating the transaction's
 * header fields on every row; the time entry method writes one row per entry. Null header strings
 * become empty strings both in the row and on the source object, so each call also changes the
 * input collection. The four methods share no state and can be called in any order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region BillPayment Check based Export Functions

        /// <summary>
        /// Builds the bill payment check table, with one row per non-null entry in a payment's
        /// ATRTxnID array. A payment whose ATRTxnID array is empty adds no rows at all, so it does
        /// not appear in the output. ATRTxnID must not be null on any item, or reading its Length
        /// throws. ATRRefNumber and ATRTxnAmount are read at the same index as ATRTxnID, so they
        /// must be at least as long.
        /// </summary>
        public DataTable CreateBillPaymentsCheckDataTable(Streams.QBBillPaymentCheckListCollection QbBillPaymentsListColl)
        {
            // Columns added by name alone default to type string, so every value written below is
            // stored as a string column value. Any column that is never assigned in a row stays
            // DBNull.
            DataTable dt = new DataTable();
            dt.Columns.Add("TxnId");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("PayEntRefFullName");
            dt.Columns.Add("AccountRefFullName");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("BankAccountRefNumber");
            dt.Columns.Add("Amount");
            dt.Columns.Add("CurrencyRefFullName");
            dt.Columns.Add("ExchangeRate");
            dt.Columns.Add("AmountHomeCurrency");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("Memo");
            dt.Columns.Add("Addr1");
            dt.Columns.Add("Addr2");
            dt.Columns.Add("City");
            dt.Columns.Add("State");
            dt.Columns.Add("PostalCode");
            dt.Columns.Add("Country");
            dt.Columns.Add("IsToBePrinted");
            dt.Columns.Add("ATRTxnID");
            dt.Columns.Add("ATRTxnRef");
            dt.Columns.Add("ATRTxnAmount");

            // Each payment is expanded independently; nothing carries over from one payment to the
            // next.
            foreach (Streams.BillPaymentsCheckList QbBillPaymentsCheck in QbBillPaymentsListColl)
            {
                // j is reset for each payment and advances once per pass in step with i, so every
                // read below uses the same position in the parallel ATR arrays.
                int j = 0;

                // Example: ATRTxnID = {"A", null, "C"} runs three passes, but only positions 0 and
                // 2 produce rows, so the payment contributes two rows.
                for (int i = 0; i < QbBillPaymentsCheck.ATRTxnID.Length; i++)
                {
                    // Null slots are skipped entirely rather than written as blank rows.
                    if (QbBillPaymentsCheck.ATRTxnID[j] != null)
                    {
                        DataRow dr = dt.NewRow();
                        // The header fields are copied into every row for this payment, so a
                        // payment applied to three transactions repeats its TxnId, dates and
                        // address three times. Each conditional assignment first writes the
                        // empty-string replacement back onto the source object, then stores that
                        // value in the row.
                        dr["TxnId"] = QbBillPaymentsCheck.TxnId = (QbBillPaymentsCheck.TxnId == null) ? System.String.Empty : QbBillPaymentsCheck.TxnId;
                        dr["TxnNumber"] = QbBillPaymentsCheck.TxnNumber = (QbBillPaymentsCheck.TxnNumber == null) ? System.String.Empty : QbBillPaymentsCheck.TxnNumber;
                        dr["PayEntRefFullName"] = QbBillPaymentsCheck.PayEntRefFullName = (QbBillPaymentsCheck.PayEntRefFullName == null) ? System.String.Empty : QbBillPaymentsCheck.PayEntRefFullName;
                        dr["AccountRefFullName"] = QbBillPaymentsCheck.AccountRefFullName = (QbBillPaymentsCheck.AccountRefFullName == null) ? System.String.Empty : QbBillPaymentsCheck.AccountRefFullName;
                        dr["TxnDate"] = QbBillPaymentsCheck.TxnDate = (QbBillPaymentsCheck.TxnDate == null) ? System.String.Empty : QbBillPaymentsCheck.TxnDate;
                        dr["BankAccountRefNumber"] = QbBillPaymentsCheck.BankAccountRefNumber = (QbBillPaymentsCheck.BankAccountRefNumber == null) ? System.String.Empty : QbBillPaymentsCheck.BankAccountRefNumber;
                        // Amount, ExchangeRate and AmountHomeCurrency are copied as they are,
                        // without the null-to-empty substitution used for the string fields.
                        dr["Amount"] = QbBillPaymentsCheck.Amount;
                        dr["CurrencyRefFullName"] = QbBillPaymentsCheck.CurrencyRefFullName = (QbBillPaymentsCheck.CurrencyRefFullName == null) ? System.String.Empty : QbBillPaymentsCheck.CurrencyRefFullName;
                        dr["ExchangeRate"] = QbBillPaymentsCheck.ExchangeRate;
                        dr["AmountHomeCurrency"] = QbBillPaymentsCheck.AmountHomeCurrency;
                        dr["RefNumber"] = QbBillPaymentsCheck.RefNumber = (QbBillPaymentsCheck.RefNumber == null) ? System.String.Empty : QbBillPaymentsCheck.RefNumber;
                        dr["Memo"] = QbBillPaymentsCheck.Memo = (QbBillPaymentsCheck.Memo == null) ? System.String.Empty : QbBillPaymentsCheck.Memo;
                        dr["Addr1"] = QbBillPaymentsCheck.Addr1 = (QbBillPaymentsCheck.Addr1 == null) ? System.String.Empty : QbBillPaymentsCheck.Addr1;
                        dr["Addr2"] = QbBillPaymentsCheck.Addr2 = (QbBillPaymentsCheck.Addr2 == null) ? System.String.Empty : QbBillPaymentsCheck.Addr2;
                        dr["City"] = QbBillPaymentsCheck.City = (QbBillPaymentsCheck.City == null) ? System.String.Empty : QbBillPaymentsCheck.City;
                        dr["State"] = QbBillPaymentsCheck.State = (QbBillPaymentsCheck.State == null) ? System.String.Empty : QbBillPaymentsCheck.State;
                        dr["PostalCode"] = QbBillPaymentsCheck.PostalCode = (QbBillPaymentsCheck.PostalCode == null) ? System.String.Empty : QbBillPaymentsCheck.PostalCode;
                        dr["Country"] = QbBillPaymentsCheck.Country = (QbBillPaymentsCheck.Country == null) ? System.String.Empty : QbBillPaymentsCheck.Country;
                        dr["IsToBePrinted"] = QbBillPaymentsCheck.IsToBePrinted = (QbBillPaymentsCheck.IsToBePrinted == null) ? System.String.Empty : QbBillPaymentsCheck.IsToBePrinted;
                        #region For Applied to Txn

                        if (QbBillPaymentsCheck.ATRTxnID[j] == null)
                        {
                            dr["ATRTxnID"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRTxnID"] = QbBillPaymentsCheck.ATRTxnID[j];
                        }
                        // The reference number is taken from the same position j as the applied
                        // transaction ID, which keeps each row's ID, reference and amount
                        // together.
                        if (QbBillPaymentsCheck.ATRRefNumber[j] == null)
                        {
                            dr["ATRTxnRef"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRTxnRef"] = QbBillPaymentsCheck.ATRRefNumber[j];
                        }
                        // A null applied amount is written as an empty string, so the column holds
                        // either the amount or "".
                        if (QbBillPaymentsCheck.ATRTxnAmount[j] == null)
                        {
                            dr["ATRTxnAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRTxnAmount"] = QbBillPaymentsCheck.ATRTxnAmount[j];
                        }
                        #endregion

                        dt.Rows.Add(dr);
                    }
                    // The counter advances even when the slot was null, so skipping a row never
                    // shifts the alignment of later positions.
                    j = j + 1;
                }
            }
            // TableName labels the table for whatever consumes the export, for example as a sheet
            // or section name.
            dt.TableName = "Bill Payment Cheque";
            return dt;

        }
        #endregion
        #region BillPayment Credit Card based Export Functions

        /// <summary>
        /// Overload of the check method for credit card bill payments, chosen by the collection
        /// type passed in. It uses the same one-row-per-non-null-ATRTxnID expansion, without
        /// address or print fields. ATRRefNumber and ATRAmount must be at least as long as
        /// ATRTxnID.
        /// </summary>
        public DataTable CreateBillPaymentsCheckDataTable(Streams.QBBillPaymentCreditCardCollection QbBillPaymentsCreditCardListColl)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TxnId");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("PayEntRefFullName");
            dt.Columns.Add("AccountRefFullName");
            dt.Columns.Add("TxnDate");
            // This column differs from the check table, where the bank account field sits in this
            // position instead.
            dt.Columns.Add("CreditCardAccount");
            dt.Columns.Add("Amount");
            dt.Columns.Add("CurrencyRefFullName");
            dt.Columns.Add("ExchangeRate");
            dt.Columns.Add("AmountHomeCurrency");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("Memo");
            dt.Columns.Add("ATRTxnID");
            dt.Columns.Add("ATRTxnRef");
            dt.Columns.Add("ATRAmount");

            // Payments with an empty ATRTxnID array add no rows, exactly as in the check version.
            foreach (Streams.BillPaymentCreditCardList QbBillPaymentsCreditCard in QbBillPaymentsCreditCardListColl)
            {
                int j = 0;
                for (int i = 0; i < QbBillPaymentsCreditCard.ATRTxnID.Length; i++)
                {
                    // Only non-null applied transaction IDs yield rows; j tracks i so each
                    // position reads the matching entries of the parallel arrays.
                    if (QbBillPaymentsCreditCard.ATRTxnID[j] != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["TxnId"] = QbBillPaymentsCreditCard.TxnId = (QbBillPaymentsCreditCard.TxnId == null) ? System.String.Empty : QbBillPaymentsCreditCard.TxnId;
                        dr["TxnNumber"] = QbBillPaymentsCreditCard.TxnNumber = (QbBillPaymentsCreditCard.TxnNumber == null) ? System.String.Empty : QbBillPaymentsCreditCard.TxnNumber;
                        dr["PayEntRefFullName"] = QbBillPaymentsCreditCard.PayEntRefFullName = (QbBillPaymentsCreditCard.PayEntRefFullName == null) ? System.String.Empty : QbBillPaymentsCreditCard.PayEntRefFullName;

                        dr["AccountRefFullName"] = QbBillPaymentsCreditCard.AccountRefFullName = (QbBillPaymentsCreditCard.AccountRefFullName == null) ? System.String.Empty : QbBillPaymentsCreditCard.AccountRefFullName;
                        dr["TxnDate"] = QbBillPaymentsCreditCard.TxnDate = (QbBillPaymentsCreditCard.TxnDate == null) ? System.String.Empty : QbBillPaymentsCreditCard.TxnDate;
                        // The source property CreditCardAccountRefFullName is written to the
                        // column named CreditCardAccount, and a null value is replaced by an empty
                        // string on the source object as well.
                        dr["CreditCardAccount"] = QbBillPaymentsCreditCard.CreditCardAccountRefFullName = (QbBillPaymentsCreditCard.CreditCardAccountRefFullName == null) ? System.String.Empty : QbBillPaymentsCreditCard.CreditCardAccountRefFullName;
                        dr["Amount"] = QbBillPaymentsCreditCard.Amount;
                        dr["CurrencyRefFullName"] = QbBillPaymentsCreditCard.CurrencyRefFullName = (QbBillPaymentsCreditCard.CurrencyRefFullName == null) ? System.String.Empty : QbBillPaymentsCreditCard.CurrencyRefFullName;
                        dr["ExchangeRate"] = QbBillPaymentsCreditCard.ExchangeRate;
                        dr["AmountHomeCurrency"] = QbBillPaymentsCreditCard.AmountHomeCurrency;
                        dr["RefNumber"] = QbBillPaymentsCreditCard.RefNumber = (QbBillPaymentsCreditCard.RefNumber == null) ? System.String.Empty : QbBillPaymentsCreditCard.RefNumber;
                        dr["Memo"] = QbBillPaymentsCreditCard.Memo = (QbBillPaymentsCreditCard.Memo == null) ? System.String.Empty : QbBillPaymentsCreditCard.Memo;
                        #region For Applied to Txn
                        if (QbBillPaymentsCreditCard.ATRTxnID[j] == null)
                        {
                            dr["ATRTxnID"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRTxnID"] = QbBillPaymentsCreditCard.ATRTxnID[j];
                        }
                        if (QbBillPaymentsCreditCard.ATRRefNumber[j] == null)
                        {
                            dr["ATRTxnRef"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRTxnRef"] = QbBillPaymentsCreditCard.ATRRefNumber[j];
                        }
                        // The amount array here is ATRAmount, and its column name is ATRAmount
                        // rather than ATRTxnAmount as in the check table.
                        if (QbBillPaymentsCreditCard.ATRAmount[j] == null)
                        {
                            dr["ATRAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ATRAmount"] = QbBillPaymentsCreditCard.ATRAmount[j];
                        }
                        #endregion

                        dt.Rows.Add(dr);
                    }
                    j = j + 1;
                }
            }
            // The table name differs from the check table's label, so a consumer can tell the two
            // bill payment tables apart.
            dt.TableName = "Bill Payment Credit Card. ";
            return dt;
        }
        #endregion

        #region Journal Entry Export Functions

        /// <summary>
        /// Builds one table holding both debit and credit lines of each journal entry. Debit rows
        /// come first for an entry, followed by its credit rows. Debit rows fill DRAmount and leave
        /// CRAmount as DBNull, and credit rows do the reverse. Example: an entry with two debit
        /// lines and one credit line yields three rows that share the same TxnID and header values.
        /// </summary>
        public DataTable CreateJournalEntryDataTable(Streams.QBJournalEntryListCollection QbJournalEntryListColl)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TxnID");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("IsAdjustment");
            dt.Columns.Add("IsHomeCurrencyAdjustment");
            dt.Columns.Add("IsAmountEnteredInHomeCurrency");
            dt.Columns.Add("CurrencyFullName");
            dt.Columns.Add("ExchangeRate");
            // DRAmount and CRAmount are separate columns, so a line's side is shown by which of
            // the two is filled.
            dt.Columns.Add("DRAmount");
            dt.Columns.Add("CRAmount");
            dt.Columns.Add("AccountFullName");
            dt.Columns.Add("Memo");
            dt.Columns.Add("EntityFullName");
            dt.Columns.Add("ClassFullName");
            dt.Columns.Add("ItemSalesTaxRefFullName");
            dt.Columns.Add("BillableStatus");
            // The header fields are repeated on every debit and credit row of an entry.
            foreach (Streams.JournalEntryList QbJournalCheck in QbJournalEntryListColl)
            {
                // j indexes the debit-side lists and k the credit-side lists; both start at zero
                // for each entry.
                int j = 0;
                int k = 0;
                // The number of debit lines is taken from DLineTxnLineId, and the other DLine
                // lists are read at the same positions.
                for (int i = 0; i < QbJournalCheck.DLineTxnLineId.Count; i++)
                {
                    // Debit lines whose line ID is null are skipped. Credit lines below have no
                    // such check, so every credit line ID position yields a row.
                    if (QbJournalCheck.DLineTxnLineId[j] != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["TxnID"] = QbJournalCheck.TxnID = (QbJournalCheck.TxnID == null) ? System.String.Empty : QbJournalCheck.TxnID;
                        dr["TxnNumber"] = QbJournalCheck.TxnNumber = (QbJournalCheck.TxnNumber == null) ? System.String.Empty : QbJournalCheck.TxnNumber;
                        dr["TxnDate"] = QbJournalCheck.TxnDate = (QbJournalCheck.TxnDate == null) ? System.String.Empty : QbJournalCheck.TxnDate;
                        dr["RefNumber"] = QbJournalCheck.RefNumber = (QbJournalCheck.RefNumber == null) ? System.String.Empty : QbJournalCheck.RefNumber;
                        dr["IsAdjustment"] = QbJournalCheck.IsAdjustment = (QbJournalCheck.IsAdjustment == null) ? System.String.Empty : QbJournalCheck.IsAdjustment;
                        dr["IsHomeCurrencyAdjustment"] = QbJournalCheck.IsHomeCurrencyAdjustment = (QbJournalCheck.IsHomeCurrencyAdjustment == null) ? System.String.Empty : QbJournalCheck.IsHomeCurrencyAdjustment;
                        dr["IsAmountEnteredInHomeCurrency"] = QbJournalCheck.IsAmountEnteredInHomeCurrency = (QbJournalCheck.IsAmountEnteredInHomeCurrency == null) ? System.String.Empty : QbJournalCheck.IsAmountEnteredInHomeCurrency;
                        dr["CurrencyFullName"] = QbJournalCheck.CurrencyFullName = (QbJournalCheck.CurrencyFullName == null) ? System.String.Empty : QbJournalCheck.CurrencyFullName;
                        // ExchangeRate is copied as it is, without the null-to-empty substitution
                        // used for the string header fields.
                        dr["ExchangeRate"] = QbJournalCheck.ExchangeRate;
                        #region For DebitLine Transactions
                        // ElementAtOrDefault returns null when j is past the end of the list, so a
                        // detail list shorter than DLineTxnLineId yields an empty string here
                        // instead of throwing. The same guarded pattern is used for every detail
                        // field on both sides.
                        if (QbJournalCheck.DLineAccountFullName.Count != 0 && QbJournalCheck.DLineAccountFullName.ElementAtOrDefault(j) != null)
                        {
                            dr["AccountFullName"] = QbJournalCheck.DLineAccountFullName[j];
                        }
                        else
                        {
                            dr["AccountFullName"] = string.Empty;
                        }
                        // Only DRAmount is set on debit rows; CRAmount stays DBNull for them.
                        if (QbJournalCheck.DLineAmount.Count != 0 && QbJournalCheck.DLineAmount.ElementAtOrDefault(j) != null)
                        {
                            dr["DRAmount"] = QbJournalCheck.DLineAmount[j];
                        }
                        else
                        {
                            dr["DRAmount"] = string.Empty;
                        }
                        if (QbJournalCheck.DLineMemo.Count != 0 && QbJournalCheck.DLineMemo.ElementAtOrDefault(j) != null)
                        {
                            dr["Memo"] = QbJournalCheck.DLineMemo[j];
                        }
                        else
                        {
                            dr["Memo"] = string.Empty;
                        }
                        if (QbJournalCheck.DLineEntityFullName.Count != 0 && QbJournalCheck.DLineEntityFullName.ElementAtOrDefault(j) != null)
                        {
                            dr["EntityFullName"] = QbJournalCheck.DLineEntityFullName[j];
                        }
                        else
                        {
                            dr["EntityFullName"] = string.Empty;
                        }
                        if (QbJournalCheck.DLineClassFullName.Count != 0 && QbJournalCheck.DLineClassFullName.ElementAtOrDefault(j) != null)
                        {
                            dr["ClassFullName"] = QbJournalCheck.DLineClassFullName[j];
                        }
                        else
                        {
                            dr["ClassFullName"] = string.Empty;
                        }
                        if (QbJournalCheck.DLineBillableStatus.Count != 0 && QbJournalCheck.DLineBillableStatus.ElementAtOrDefault(j) != null)
                        {
                            dr["BillableStatus"] = QbJournalCheck.DLineBillableStatus[j];
                        }
                        else
                        {
                            dr["BillableStatus"] = string.Empty;
                        }
                        if (QbJournalCheck.DLineItemSalesTaxRefFullName.Count != 0 && QbJournalCheck.DLineItemSalesTaxRefFullName.ElementAtOrDefault(j) != null)
                        {
                            dr["ItemSalesTaxRefFullName"] = QbJournalCheck.DLineItemSalesTaxRefFullName[j];
                        }
                        else
                        {
                            dr["ItemSalesTaxRefFullName"] = string.Empty;
                        }
                        #endregion
                        // The row is added only after all debit fields are set; it is assembled
                        // through NewRow, so it gets the table's columns but belongs to the table
                        // only from this call on.
                        dt.Rows.Add(dr);
                    }
                    // j advances even for a skipped null line ID, keeping every debit list aligned
                    // on the same position.
                    j = j + 1;
                }
                // The credit pass runs after the debit pass for the same entry, so an entry's rows
                // stay grouped together, with debits before credits.
                for (int i = 0; i < QbJournalCheck.CLineTxnLineId.Count; i++)
                {
                    // Credit rows repeat the same header assignments as the debit rows, so both
                    // sides carry identical TxnID, date, reference and currency values.
                    DataRow dr = dt.NewRow();
                    dr["TxnID"] = QbJournalCheck.TxnID = (QbJournalCheck.TxnID == null) ? System.String.Empty : QbJournalCheck.TxnID;
                    dr["TxnNumber"] = QbJournalCheck.TxnNumber = (QbJournalCheck.TxnNumber == null) ? System.String.Empty : QbJournalCheck.TxnNumber;
                    dr["TxnDate"] = QbJournalCheck.TxnDate = (QbJournalCheck.TxnDate == null) ? System.String.Empty : QbJournalCheck.TxnDate;
                    dr["RefNumber"] = QbJournalCheck.RefNumber = (QbJournalCheck.RefNumber == null) ? System.String.Empty : QbJournalCheck.RefNumber;
                    dr["IsAdjustment"] = QbJournalCheck.IsAdjustment = (QbJournalCheck.IsAdjustment == null) ? System.String.Empty : QbJournalCheck.IsAdjustment;
                    dr["IsHomeCurrencyAdjustment"] = QbJournalCheck.IsHomeCurrencyAdjustment = (QbJournalCheck.IsHomeCurrencyAdjustment == null) ? System.String.Empty : QbJournalCheck.IsHomeCurrencyAdjustment;
                    dr["IsAmountEnteredInHomeCurrency"] = QbJournalCheck.IsAmountEnteredInHomeCurrency = (QbJournalCheck.IsAmountEnteredInHomeCurrency == null) ? System.String.Empty : QbJournalCheck.IsAmountEnteredInHomeCurrency;
                    dr["CurrencyFullName"] = QbJournalCheck.CurrencyFullName = (QbJournalCheck.CurrencyFullName == null) ? System.String.Empty : QbJournalCheck.CurrencyFullName;
                    dr["ExchangeRate"] = QbJournalCheck.ExchangeRate;
                    #region For CreditLine Transactions
                    // k is used against the CLine lists in the same way j is used against the
                    // DLine lists; a list shorter than CLineTxnLineId gives empty strings for the
                    // missing positions.
                    if (QbJournalCheck.CLineAccountFullName.Count != 0 && QbJournalCheck.CLineAccountFullName.ElementAtOrDefault(k) != null)
                    {
                        dr["AccountFullName"] = QbJournalCheck.CLineAccountFullName[k];
                    }
                    else
                    {
                        dr["AccountFullName"] = string.Empty;
                    }
                    // Only CRAmount is set on credit rows, so DRAmount stays DBNull for them.
                    if (QbJournalCheck.CLineAmount.Count != 0 && QbJournalCheck.CLineAmount.ElementAtOrDefault(k) != null)
                    {
                        dr["CRAmount"] = QbJournalCheck.CLineAmount[k];
                    }
                    else
                    {
                        dr["CRAmount"] = string.Empty;
                    }
                    if (QbJournalCheck.CLineMemo.Count != 0 && QbJournalCheck.CLineMemo.ElementAtOrDefault(k) != null)
                    {
                        dr["Memo"] = QbJournalCheck.CLineMemo[k];
                    }
                    else
                    {
                        dr["Memo"] = string.Empty;
                    }
                    if (QbJournalCheck.CLineEntityFullName.Count != 0 && QbJournalCheck.CLineEntityFullName.ElementAtOrDefault(k) != null)
                    {
                        dr["EntityFullName"] = QbJournalCheck.CLineEntityFullName[k];
                    }
                    else
                    {
                        dr["EntityFullName"] = string.Empty;
                    }
                    if (QbJournalCheck.CLineClassFullName.Count != 0 && QbJournalCheck.CLineClassFullName.ElementAtOrDefault(k) != null)
                    {
                        dr["ClassFullName"] = QbJournalCheck.CLineClassFullName[k];
                    }
                    else
                    {
                        dr["ClassFullName"] = string.Empty;
                    }
                    if (QbJournalCheck.CLineBillableStatus.Count != 0 && QbJournalCheck.CLineBillableStatus.ElementAtOrDefault(k) != null)
                    {
                        dr["BillableStatus"] = QbJournalCheck.CLineBillableStatus[k];
                    }
                    else
                    {
                        dr["BillableStatus"] = string.Empty;
                    }
                    if (QbJournalCheck.CLineItemSalesTaxRefFullName.Count != 0 && QbJournalCheck.CLineItemSalesTaxRefFullName.ElementAtOrDefault(k) != null)
                    {
                        dr["ItemSalesTaxRefFullName"] = QbJournalCheck.CLineItemSalesTaxRefFullName[k];
                    }
                    else
                    {
                        dr["ItemSalesTaxRefFullName"] = string.Empty;
                    }
                    #endregion
                    dt.Rows.Add(dr);
                    // k moves in step with the loop counter i, so row number k of the credit side
                    // reads position k of every CLine list.
                    k = k + 1;
                }
            }
            // Debit and credit lines share this single table; consumers tell the sides apart by
            // the amount column that is filled.
            dt.TableName = "Journal Entries";
            return dt;
        }
        #endregion
        #region Time Entry Export Functions

        /// <summary>
        /// Builds the time entry table with exactly one row per entry, since time entries have no
        /// line lists to expand. An empty collection returns a table with columns and no rows.
        /// </summary>
        public DataTable CreateTimeEntryDataTable(Streams.QBTimeEntryListCollection QbTimeEntryListColl)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TxnID");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("EntityFullName");
            dt.Columns.Add("CustomerFullName");
            dt.Columns.Add("ItemServiceFullName");
            dt.Columns.Add("Duration");
            dt.Columns.Add("ClassFullName");
            dt.Columns.Add("PayrollItemWageFullName");
            dt.Columns.Add("Notes");
            dt.Columns.Add("BillableStatus");
            dt.Columns.Add("ServiceItemPrice");

            // Entries are written in the order the collection enumerates them.
            foreach (Streams.TimeEntryList QbTimeEntries in QbTimeEntryListColl)
            {
                DataRow dr = dt.NewRow();
                // As in the other methods, each null string field is replaced by an empty string
                // on the source entry before being stored in the row.
                dr["TxnID"] = QbTimeEntries.TxnID = (QbTimeEntries.TxnID == null) ? System.String.Empty : QbTimeEntries.TxnID;
                dr["TxnNumber"] = QbTimeEntries.TxnNumber = (QbTimeEntries.TxnNumber == null) ? System.String.Empty : QbTimeEntries.TxnNumber;
                dr["TxnDate"] = QbTimeEntries.TxnDate = (QbTimeEntries.TxnDate == null) ? System.String.Empty : QbTimeEntries.TxnDate;
                dr["EntityFullName"] = QbTimeEntries.EntityFullName = (QbTimeEntries.EntityFullName == null) ? System.String.Empty : QbTimeEntries.EntityFullName;
                dr["CustomerFullName"] = QbTimeEntries.CustomerFullName = (QbTimeEntries.CustomerFullName == null) ? System.String.Empty : QbTimeEntries.CustomerFullName;
                dr["ItemServiceFullName"] = QbTimeEntries.ItemServiceFullName = (QbTimeEntries.ItemServiceFullName == null) ? System.String.Empty : QbTimeEntries.ItemServiceFullName;
                // Duration is handled as a string here, with null becoming empty, and it is stored
                // without any conversion or parsing.
                dr["Duration"] = QbTimeEntries.Duration = (QbTimeEntries.Duration == null) ? System.String.Empty : QbTimeEntries.Duration;
                dr["ClassFullName"] = QbTimeEntries.ClassFullName = (QbTimeEntries.ClassFullName == null) ? System.String.Empty : QbTimeEntries.ClassFullName;
                dr["PayrollItemWageFullName"] = QbTimeEntries.PayrollItemWageFullName = (QbTimeEntries.PayrollItemWageFullName == null) ? System.String.Empty : QbTimeEntries.PayrollItemWageFullName;
                dr["Notes"] = QbTimeEntries.Notes = (QbTimeEntries.Notes == null) ? System.String.Empty : QbTimeEntries.Notes;
                dr["BillableStatus"] = QbTimeEntries.BillableStatus = (QbTimeEntries.BillableStatus == null) ? System.String.Empty : QbTimeEntries.BillableStatus;
                // ServiceItemPrice is copied as it is, without the null-to-empty substitution
                // applied to the string fields.
                dr["ServiceItemPrice"] = QbTimeEntries.ServiceItemPrice;
                dt.Rows.Add(dr);
            }
            // The label is set after all rows are added; it has no effect on the table's contents.
            dt.TableName = "Time Entries";
            return dt;

        }
        #endregion
    }

}
