/*
 * Holds one customer payment as read from the import rows, and a collection of such payments that
 * can find one by DocNumber. ToPayment turns the payment's text values into an
 * Intuit.Ipp.Data.Payment, resolves the customer, accounts and payment method by name, and links
 * each line to an invoice found by number for that customer. Create and update both go through
 * Send, which adds or updates the payment through a DataService and reports only through the
 * shared CommonUtilities instance: getError carries the failure text, and TxnId and SyncToken
 * carry the saved payment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DataProcessingBlocks;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using OnlineEntities;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// A customer payment to import, as the payment import reads it from the rows of one
    /// DocNumber: the customer, the accounts, and a line per invoice it pays (by invoice number).
    /// </summary>
    public class Payment
    {
        #region Private members
        /// <summary>
        /// Each value is the raw text of its column, with null meaning the column was empty;
        /// ToPayment converts a value and sets its Specified flag only when the text is not null.
        /// </summary>
        private string m_DocNumber;
        private string m_TxnDate;
        private string m_PrivateNote;
        private string m_TxnStatus;
        private string m_PaymentRefNum;
        private string m_TotalPayment;
        private string m_UnappliedAmt;
        private string m_ProcessPayment;
        private string m_ExchangeRate;
        private string m_EmailStatus;
        private string m_BillEmail;
        /// <summary>
        /// The collections start empty, so ToPayment's loops run zero times for anything not read.
        /// ToPayment keeps the last entry of each reference kind.
        /// </summary>
        private Collection<CustomerRef> m_customerRef = new Collection<CustomerRef>();
        private Collection<ARAccountRef> m_ARAccountRef = new Collection<ARAccountRef>();
        private Collection<DepositToAccountRef> m_DepositToAccountRef = new Collection<DepositToAccountRef>();
        private Collection<PaymentMethodRef> m_PaymentMethodRef = new Collection<PaymentMethodRef>();
        private Collection<CurrencyRef> m_CurrencyRef = new Collection<CurrencyRef>();
        private Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        #endregion

        #region Properties
        public string DocNumber
        {
            get { return m_DocNumber; }
            set { m_DocNumber = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string PrivateNote
        {
            get { return m_PrivateNote; }
            set { m_PrivateNote = value; }
        }

        public string TxnStatus
        {
            get { return m_TxnStatus; }
            set { m_TxnStatus = value; }
        }

        public string PaymentRefNum
        {
            get { return m_PaymentRefNum; }
            set { m_PaymentRefNum = value; }
        }

        public string TotalPayment
        {
            get { return m_TotalPayment; }
            set { m_TotalPayment = value; }
        }

        public string UnappliedAmt
        {
            get { return m_UnappliedAmt; }
            set { m_UnappliedAmt = value; }
        }

        public string ProcessPayment
        {
            get { return m_ProcessPayment; }
            set { m_ProcessPayment = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string EmailStatus
        {
            get { return m_EmailStatus; }
            set { m_EmailStatus = value; }
        }

        public string BillEmail
        {
            get { return m_BillEmail; }
            set { m_BillEmail = value; }
        }

        /// <summary>
        /// This property name starts with a lower-case letter, unlike the others, and callers must
        /// use it exactly as written.
        /// </summary>
        public Collection<CustomerRef> customerRef
        {
            get { return m_customerRef; }
            set { m_customerRef = value; }
        }

        public Collection<ARAccountRef> ARAccountRef
        {
            get { return m_ARAccountRef; }
            set { m_ARAccountRef = value; }
        }

        public Collection<DepositToAccountRef> DepositToAccountRef
        {
            get { return m_DepositToAccountRef; }
            set { m_DepositToAccountRef = value; }
        }

        public Collection<PaymentMethodRef> PaymentMethodRef
        {
            get { return m_PaymentMethodRef; }
            set { m_PaymentMethodRef = value; }
        }

        public Collection<CurrencyRef> CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        public Collection<OnlineEntities.Line> Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        #endregion

        #region Sending
        /// <summary>
        /// The payment as QuickBooks Online takes it: the customer, accounts and payment method are
        /// looked up by name (the last of each counts), each line is linked to the customer's
        /// invoice with the line's invoice number.
        /// </summary>
        private async Task<Intuit.Ipp.Data.Payment> ToPayment()
        {
            Intuit.Ipp.Data.Payment payment = new Intuit.Ipp.Data.Payment();
            payment.DocNumber = DocNumber;
            if (TxnDate != null)
            {
                // The date is parsed with the current culture, and text it cannot parse throws
                // FormatException, which Send catches.
                payment.TxnDate = Convert.ToDateTime(TxnDate);
                payment.TxnDateSpecified = true;
            }
            payment.PrivateNote = PrivateNote;
            payment.TxnStatus = TxnStatus;
            payment.PaymentRefNum = PaymentRefNum;
            if (TotalPayment != null)
            {
                payment.TotalAmt = Convert.ToDecimal(TotalPayment);
                payment.TotalAmtSpecified = true;
            }
            if (UnappliedAmt != null)
            {
                payment.UnappliedAmt = Convert.ToDecimal(UnappliedAmt);
                payment.UnappliedAmtSpecified = true;
            }
            if (ProcessPayment != null)
            {
                // Convert.ToBoolean accepts only "true" or "false" in any casing, with surrounding
                // spaces allowed; "yes" or "1" throws FormatException.
                payment.ProcessPayment = Convert.ToBoolean(ProcessPayment);
                payment.ProcessPaymentSpecified = true;
            }
            if (ExchangeRate != null)
            {
                payment.ExchangeRate = Convert.ToDecimal(ExchangeRate);
                payment.ExchangeRateSpecified = true;
            }
            foreach (CurrencyRef currency in CurrencyRef)
            {
                payment.CurrencyRef = new Intuit.Ipp.Data.ReferenceType { name = currency.Name, Value = currency.Name };
            }
            // The customer Id is kept outside the loop because the invoice lookups below are
            // restricted to it; with no customer it stays empty.
            string customerId = string.Empty;
            foreach (CustomerRef customer in customerRef)
            {
                // A customer that is not found gets an empty Value, and every later invoice lookup
                // then searches with that empty Id.
                customerId = (await CommonUtilities.GetCustomerExistsInOnlineQBO(customer.Name.Trim())).Select(c => c.Id).LastOrDefault() ?? string.Empty;
                payment.CustomerRef = new Intuit.Ipp.Data.ReferenceType { name = customer.Name, Value = customerId };
            }
            foreach (ARAccountRef account in ARAccountRef)
            {
                // Each account is looked up by its trimmed name, and a later entry replaces an
                // earlier one.
                payment.ARAccountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name.Trim());
            }
            foreach (DepositToAccountRef account in DepositToAccountRef)
            {
                payment.DepositToAccountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name.Trim());
            }
            foreach (PaymentMethodRef method in PaymentMethodRef)
            {
                string id = (await CommonUtilities.GetPaymentMethodExistsInQuickBooks(method.Name.Trim())).Select(m => m.Id).LastOrDefault();
                payment.PaymentMethodRef = new Intuit.Ipp.Data.ReferenceType { name = method.Name, Value = id ?? string.Empty };
            }

            List<Intuit.Ipp.Data.Line> lines = new List<Intuit.Ipp.Data.Line>();
            foreach (OnlineEntities.Line line in Line)
            {
                // Payment lines carry only an amount and invoice links, with no detail type.
                Intuit.Ipp.Data.Line paymentLine = new Intuit.Ipp.Data.Line();
                if (line.LineAmount != null)
                {
                    paymentLine.Amount = Convert.ToDecimal(line.LineAmount);
                    paymentLine.AmountSpecified = true;
                }
                List<Intuit.Ipp.Data.LinkedTxn> linked = new List<Intuit.Ipp.Data.LinkedTxn>();
                foreach (Linkedtxn link in line.LinkedTxn)
                {
                    if (link.Applytobillref != null)
                    {
                        // The line's bill reference is an invoice number, looked up together with
                        // the customer's Id. When several invoices match, the last is taken; when
                        // none does, the link is still added with an empty TxnId rather than being
                        // dropped.
                        Intuit.Ipp.Data.Invoice invoice = (await CommonUtilities.GetInvoiceExistsInOnlineQBO(link.Applytobillref.Trim(), customerId)).LastOrDefault();
                        linked.Add(new Intuit.Ipp.Data.LinkedTxn { TxnId = invoice == null ? string.Empty : invoice.Id, TxnType = "Invoice" });
                    }
                }
                // The links are always assigned, so a line with no references is sent with an
                // empty array.
                paymentLine.LinkedTxn = linked.ToArray();
                lines.Add(paymentLine);
            }
            payment.Line = lines.ToArray();
            return payment;
        }

        /// <summary>
        /// Sends the payment as a new one. The result comes from the shared getError, so a caller
        /// clears it first; the new Id and SyncToken go to TxnId and SyncToken.
        /// </summary>
        public async Task<bool> CreateQBOPayment(Payment coll)
        {
            // A null Id tells Send to add the payment.
            return await Send(coll, null, null);
        }

        /// <summary>
        /// Sends the payment over the one with the given Id and SyncToken.
        /// </summary>
        public async Task<bool> UpdateQBOPayment(Payment coll, string paymentId, string syncToken)
        {
            return await Send(coll, paymentId, syncToken);
        }

        private static async Task<bool> Send(Payment coll, string paymentId, string syncToken)
        {
            // The service context is fetched outside the try block, so its failures are not turned
            // into getError here.
            DataService dataService = new DataService(await CommonUtilities.GetQBOServiceContext());
            Intuit.Ipp.Data.Payment paymentAdded = null;
            try
            {
                Intuit.Ipp.Data.Payment payment = await coll.ToPayment();
                // Only null chooses Add; any other Id goes to Update with the given SyncToken.
                if (paymentId == null)
                {
                    paymentAdded = dataService.Add(payment);
                }
                else
                {
                    payment.Id = paymentId;
                    payment.SyncToken = syncToken;
                    paymentAdded = dataService.Update(payment);
                }
            }
            catch (IdsException ex)
            {
                // A 401 marks the importer as disconnected, and the first service error's Detail,
                // when present, is used as the message.
                if (ex.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ex.InnerException.InnerExceptions[0].Detail : ex.Message;
            }
            catch (FormatException ex)
            {
                CommonUtilities.GetInstance().getError = ex.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            // The result is true only when getError is still exactly empty and a payment came
            // back; a caught exception leaves paymentAdded null.
            if (CommonUtilities.GetInstance().getError == string.Empty && paymentAdded != null)
            {
                CommonUtilities.GetInstance().TxnId = paymentAdded.Id;
                CommonUtilities.GetInstance().SyncToken = paymentAdded.SyncToken;
                return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// The payments read from a file, in file order.
    /// </summary>
    public class OnlinePaymentQBEntryCollection : Collection<Payment>
    {
        /// <summary>
        /// The first payment with the given DocNumber, or null.
        /// </summary>
        public Payment FindPamentNumberEntry(string docNumber)
        {
            // A linear scan that returns the first match, comparing with ordinal case-sensitive
            // string equality. A null docNumber therefore matches the first payment whose
            // DocNumber is null.
            foreach (Payment payment in this)
            {
                if (payment.DocNumber == docNumber)
                {
                    return payment;
                }
            }
            return null;
        }
    }
}
