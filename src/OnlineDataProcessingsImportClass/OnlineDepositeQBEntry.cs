/*
 * Holds one deposit as read from the import rows and sends it to QuickBooks Online. The scalar
 * values stay as the text read from the file, and the references stay as name-only collections,
 * until ToDeposit converts them and resolves each name to an Id through the lookups in
 * CommonUtilities. CreateQBODeposit and UpdateQBODeposit both go through Send, which builds the
 * deposit, adds or updates it through a DataService, and reports only through the shared
 * CommonUtilities instance: getError carries the failure text, and TxnId and SyncToken carry the
 * saved deposit. Conversion errors from bad text surface inside Send, not while the rows are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DataProcessingBlocks;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// A deposit to import, as the deposit import reads it from the rows of one DocNumber: the
    /// account it goes to, its lines (an account with the name, class, payment method and check
    /// number it came from, or a linked payment), cash back and custom fields.
    /// </summary>
    public class OnlineDepositeQBEntry
    {
        #region Private members
        /// <summary>
        /// Each value is the raw text of its column, with null meaning the column was empty;
        /// ToDeposit sets a field and its Specified flag only when the text is not null.
        /// </summary>
        private string m_DocNumber;
        private string m_TxnDate;
        private string m_TxnStatus;
        private string m_TxnSource;
        private string m_TotalAmt;
        private string m_PrivateNote;
        private string m_GlobalTaxCalculation;
        private string m_ExchangeRate;
        /// <summary>
        /// The collections start empty, so ToDeposit's loops simply run zero times for anything the
        /// rows did not fill. Each reference kind is a collection even though the deposit takes one
        /// reference, and ToDeposit keeps the last entry of each.
        /// </summary>
        private Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        private Collection<OnlineEntities.CustomField> m_CustomField = new Collection<OnlineEntities.CustomField>();
        private Collection<OnlineEntities.TxnTaxDetail> m_TxnTaxDetail = new Collection<OnlineEntities.TxnTaxDetail>();
        private Collection<OnlineEntities.DepositToAccountRef> m_DepositToAccountRef = new Collection<OnlineEntities.DepositToAccountRef>();
        private Collection<OnlineEntities.DepartmentRef> m_DepartmentRef = new Collection<OnlineEntities.DepartmentRef>();
        private Collection<OnlineEntities.CurrencyRef> m_CurrencyRef = new Collection<OnlineEntities.CurrencyRef>();
        private Collection<OnlineEntities.CashBack> m_CashBack = new Collection<OnlineEntities.CashBack>();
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

        public string TxnStatus
        {
            get { return m_TxnStatus; }
            set { m_TxnStatus = value; }
        }

        public string TxnSource
        {
            get { return m_TxnSource; }
            set { m_TxnSource = value; }
        }

        public string TotalAmt
        {
            get { return m_TotalAmt; }
            set { m_TotalAmt = value; }
        }

        public string PrivateNote
        {
            get { return m_PrivateNote; }
            set { m_PrivateNote = value; }
        }

        public string GlobalTaxCalculation
        {
            get { return m_GlobalTaxCalculation; }
            set { m_GlobalTaxCalculation = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        /// <summary>
        /// The setter swaps the whole collection; ToDeposit reads whichever collection is held when
        /// it runs.
        /// </summary>
        public Collection<OnlineEntities.Line> Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }

        public Collection<OnlineEntities.CustomField> CustomField
        {
            get { return m_CustomField; }
            set { m_CustomField = value; }
        }

        public Collection<OnlineEntities.TxnTaxDetail> TxnTaxDetail
        {
            get { return m_TxnTaxDetail; }
            set { m_TxnTaxDetail = value; }
        }

        public Collection<OnlineEntities.DepositToAccountRef> DepositToAccountRef
        {
            get { return m_DepositToAccountRef; }
            set { m_DepositToAccountRef = value; }
        }

        public Collection<OnlineEntities.DepartmentRef> DepartmentRef
        {
            get { return m_DepartmentRef; }
            set { m_DepartmentRef = value; }
        }

        public Collection<OnlineEntities.CurrencyRef> CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        public Collection<OnlineEntities.CashBack> CashBack
        {
            get { return m_CashBack; }
            set { m_CashBack = value; }
        }
        #endregion

        #region Sending
        /// <summary>
        /// The reference to the account with the given name, number or Id; null for no name.
        /// </summary>
        private static async Task<Intuit.Ipp.Data.ReferenceType> AccountOf(string name)
        {
            // A null or empty name makes no lookup call and yields null, which clears the deposit
            // field it is assigned to. Any other name is trimmed first, so " Checking " and
            // "Checking" look up the same account.
            return string.IsNullOrEmpty(name) ? null : await CommonUtilities.GetInstance().QBOGetAccountDetails(name.Trim());
        }

        /// <summary>
        /// The customer, vendor or employee a deposit line comes from, looked up by the kind the
        /// line names (a customer when it names none).
        /// </summary>
        private static async Task<Intuit.Ipp.Data.ReferenceType> EntityOf(OnlineEntities.Entity entity)
        {
            string id = string.Empty;
            // A null Type counts as Customer, and the comparisons ignore case, so "vendor" takes
            // the vendor lookup. Any other text, such as "Supplier", falls through to the customer
            // lookup but is still written as the reference's type.
            string type = entity.Type ?? "Customer";
            if (type.Equals("Vendor", StringComparison.OrdinalIgnoreCase))
            {
                // When the lookup returns several matches, the last Id is taken; no match gives
                // null, which the returned reference turns into an empty Value.
                id = (await CommonUtilities.GetVendorExistsInOnlineQBO(entity.Name.Trim())).Select(v => v.Id).LastOrDefault();
            }
            else if (type.Equals("Employee", StringComparison.OrdinalIgnoreCase))
            {
                id = (await CommonUtilities.GetEmployeeDetailsExistsInOnlineQBO(entity.Name.Trim())).Select(v => v.Id).LastOrDefault();
            }
            else
            {
                id = (await CommonUtilities.GetCustomerExistsInOnlineQBO(entity.Name.Trim())).Select(v => v.Id).LastOrDefault();
            }
            // The reference keeps the name exactly as read, untrimmed, even though the lookup used
            // the trimmed name.
            return new Intuit.Ipp.Data.ReferenceType { name = entity.Name, type = type, Value = id ?? string.Empty };
        }

        /// <summary>
        /// The deposit as QuickBooks Online takes it.
        /// </summary>
        private async Task<Intuit.Ipp.Data.Deposit> ToDeposit()
        {
            Intuit.Ipp.Data.Deposit deposit = new Intuit.Ipp.Data.Deposit();
            deposit.DocNumber = DocNumber;
            if (TxnDate != null)
            {
                // Convert.ToDateTime parses with the current culture, so "03/04/2024" is read as
                // March 4 or April 3 depending on the machine. Text it cannot parse throws
                // FormatException, which Send turns into getError.
                deposit.TxnDate = Convert.ToDateTime(TxnDate);
                deposit.TxnDateSpecified = true;
            }
            deposit.PrivateNote = PrivateNote;
            deposit.TxnStatus = TxnStatus;
            deposit.TxnSource = TxnSource;
            if (TotalAmt != null)
            {
                deposit.TotalAmt = Convert.ToDecimal(TotalAmt);
                deposit.TotalAmtSpecified = true;
            }
            if (ExchangeRate != null)
            {
                deposit.ExchangeRate = Convert.ToDecimal(ExchangeRate);
                deposit.ExchangeRateSpecified = true;
            }
            if (GlobalTaxCalculation != null)
            {
                // The text is matched to the enum ignoring case, so any casing of a member name
                // parses. An unknown name throws ArgumentException, which Send catches.
                deposit.GlobalTaxCalculation = (Intuit.Ipp.Data.GlobalTaxCalculationEnum)Enum.Parse(typeof(Intuit.Ipp.Data.GlobalTaxCalculationEnum), GlobalTaxCalculation, true);
                deposit.GlobalTaxCalculationSpecified = true;
            }
            foreach (OnlineEntities.CurrencyRef currency in CurrencyRef)
            {
                // The currency text goes into both name and Value, so it has to be the currency
                // code itself; the last entry wins.
                deposit.CurrencyRef = new Intuit.Ipp.Data.ReferenceType { name = currency.Name, Value = currency.Name };
            }
            foreach (OnlineEntities.DepartmentRef department in DepartmentRef)
            {
                // The department is looked up by its trimmed name; when it is not found, Value is
                // empty but the name is still sent.
                string id = (await CommonUtilities.GetDepartmentExistsInOnlineQBO(department.Name.Trim())).Select(d => d.Id).LastOrDefault();
                deposit.DepartmentRef = new Intuit.Ipp.Data.ReferenceType { name = department.Name, Value = id ?? string.Empty };
            }
            foreach (OnlineEntities.DepositToAccountRef account in DepositToAccountRef)
            {
                // Each entry overwrites the previous one, so only the last account counts, and an
                // entry with an empty name leaves DepositToAccountRef null.
                deposit.DepositToAccountRef = await AccountOf(account.Name);
            }
            // The import gives every deposit a cash back; one without an account is not sent, as
            // QuickBooks Online keeps none without its account.
            foreach (OnlineEntities.CashBack cashBack in CashBack.Where(c => c.AccountRef.Count > 0))
            {
                // Each qualifying cash back replaces the one before, so only the last cash back
                // with an account is sent.
                deposit.CashBack = new Intuit.Ipp.Data.CashBackInfo { Memo = cashBack.Memo };
                if (cashBack.Amount != null)
                {
                    deposit.CashBack.Amount = Convert.ToDecimal(cashBack.Amount);
                    deposit.CashBack.AmountSpecified = true;
                }
                foreach (OnlineEntities.AccountRef account in cashBack.AccountRef)
                {
                    // The name is preferred and the account number is used only when the name is
                    // null. An empty-string name is not null, so it is kept, and AccountOf then
                    // returns null.
                    deposit.CashBack.AccountRef = await AccountOf(account.Name ?? account.AcctNum);
                }
            }
            // Custom fields with no name are dropped. The rest are all sent as string fields
            // carrying their text, and with none left the deposit gets an empty array.
            deposit.CustomField = CustomField.Where(c => c.Name != null).Select(c => new Intuit.Ipp.Data.CustomField { Name = c.Name, AnyIntuitObject = c.Value, Type = Intuit.Ipp.Data.CustomFieldTypeEnum.StringType, TypeSpecified = true }).ToArray();

            List<Intuit.Ipp.Data.Line> lines = new List<Intuit.Ipp.Data.Line>();
            foreach (OnlineEntities.Line line in Line)
            {
                // Each source line yields one deposit line, in the same order.
                Intuit.Ipp.Data.Line depositLine = new Intuit.Ipp.Data.Line { Description = line.LineDescription };
                if (line.LineAmount != null)
                {
                    depositLine.Amount = Convert.ToDecimal(line.LineAmount);
                    depositLine.AmountSpecified = true;
                }
                List<Intuit.Ipp.Data.LinkedTxn> linked = new List<Intuit.Ipp.Data.LinkedTxn>();
                foreach (OnlineEntities.Linkedtxn link in line.LinkedTxn)
                {
                    // Links without an ID are skipped. LinkedTxn is set only when at least one
                    // link remains, so a plain account line carries none.
                    if (link.ID != null)
                    {
                        linked.Add(new Intuit.Ipp.Data.LinkedTxn { TxnId = link.ID, TxnType = link.Type });
                    }
                }
                if (linked.Count > 0)
                {
                    depositLine.LinkedTxn = linked.ToArray();
                }
                // Each detail overwrites AnyIntuitObject, so only the last detail of a line is
                // sent. A line with no detail gets no DetailType and carries only its amount,
                // description and links.
                foreach (OnlineEntities.DepositLineDetails detail in line.DepositLineDetail)
                {
                    Intuit.Ipp.Data.DepositLineDetail depositDetail = new Intuit.Ipp.Data.DepositLineDetail { CheckNum = detail.CheckNum, TxnType = detail.TxnType };
                    foreach (OnlineEntities.AccountRef account in detail.AccountRef)
                    {
                        depositDetail.AccountRef = await AccountOf(account.Name ?? account.AcctNum);
                    }
                    foreach (OnlineEntities.Entity entity in detail.EntityRef)
                    {
                        // An entity with no name is skipped, leaving Entity unset unless a later
                        // entry has a name.
                        if (entity.Name != null)
                        {
                            depositDetail.Entity = await EntityOf(entity);
                        }
                    }
                    foreach (OnlineEntities.ClassRef classRef in detail.ClassRef)
                    {
                        string id = (await CommonUtilities.GetClassExistsInOnlineQBO(classRef.Name.Trim())).Select(c => c.Id).LastOrDefault();
                        depositDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType { name = classRef.Name, Value = id ?? string.Empty };
                    }
                    foreach (OnlineEntities.PaymentMethodRef method in detail.PaymentMethodRef)
                    {
                        string id = (await CommonUtilities.GetPaymentMethodExistsInQuickBooks(method.Name.Trim())).Select(m => m.Id).LastOrDefault();
                        depositDetail.PaymentMethodRef = new Intuit.Ipp.Data.ReferenceType { name = method.Name, Value = id ?? string.Empty };
                    }
                    if (detail.TaxCodeRef != null)
                    {
                        // TaxCodeRef is a single string rather than a collection; the code found
                        // by its trimmed name supplies the Id.
                        string id = (await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(detail.TaxCodeRef.Trim())).Select(t => t.Id).LastOrDefault();
                        depositDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType { name = detail.TaxCodeRef, Value = id ?? string.Empty };
                    }
                    if (detail.TaxApplicableOn != null)
                    {
                        depositDetail.TaxApplicableOn = (Intuit.Ipp.Data.TaxApplicableOnEnum)Enum.Parse(typeof(Intuit.Ipp.Data.TaxApplicableOnEnum), detail.TaxApplicableOn, true);
                        depositDetail.TaxApplicableOnSpecified = true;
                    }
                    depositLine.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DepositLineDetail;
                    depositLine.DetailTypeSpecified = true;
                    depositLine.AnyIntuitObject = depositDetail;
                }
                lines.Add(depositLine);
            }
            deposit.Line = lines.ToArray();
            return deposit;
        }

        /// <summary>
        /// Sends the deposit as a new one. The result comes from the shared getError, so a caller
        /// clears it first; the new Id and SyncToken go to TxnId and SyncToken.
        /// </summary>
        public async Task<bool> CreateQBODeposit(OnlineDepositeQBEntry coll)
        {
            // A null Id tells Send to add the deposit rather than update one.
            return await Send(coll, null, null);
        }

        /// <summary>
        /// Sends the deposit over the one with the given Id and SyncToken.
        /// </summary>
        public async Task<bool> UpdateQBODeposit(OnlineDepositeQBEntry coll, string depositId, string syncToken)
        {
            return await Send(coll, depositId, syncToken);
        }

        private static async Task<bool> Send(OnlineDepositeQBEntry coll, string depositId, string syncToken)
        {
            // The service context is fetched before the try block, so the catches below do not
            // cover a failure here.
            DataService dataService = new DataService(await CommonUtilities.GetQBOServiceContext());
            Intuit.Ipp.Data.Deposit depositAdded = null;
            try
            {
                Intuit.Ipp.Data.Deposit deposit = await coll.ToDeposit();
                // Only null chooses Add; any other Id, even an empty string, goes to Update
                // together with the given SyncToken.
                if (depositId == null)
                {
                    depositAdded = dataService.Add(deposit);
                }
                else
                {
                    deposit.Id = depositId;
                    deposit.SyncToken = syncToken;
                    depositAdded = dataService.Update(deposit);
                }
            }
            catch (IdsException ex)
            {
                // A 401 marks the importer as no longer connected, so later steps know the session
                // has ended.
                if (ex.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                // When the inner exception holds service errors, the first error's Detail is used
                // as the more specific text; otherwise the exception's own message is used.
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ex.InnerException.InnerExceptions[0].Detail : ex.Message;
            }
            catch (FormatException ex)
            {
                CommonUtilities.GetInstance().getError = ex.Message;
            }
            catch (ArgumentException ex)
            {
                CommonUtilities.GetInstance().getError = ex.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            // Success needs getError to still equal string.Empty and a deposit to have come back;
            // a caught exception leaves depositAdded null, so the result is false.
            if (CommonUtilities.GetInstance().getError == string.Empty && depositAdded != null)
            {
                // TxnId and SyncToken change only on success; after a failure they keep whatever
                // the previous send left in them.
                CommonUtilities.GetInstance().TxnId = depositAdded.Id;
                CommonUtilities.GetInstance().SyncToken = depositAdded.SyncToken;
                return true;
            }
            return false;
        }
        #endregion
    }
}
