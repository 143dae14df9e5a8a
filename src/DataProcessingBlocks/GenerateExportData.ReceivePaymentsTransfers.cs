/*
 * Turns collections of received payments and bank transfers into DataTables whose columns are
 * added by name only, so every column is string-typed. CreateReceivePaymentsDataTable flattens
 * each payment into rows taken from its parallel ATR arrays, repeating the payment header on each
 * row, or gives it a single header-only row when its first applied-to ID is null.
 * CreateTransferEntryDataTable adds one row per non-null transfer. While copying, both methods
 * replace null string fields on the input objects with string.Empty, so the collections passed in
 * are changed as a side effect. Neither method reads or writes class fields; each builds and
 * returns a new table with a fixed TableName.
 */
using System.Data;
using System.Windows.Forms;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using System.Management;
using Streams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Create a table for Received Payments Report 
        /// </summary>
        public DataTable CreateReceivePaymentsDataTable(QBReceivedPaymentsListCollection QbReceivedPaymentsListColl)
        {
            // Fourteen columns hold payment header data and the last six hold one applied-to
            // entry. The CurrencyFullName column is filled from CurrencyRefFullName, so column
            // names and source property names differ there.
            DataTable dtReceivePayments = new DataTable();
            dtReceivePayments.Columns.Add("TxnID");
            dtReceivePayments.Columns.Add("CustomerRefFullName");
            dtReceivePayments.Columns.Add("ARAccountRefFullName");
            dtReceivePayments.Columns.Add("TxnDate");
            dtReceivePayments.Columns.Add("RefNumber");
            dtReceivePayments.Columns.Add("TotalAmount");
            dtReceivePayments.Columns.Add("CurrencyFullName");
            dtReceivePayments.Columns.Add("ExchangeRate");
            dtReceivePayments.Columns.Add("TotalAmountInHomeCurrency");
            dtReceivePayments.Columns.Add("PaymentMethodRefFullName");
            dtReceivePayments.Columns.Add("Memo");
            dtReceivePayments.Columns.Add("DepositToAccountRefFullName");
            dtReceivePayments.Columns.Add("UnusedPayment");
            dtReceivePayments.Columns.Add("UnusedCredits");
            dtReceivePayments.Columns.Add("AppliedToTxnRetTxnID");
            dtReceivePayments.Columns.Add("AppliedToTxnRetTxnType");
            dtReceivePayments.Columns.Add("AppliedToTxnRetRefNumber");
            dtReceivePayments.Columns.Add("AppliedToTxnRetAmount");
            dtReceivePayments.Columns.Add("AppliedToTxnDiscountAmount");
            dtReceivePayments.Columns.Add("AppliedToTxnDiscountAccountFullName");

            // Each payment first yields its applied-to rows from the inner loop. It then gets one
            // extra header-only row only when ATRTxnID[0] is null.
            foreach (ReceivedPaymentsList qbReceivedPaymentsList in QbReceivedPaymentsListColl )
            {
                // j indexes six arrays in step: ATRTxnID, ATRTxnType, ATRRefNumber, ATRAmount,
                // ATRDiscountAmount and ATRDiscountAmountName. Each array must therefore have an
                // element at every j that is read. k only bounds the number of passes by
                // ATRTxnID.Length.
                int j = 0;
                for(int k = 0; k < qbReceivedPaymentsList.ATRTxnID.Length; k++)
                {
                // The test and every ATR read below use j, and j moves forward only after a row is
                // added. Example: with ATRTxnID = {"A","B"}, pass k=0 with j=0 adds row A and sets
                // j=1, then pass k=1 with j=1 adds row B, giving two rows.
                if (qbReceivedPaymentsList.ATRTxnID[j] != null)
                {


                    // Every applied-to row repeats the whole payment header. A payment applied to
                    // two transactions therefore appears twice, with the same TxnID and
                    // TotalAmount on both rows.
                    DataRow dRow = dtReceivePayments.NewRow(); ;
                    string getString;

                    // Each string field follows the same pattern. A null value becomes
                    // string.Empty, and the result is written to the row and also stored back on
                    // the payment object. Later rows for the same payment, and the fallback block,
                    // then read the already-normalized value.
                    dRow["TxnID"] = getString = qbReceivedPaymentsList.TxnID == null
                        ? string.Empty
                        : qbReceivedPaymentsList.TxnID;
                    qbReceivedPaymentsList.TxnID = (getString);

                    dRow["CustomerRefFullName"] = getString = qbReceivedPaymentsList.CustomerRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.CustomerRefFullName;
                    qbReceivedPaymentsList.CustomerRefFullName = (getString);

                    dRow["ARAccountRefFullName"] = getString = qbReceivedPaymentsList.ARAccountRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.ARAccountRefFullName;
                    qbReceivedPaymentsList.ARAccountRefFullName = (getString);

                    dRow["TxnDate"] = getString = qbReceivedPaymentsList.TxnDate == null
                        ? string.Empty
                        : qbReceivedPaymentsList.TxnDate;
                    qbReceivedPaymentsList.TxnDate = (getString);

                    dRow["RefNumber"] = getString = qbReceivedPaymentsList.RefNumber == null
                        ? string.Empty
                        : qbReceivedPaymentsList.RefNumber;
                    qbReceivedPaymentsList.RefNumber = (getString);

                    // TotalAmount, ExchangeRate and TotalAmountInHomeCurrency are copied as they
                    // are, with no null check, unlike the string fields around them.
                    dRow["TotalAmount"] = qbReceivedPaymentsList.TotalAmount;

                    dRow["CurrencyFullName"] = getString = qbReceivedPaymentsList.CurrencyRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.CurrencyRefFullName;
                    qbReceivedPaymentsList.CurrencyRefFullName = (getString);

                    dRow["ExchangeRate"] = qbReceivedPaymentsList.ExchangeRate;
                    dRow["TotalAmountInHomeCurrency"] = qbReceivedPaymentsList.TotalAmountInHomeCurrency;

                    dRow["PaymentMethodRefFullName"] = getString = qbReceivedPaymentsList.PaymentMethodRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.PaymentMethodRefFullName;
                    qbReceivedPaymentsList.PaymentMethodRefFullName = (getString);

                    dRow["Memo"] = getString = qbReceivedPaymentsList.Memo == null
                        ? string.Empty
                        : qbReceivedPaymentsList.Memo;
                    qbReceivedPaymentsList.Memo = (getString);

                    dRow["DepositToAccountRefFullName"] = getString = qbReceivedPaymentsList.DepositToAccountRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.DepositToAccountRefFullName;
                    qbReceivedPaymentsList.DepositToAccountRefFullName = (getString);

                    dRow["UnusedPayment"] = getString = qbReceivedPaymentsList.UnusedPayment == null
                        ? string.Empty
                        : qbReceivedPaymentsList.UnusedPayment;
                    qbReceivedPaymentsList.UnusedPayment = (getString);

                    dRow["UnusedCredits"] = getString = qbReceivedPaymentsList.UnusedCredits == null
                        ? string.Empty
                        : qbReceivedPaymentsList.UnusedCredits;
                    qbReceivedPaymentsList.UnusedCredits = (getString);

                    // Inside this branch ATRTxnID[j] is already known to be non-null, so the else
                    // path is the one that sets this column.
                    if (qbReceivedPaymentsList.ATRTxnID[j] == null)
                        dRow["AppliedToTxnRetTxnID"] = string.Empty;
                    else
                        dRow["AppliedToTxnRetTxnID"] = qbReceivedPaymentsList.ATRTxnID[j];

                    // The other applied-to fields are checked one by one, because a non-null ID
                    // says nothing about the type, reference number or discount account name at
                    // the same index.
                    if (qbReceivedPaymentsList.ATRTxnType[j] == null)
                        dRow["AppliedToTxnRetTxnType"] = string.Empty;
                    else
                        dRow["AppliedToTxnRetTxnType"] = qbReceivedPaymentsList.ATRTxnType[j];

                    if (qbReceivedPaymentsList.ATRRefNumber[j] == null)
                        dRow["AppliedToTxnRetRefNumber"] = string.Empty;
                    else
                        dRow["AppliedToTxnRetRefNumber"] = qbReceivedPaymentsList.ATRRefNumber[j];

                    // A nullable amount without a value is written as an empty string instead of a
                    // number, so blank and zero stay distinct in the table.
                    if (!qbReceivedPaymentsList.ATRAmount[j].HasValue)
                        dRow["AppliedToTxnRetAmount"] = string.Empty;
                    else
                        dRow["AppliedToTxnRetAmount"] = qbReceivedPaymentsList.ATRAmount[j];

                    if (!qbReceivedPaymentsList.ATRDiscountAmount[j].HasValue)
                        dRow["AppliedToTxnDiscountAmount"] = string.Empty;
                    else
                        dRow["AppliedToTxnDiscountAmount"] = qbReceivedPaymentsList.ATRDiscountAmount[j];

                    if (qbReceivedPaymentsList.ATRDiscountAmountName[j] == null)
                        dRow["AppliedToTxnDiscountAccountFullName"] = string.Empty;
                    else
                        dRow["AppliedToTxnDiscountAccountFullName"] = qbReceivedPaymentsList.ATRDiscountAmountName[j];



                    // j advances only here, after the row has been stored, so the next pass reads
                    // the following entry of every ATR array.
                    dtReceivePayments.Rows.Add(dRow);
                        j = j + 1;
                    }
                }
                // When the first applied-to ID is null, j stays 0 in the loop above and no row is
                // added there. This row is then the payment's only one: it carries the header
                // columns, and the six applied-to columns are left unset.
                if (qbReceivedPaymentsList.ATRTxnID[0] ==null)
                {
                    // Same header copy and write-back as in the loop, so the payment object ends
                    // up normalized in this case too.
                    DataRow dRow = dtReceivePayments.NewRow(); ;
                    string getString;
                    dRow["TxnID"] = getString = qbReceivedPaymentsList.TxnID == null
                        ? string.Empty
                        : qbReceivedPaymentsList.TxnID;
                    qbReceivedPaymentsList.TxnID = (getString);

                    dRow["CustomerRefFullName"] = getString = qbReceivedPaymentsList.CustomerRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.CustomerRefFullName;
                    qbReceivedPaymentsList.CustomerRefFullName = (getString);

                    dRow["ARAccountRefFullName"] = getString = qbReceivedPaymentsList.ARAccountRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.ARAccountRefFullName;
                    qbReceivedPaymentsList.ARAccountRefFullName = (getString);

                    dRow["TxnDate"] = getString = qbReceivedPaymentsList.TxnDate == null
                        ? string.Empty
                        : qbReceivedPaymentsList.TxnDate;
                    qbReceivedPaymentsList.TxnDate = (getString);

                    dRow["RefNumber"] = getString = qbReceivedPaymentsList.RefNumber == null
                        ? string.Empty
                        : qbReceivedPaymentsList.RefNumber;
                    qbReceivedPaymentsList.RefNumber = (getString);

                    dRow["TotalAmount"] = qbReceivedPaymentsList.TotalAmount;

                    dRow["CurrencyFullName"] = getString = qbReceivedPaymentsList.CurrencyRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.CurrencyRefFullName;
                    qbReceivedPaymentsList.CurrencyRefFullName = (getString);

                    dRow["ExchangeRate"] = qbReceivedPaymentsList.ExchangeRate;
                    dRow["TotalAmountInHomeCurrency"] = qbReceivedPaymentsList.TotalAmountInHomeCurrency;

                    dRow["PaymentMethodRefFullName"] = getString = qbReceivedPaymentsList.PaymentMethodRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.PaymentMethodRefFullName;
                    qbReceivedPaymentsList.PaymentMethodRefFullName = (getString);

                    dRow["Memo"] = getString = qbReceivedPaymentsList.Memo == null
                        ? string.Empty
                        : qbReceivedPaymentsList.Memo;
                    qbReceivedPaymentsList.Memo = (getString);

                    dRow["DepositToAccountRefFullName"] = getString = qbReceivedPaymentsList.DepositToAccountRefFullName == null
                        ? string.Empty
                        : qbReceivedPaymentsList.DepositToAccountRefFullName;
                    qbReceivedPaymentsList.DepositToAccountRefFullName = (getString);

                    dRow["UnusedPayment"] = getString = qbReceivedPaymentsList.UnusedPayment == null
                        ? string.Empty
                        : qbReceivedPaymentsList.UnusedPayment;
                    qbReceivedPaymentsList.UnusedPayment = (getString);

                    dRow["UnusedCredits"] = getString = qbReceivedPaymentsList.UnusedCredits == null
                        ? string.Empty
                        : qbReceivedPaymentsList.UnusedCredits;
                    qbReceivedPaymentsList.UnusedCredits = (getString);


                    
                    dtReceivePayments.Rows.Add(dRow);
                }
            }
            // The name is set once all rows are in, and the caller receives the table under this
            // fixed name.
            dtReceivePayments.TableName = "Receive Payments";
            return dtReceivePayments;
        }


        /// <summary>
        /// Create a table for Bank Transfer
        /// </summary>
        public DataTable CreateTransferEntryDataTable(QBBankTransferCollection QBBankTransferColl)
        {
            // Thirteen name-only, string-typed columns, one for each transfer field read below.
            DataTable dtBankTransfer = new DataTable();
            dtBankTransfer.Columns.Add("TxnID");
            dtBankTransfer.Columns.Add("TimeCreated");
            dtBankTransfer.Columns.Add("TimeModified");
            dtBankTransfer.Columns.Add("EditSequence");
            dtBankTransfer.Columns.Add("TxnNumber");
            dtBankTransfer.Columns.Add("TxnDate");
            dtBankTransfer.Columns.Add("TransferFromAccountRef");
            dtBankTransfer.Columns.Add("FromAccountBalance");
            dtBankTransfer.Columns.Add("TransferToAccountRef");
            dtBankTransfer.Columns.Add("ToAccountBalance");
            dtBankTransfer.Columns.Add("ClassRef");
            dtBankTransfer.Columns.Add("Amount");
            dtBankTransfer.Columns.Add("Memo");

            // One row is added per non-null transfer. Null entries in the collection are skipped
            // and produce no row.
            foreach (BankTransferList qbBankTransferList in QBBankTransferColl)
            {
                // j is never changed. The indexed fields (account refs, balances, class and
                // amount) are therefore read only at index 0, so each transfer yields exactly one
                // row built from their first elements.
                int j = 0;
                if (qbBankTransferList != null)
                {

                    DataRow dRow = dtBankTransfer.NewRow(); ;

                    // Each chain is evaluated right to left. It turns a null string into
                    // string.Empty, stores that back on the transfer object, and writes the same
                    // value into the row, all in one expression.
                    dRow["TxnID"] = qbBankTransferList.TxnID = qbBankTransferList.TxnID == null
                        ? string.Empty : qbBankTransferList.TxnID;
                    dRow["TimeCreated"] = qbBankTransferList.TimeCreated = qbBankTransferList.TimeCreated == null
                        ? string.Empty : qbBankTransferList.TimeCreated;
                    dRow["TimeModified"] = qbBankTransferList.TimeModified = qbBankTransferList.TimeModified == null
                        ? string.Empty : qbBankTransferList.TimeModified;
                    dRow["EditSequence"] = qbBankTransferList.EditSequence = qbBankTransferList.EditSequence == null
                        ? string.Empty : qbBankTransferList.EditSequence;
                    dRow["TxnNumber"] = qbBankTransferList.TxnNumber = qbBankTransferList.TxnNumber == null
                        ? string.Empty : qbBankTransferList.TxnNumber;
                    dRow["TxnDate"] = qbBankTransferList.TxnDate = qbBankTransferList.TxnDate == null
                        ? string.Empty : qbBankTransferList.TxnDate;
                    // These six columns first receive the field objects as they are. The checks
                    // further down set each of them again from element j, and those later values
                    // are the ones the row keeps.
                    dRow["TransferFromAccountRef"] = qbBankTransferList.TransferFromAccountRef;
                    dRow["FromAccountBalance"] = qbBankTransferList.FromAccountBalance;
                    dRow["TransferToAccountRef"] = qbBankTransferList.TransferToAccountRef;
                    dRow["ToAccountBalance"] = qbBankTransferList.ToAccountBalance;
                    dRow["ClassRef"] = qbBankTransferList.ClassRef;
                    dRow["Amount"] =  qbBankTransferList.Amount;
                    dRow["Memo"] = qbBankTransferList.Memo = qbBankTransferList.Memo == null
                        ? string.Empty : qbBankTransferList.Memo;
                    



                    // The string fields were already normalized by the chains above, so these
                    // checks take the else branch and write the same values again.
                    if (qbBankTransferList.TxnID == null)
                        dRow["TxnID"] = string.Empty;
                    else
                        dRow["TxnID"] = qbBankTransferList.TxnID;
                    if (qbBankTransferList.TimeCreated == null)
                        dRow["TimeCreated"] = string.Empty;
                    else
                        dRow["TimeCreated"] = qbBankTransferList.TimeCreated;
                    if (qbBankTransferList.TimeModified == null)
                        dRow["TimeModified"] = string.Empty;
                    else
                        dRow["TimeModified"] = qbBankTransferList.TimeModified;
                    if (qbBankTransferList.EditSequence == null)
                        dRow["EditSequence"] = string.Empty;
                    else
                        dRow["EditSequence"] = qbBankTransferList.EditSequence;
                    if (qbBankTransferList.TxnNumber == null)
                        dRow["TxnNumber"] = string.Empty;
                    else
                        dRow["TxnNumber"] = qbBankTransferList.TxnNumber;
                    if (qbBankTransferList.TxnDate == null)
                        dRow["TxnDate"] = string.Empty;
                    else
                        dRow["TxnDate"] = qbBankTransferList.TxnDate;
                    // Element j (always 0 here) must exist in every indexed field. A null
                    // reference, or a nullable with no value, writes string.Empty instead.
                    if (qbBankTransferList.TransferFromAccountRef[j] == null)
                        dRow["TransferFromAccountRef"] = string.Empty;
                    else
                        dRow["TransferFromAccountRef"] = qbBankTransferList.TransferFromAccountRef[j];
                    // Example: if FromAccountBalance[0] has no value, the column gets an empty
                    // string; if it holds a value, that value replaces the one set earlier.
                    if (!qbBankTransferList.FromAccountBalance[j].HasValue)
                        dRow["FromAccountBalance"] = string.Empty;
                    else
                        dRow["FromAccountBalance"] = qbBankTransferList.FromAccountBalance[j];
                    if (qbBankTransferList.TransferToAccountRef[j] == null)
                        dRow["TransferToAccountRef"] = string.Empty;
                    else
                        dRow["TransferToAccountRef"] = qbBankTransferList.TransferToAccountRef[j];
                    if (!qbBankTransferList.ToAccountBalance[j].HasValue)
                        dRow["ToAccountBalance"] = string.Empty;
                    else
                        dRow["ToAccountBalance"] = qbBankTransferList.ToAccountBalance[j];
                    if (qbBankTransferList.ClassRef[j] == null)
                        dRow["ClassRef"] = string.Empty;
                    else
                        dRow["ClassRef"] = qbBankTransferList.ClassRef[j];
                    if (!qbBankTransferList.Amount[j].HasValue)
                        dRow["Amount"] = string.Empty;
                    else
                        dRow["Amount"] = qbBankTransferList.Amount[j];
                    // Memo cannot be null at this point, because the chain above has already
                    // replaced a null memo with string.Empty.
                    if (qbBankTransferList.Memo == null)
                        dRow["Memo"] = string.Empty;
                    else
                        dRow["Memo"] = qbBankTransferList.Memo;
                    

                    // The row is added only after every column has been given its final value, and
                    // it joins the table in collection order.
                    dtBankTransfer.Rows.Add(dRow);
                }
               
            }
            // The table is named once all transfers have been processed and is returned to the
            // caller under this fixed name.
            dtBankTransfer.TableName = "BankTransfer";
            return dtBankTransfer;
        }


    }

    
}
