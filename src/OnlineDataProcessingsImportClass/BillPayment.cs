/*
 * Maps a bill payment read from import data onto the QuickBooks Online SDK's BillPayment type and
 * sends it to the service, either as a new record or as an update of an existing one. The class
 * also serves as the XML-serializable container: string fields hold raw text and collections hold
 * name-based references. CreateQBOBillPayment and UpdateQBOBillPayment each copy the header fields
 * and turn referenced names (department, vendor, bills, accounts) into service Ids through
 * CommonUtilities lookups. They then build the line array with AddLine, attach the check or
 * credit-card detail, and call DataService. Both report through the shared CommonUtilities
 * instance: getError carries failure text, and TxnId and SyncToken receive the saved record's
 * values on success.
 */
#region using
using System;
using OnlineEntities;
using DataProcessingBlocks;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Windows.Forms;
using Intuit.Ipp.Security;
using Intuit.Ipp.Exception;
using System.Net;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using System.Threading.Tasks;
#endregion

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Serialized with XmlSerializer as a root element named BillPayment in no namespace. The
    /// public read-write properties become child elements, so renaming one changes the XML this
    /// class reads and writes.
    /// </summary>
    [XmlRoot("BillPayment", Namespace = "", IsNullable = false)]
    public class BillPayment
    {
        #region Public Properties

        /// <summary>
        /// Header values are kept as raw text. DocNumber and PrivateNote are copied through
        /// unchanged, while TxnDate, ExchangeRate and TotalAmt are converted only when the create
        /// or update method runs.
        /// </summary>
        private string m_DocNumber;
        private string m_PrivateNote;
        private string m_TotalAmt;
        private string m_TxnDate;
        private string m_ExchangeRate;
        private string m_ProcessBillPayment;
        private string m_PayType;

        /// <summary>
        /// Selects merge behaviour. On create it only marks the outgoing object sparse. On update
        /// it starts from the previously fetched record and appends the new lines after that
        /// record's existing ones.
        /// </summary>
        private bool m_isAppend;

        /// <summary>
        /// Every reference collection starts empty rather than null, so the foreach loops in the
        /// create and update methods run zero times when the input has no such element. Only
        /// CurrencyRef is null-checked before its loop, so a null assigned through any other setter
        /// makes its loop throw.
        /// </summary>
        Collection<VendorRef> m_vendorRef = new Collection<VendorRef>();
        Collection<APAccountRef> m_APAccountRef = new Collection<APAccountRef>();
        Collection<DepartmentRef> m_DepartmentRef = new Collection<DepartmentRef>();
        Collection<OnlineEntities.CheckPayment> m_CheckPaymentRef = new Collection<OnlineEntities.CheckPayment>();
        Collection<OnlineEntities.CreditCardPayment> m_CreditCardPaymentRef = new Collection<OnlineEntities.CreditCardPayment>();
        Collection<CurrencyRef> m_CurrencyRef = new Collection<CurrencyRef>();
        Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        Collection<Linkedtxn> m_LinkedTxn = new Collection<Linkedtxn>();


        public BillPayment()
        {
        }

        public string DocNumber
        {
            get
            {
                return m_DocNumber;
            }
            set
            {
                m_DocNumber = value;
            }
        }

        /// <summary>
        /// Parsed with Convert.ToDateTime, which reads the text using the current culture. Text
        /// that fails to parse leaves the transaction date unset instead of failing the import.
        /// </summary>
        public string TxnDate
        {
            get
            {
                return m_TxnDate;
            }
            set
            {
                m_TxnDate = value;
            }
        }

        public string PrivateNote
        {
            get
            {
                return m_PrivateNote;
            }
            set
            {
                m_PrivateNote = value;
            }
        }

        /// <summary>
        /// Only the last entry's Name is used for the accounts-payable account lookup.
        /// </summary>
        public Collection<APAccountRef> APAccountRef
        {
            get
            {
                return m_APAccountRef;
            }
            set
            {
                m_APAccountRef = value;
            }
        }
        /// <summary>
        /// Only the last entry's Name counts. An empty name, or no entries at all, leaves the
        /// department reference off the outgoing payment.
        /// </summary>
        public Collection<DepartmentRef> DepartmentRef
        {
            get
            {
                return m_DepartmentRef;
            }
            set
            {
                m_DepartmentRef = value;
            }
        }
        /// <summary>
        /// Read only when PayType is Check. The bank account comes from the last BankAccountRef
        /// name across all entries, and the print status comes from the last entry whose
        /// Printstatus is not null.
        /// </summary>
        public Collection<OnlineEntities.CheckPayment> CheckPaymentRef
        {
            get
            {
                return m_CheckPaymentRef;
            }
            set
            {
                m_CheckPaymentRef = value;
            }
        }
        /// <summary>
        /// Read only when PayType is CreditCard. The last CCAccountRef name across all entries
        /// selects the credit card account.
        /// </summary>
        public Collection<OnlineEntities.CreditCardPayment> CreditCardPaymentRef
        {
            get
            {
                return m_CreditCardPaymentRef;
            }
            set
            {
                m_CreditCardPaymentRef = value;
            }
        }
        /// <summary>
        /// Every entry with a non-null Name is looked up in turn, but each one overwrites the
        /// vendor reference, so only the last named entry is sent.
        /// </summary>
        public Collection<VendorRef> vendorRef
        {
            get
            {
                return m_vendorRef;
            }
            set
            {
                m_vendorRef = value;
            }
        }
        /// <summary>
        /// Converted with Convert.ToDecimal using the current culture. Text that is not a number
        /// throws FormatException, which neither catch block in the create or update method
        /// handles.
        /// </summary>
        public string ExchangeRate
        {
            get
            {
                return m_ExchangeRate;
            }
            set
            {
                m_ExchangeRate = value;
            }
        }
        /// <summary>
        /// The last entry's Name is sent as both the name and the Value of the currency reference,
        /// without any lookup.
        /// </summary>
        public Collection<CurrencyRef> CurrencyRef
        {
            get
            {
                return m_CurrencyRef;
            }
            set
            {
                m_CurrencyRef = value;
            }
        }
        /// <summary>
        /// Converted with Convert.ToDecimal when not null. The total is sent as given and is not
        /// computed from the line amounts.
        /// </summary>
        public string  TotalAmt
        {
            get
            {
                return m_TotalAmt;
            }
            set
            {
                m_TotalAmt = value;
            }
        }

        public string  ProcessBillPayment
        {
            get
            {
                return m_ProcessBillPayment;
            }
            set
            {
                m_ProcessBillPayment = value;
            }
        }


        /// <summary>
        /// Each entry becomes one line of the outgoing payment, in order. An entry with any
        /// DiscountLineDetail becomes a discount line; otherwise its LinkedTxn names the bill that
        /// its amount is applied to.
        /// </summary>
        public Collection<OnlineEntities.Line> Line
        {
            get
            {
                return m_Line;
            }
            set
            {
                m_Line = value;
            }
        }
        public Collection<Linkedtxn> LinkedTxn
        {
            get
            {
                return m_LinkedTxn;
            }
            set
            {
                m_LinkedTxn = value;
            }
        }
        /// <summary>
        /// Compared case-sensitively with the enum names Check and CreditCard. Any other text
        /// leaves both the pay type and its payment detail unset.
        /// </summary>
        public string PayType
        {
            get
            {
                return m_PayType;
            }
            set
            {
                m_PayType = value;
            }
        }



        public bool isAppend
        {
            get
            {
                return m_isAppend;
            }
            set
            {
                m_isAppend = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns an array of exactly linecount elements whose last slot holds line; earlier
        /// elements are kept as far as they fit. Because lines is a by-value parameter,
        /// Array.Resize only replaces the local copy, so the caller sees a grown array only through
        /// the return value, never through its own variable. Example: a one-element array with
        /// linecount 2 comes back as a new two-element array with line at index 1; with linecount
        /// 1, the same array comes back with index 0 replaced. A linecount below 1 throws instead.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }

        /// <summary>
        /// Builds a new service BillPayment from coll, adds it, and returns true when getError is
        /// empty afterward. Only IdsException and WebException are turned into getError text.
        /// getError is not cleared on the successful path, so it must be empty on entry for a
        /// successful add to return true. After a successful add whose response domain is QBO, the
        /// new Id and SyncToken are left in CommonUtilities.
        /// </summary>
        public async Task<bool> CreateQBOBillPayment(BillPayment coll)
        {
            // Despite its name, this flag records whether the first input line has already been
            // placed. The method's result comes from getError, not from this variable.
            bool returnbool = false;
            // One-based count of the lines placed so far. The current line is always written at
            // index linecount - 1.
            int linecount = 1;

            DataService dataService;
            Intuit.Ipp.Data.BillPayment addedbillPayment = new Intuit.Ipp.Data.BillPayment();
            Intuit.Ipp.Data.BillPayment BillPaymentAdded = new Intuit.Ipp.Data.BillPayment();

            // The service context comes from the shared helper, so this call uses whatever
            // connection and authorization CommonUtilities currently holds.
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            dataService = new DataService(serviceContext);
            // Works directly on coll. The freshly constructed instance is replaced at once, so no
            // copy of the input is made.
            BillPayment billpayment = new BillPayment();
            billpayment = coll;
            // These working objects serve the first input line only. Each later line gets fresh
            // instances, so a new line never shares an object with a line already placed in the
            // array.
            Intuit.Ipp.Data.DiscountLineDetail discountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
            Intuit.Ipp.Data.PaymentLineDetail PaymentLineDetail = new Intuit.Ipp.Data.PaymentLineDetail();
            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();
            Intuit.Ipp.Data.Line line = new Intuit.Ipp.Data.Line();
            // Starts with a single slot for the first line and grows one slot for each later line.
            Intuit.Ipp.Data.Line[] lines_online = new Intuit.Ipp.Data.Line[linecount];
            Intuit.Ipp.Data.LinkedTxn linkedTxn = new Intuit.Ipp.Data.LinkedTxn();
            Intuit.Ipp.Data.LinkedTxn linkedtxn = new Intuit.Ipp.Data.LinkedTxn();
            Intuit.Ipp.Data.DiscountOverride discountOverride = new Intuit.Ipp.Data.DiscountOverride();

            Intuit.Ipp.Data.DiscountOverride DiscountOverride = new Intuit.Ipp.Data.DiscountOverride();

            try
            {
                // Marks the outgoing object as sparse when the input asks to append.
                if (billpayment.isAppend)
                {
                    addedbillPayment.sparse = true;
                }

                if (billpayment.DocNumber != null)
                {
                    addedbillPayment.DocNumber = billpayment.DocNumber;
                }
                // TxnDateSpecified is set only after a successful parse. A parse failure is
                // swallowed, so the payment is sent without a TxnDate rather than failing.
                if (billpayment.TxnDate != null)
                {
                    try
                    {
                        addedbillPayment.TxnDate = Convert.ToDateTime(billpayment.TxnDate);
                        addedbillPayment.TxnDateSpecified = true;
                    }
                    catch
                    {
                    }
                }
                if (billpayment.PrivateNote != null)
                {
                    addedbillPayment.PrivateNote = billpayment.PrivateNote;
                }
                // With several DepartmentRef entries, this loop leaves the last one's Name.
                string DepartmentName = string.Empty;
                foreach (DepartmentRef dteref in billpayment.DepartmentRef)
                {
                    DepartmentName = dteref.Name;
                }
                string Departmentvalue = string.Empty;
                // The lookup may return several departments, and the Id of the last one wins. If
                // none matches, Value stays empty but the reference is still sent with the name.
                if (DepartmentName != string.Empty)
                {
                     var Department = await CommonUtilities.GetDepartmentExistsInOnlineQBO(DepartmentName);
                    foreach (var obj in Department)
                    {
                       Departmentvalue =  obj.Id.ToString();
                    }
                    addedbillPayment.DepartmentRef = new Intuit.Ipp.Data.ReferenceType() { name = DepartmentName, Value = Departmentvalue };
                }
                // A value that does not parse as a decimal throws FormatException. That type is
                // not caught below, so the exception leaves the method after the finally block
                // runs.
                if (billpayment.ExchangeRate != null)
                {
                    addedbillPayment.ExchangeRate = Convert.ToDecimal(billpayment.ExchangeRate);
                    addedbillPayment.ExchangeRateSpecified = true;
                }

                // The currency name is used as its own Value. No Id lookup is made, unlike for
                // departments and vendors.
                if (billpayment.CurrencyRef != null)
                {
                    string Currencyna = string.Empty;
                    foreach (CurrencyRef currency in billpayment.CurrencyRef)
                    {
                        Currencyna = currency.Name;
                    }
                    if (Currencyna != string.Empty)
                    {
                        addedbillPayment.CurrencyRef
                        = new Intuit.Ipp.Data.ReferenceType() { name = Currencyna, Value = Currencyna };
                    }
                }


                // Turns each input line into a service Line. The first line fills the pre-built
                // objects and the one-slot array; every later line gets fresh objects and
                // increments linecount first. For three input lines, linecount goes 1, 2, 3 and
                // the final array has three slots, with each line at linecount - 1.
                foreach (OnlineEntities.Line LineObj in billpayment.Line)
                {
                    // First line: linecount is still 1, so every write here goes to index 0.
                    if (!returnbool)
                    {
                        returnbool = true;
                        // A non-empty DiscountLineDetail makes this a discount line. LinkedTxn on
                        // such an entry is not read.
                        if (LineObj.DiscountLineDetail.Count > 0)
                        {
                            // Every discount detail writes to the same Line and
                            // discountLineDetail. With several details, the last non-null value of
                            // each field is the one sent.
                            foreach (OnlineEntities.DiscountLineDetail dlds in LineObj.DiscountLineDetail)
                            {
                                if (dlds.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(dlds.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }
                                // Whenever this point is reached, dlds is non-null, because its
                                // LineDiscountAmount was read just above. So every discount detail
                                // marks the line as DiscountLineDetail.
                                if (dlds != null)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (dlds.PercentBased != null)
                                {
                                    discountLineDetail.PercentBased = Convert.ToBoolean(dlds.PercentBased);
                                    discountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dlds.DiscountPercent != null)
                                {
                                    discountLineDetail.DiscountPercent = Convert.ToDecimal(dlds.DiscountPercent);
                                    discountLineDetail.DiscountPercentSpecified = true;
                                }
                                Intuit.Ipp.Data.ReferenceType ddeduction = new Intuit.Ipp.Data.ReferenceType();
                                // Each non-empty account name is resolved through
                                // QBOGetAccountDetails, and the reference is built from the name
                                // and Value that the lookup returns. With several names, the last
                                // one wins.
                                foreach (DiscountAccountRef ddfas in dlds.DiscountAccountRef)
                                {
                                    if (ddfas.Name != string.Empty && ddfas.Name != null && ddfas.Name != "")
                                    {
                                        ddeduction = await CommonUtilities.GetInstance().QBOGetAccountDetails(ddfas.Name);
                                        discountLineDetail.DiscountAccountRef
                                            = new Intuit.Ipp.Data.ReferenceType() { name = ddeduction.name, Value = ddeduction.Value };
                                    }
                                }
                                Line.AnyIntuitObject = discountLineDetail;
                                // Stores the line in slot 0 now. AddLine below stores it there
                                // again, so the slot is filled even when this statement is not
                                // reached.
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        else
                        {
                            // Non-discount line: the amount comes from LineAmount and is applied
                            // to the bill named by the last LinkedTxn entry.
                            if (LineObj.LineAmount != null)
                            {
                                Line.Amount = Convert.ToDecimal(LineObj.LineAmount);
                                Line.AmountSpecified = true;
                            }
                            string LinkedBillref = string.Empty;
                            foreach (Linkedtxn linkedTxno in LineObj.LinkedTxn)
                            {
                                LinkedBillref = linkedTxno.Applytobillref;
                            }
                            string bankaccountvalue = string.Empty;
                             
                            // The bill number is trimmed and looked up, and the last matching
                            // bill's Id becomes TxnId, which stays empty if no bill matches.
                            // TxnType is fixed to Bill. With no bill number, the line keeps its
                            // amount but carries no link.
                            if (LinkedBillref != string.Empty)
                            {
                                var _account = await CommonUtilities.GetBillExistsInOnlineQBO(LinkedBillref.Trim());
                                foreach (var obj in _account)
                                {
                                    bankaccountvalue = obj.Id.ToString();
                                }
                                linkedtxn.TxnId = bankaccountvalue;
                                linkedtxn.TxnType = "Bill";
                                Line.LinkedTxn = new Intuit.Ipp.Data.LinkedTxn[] { linkedtxn };
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Places the line in the last slot of an array sized linecount and makes
                        // that array the payment's Line. For the first line, this is the original
                        // one-slot array.
                        addedbillPayment.Line = AddLine(lines_online, Line, linecount);
                    }
                    else if (returnbool)
                    {
                        Line = new Intuit.Ipp.Data.Line();
                        linkedtxn = new Intuit.Ipp.Data.LinkedTxn();
                        PaymentLineDetail = new Intuit.Ipp.Data.PaymentLineDetail();
                        discountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                        DiscountOverride = new Intuit.Ipp.Data.DiscountOverride();
                        // Incremented before any write, so the new line lands one slot past the
                        // previous one. For the second input line, linecount becomes 2 and the
                        // line goes to index 1.
                        linecount = linecount + 1;
                        if (LineObj.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dlds in LineObj.DiscountLineDetail)
                            {
                                if (dlds.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(dlds.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }
                                if (dlds != null)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (dlds.PercentBased != null)
                                {
                                    discountLineDetail.PercentBased = Convert.ToBoolean(dlds.PercentBased);
                                    discountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dlds.DiscountPercent != null)
                                {
                                    discountLineDetail.DiscountPercent = Convert.ToDecimal(dlds.DiscountPercent);
                                    discountLineDetail.DiscountPercentSpecified = true;
                                }
                                Intuit.Ipp.Data.ReferenceType ddeduction = new Intuit.Ipp.Data.ReferenceType();
                                foreach (DiscountAccountRef ddfas in dlds.DiscountAccountRef)
                                {
                                    if (ddfas.Name != string.Empty && ddfas.Name != null && ddfas.Name != "")
                                    {
                                        ddeduction = await CommonUtilities.GetInstance().QBOGetAccountDetails(ddfas.Name);
                                        discountLineDetail.DiscountAccountRef
                                            = new Intuit.Ipp.Data.ReferenceType() { name = ddeduction.name, Value = ddeduction.Value };
                                    }
                                }
                                Line.AnyIntuitObject = discountLineDetail;
                                // Grows lines_online itself, so the next line's resize starts from
                                // an array that already holds this one.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        else
                        {
                            if (LineObj.LineAmount != null)
                            {
                                Line.Amount = Convert.ToDecimal(LineObj.LineAmount);
                                Line.AmountSpecified = true;
                            }
                            string LinkedBillref = string.Empty;
                            foreach (Linkedtxn linkedTxno in LineObj.LinkedTxn)
                            {
                                LinkedBillref = linkedTxno.Applytobillref;
                            }
                            string bankaccountvalue = string.Empty;
                             
                            if (LinkedBillref != string.Empty)
                            {
                                var _account = await CommonUtilities.GetBillExistsInOnlineQBO(LinkedBillref.Trim());
                                foreach (var obj in _account)
                                {
                                    bankaccountvalue = obj.Id.ToString();
                                }
                                linkedtxn.TxnId = bankaccountvalue;
                                linkedtxn.TxnType = "Bill";
                                Line.LinkedTxn = new Intuit.Ipp.Data.LinkedTxn[] { linkedtxn };
                                // Resized here only when a bill is linked. Otherwise, this line
                                // reaches the payment only through the array that AddLine returns.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Assigns the array returned by AddLine to the payment. That array is a
                        // new object whenever its length had to change.
                        addedbillPayment.Line = AddLine(lines_online, Line, linecount);
                    }
                }
                // Each vendor entry with a name is looked up by its trimmed name and overwrites
                // VendorRef, so the last named entry decides the vendor. The untrimmed name is
                // sent alongside the Id from the lookup, and the Id stays empty if no vendor
                // matches.
                foreach (VendorRef vendorObj in billpayment.vendorRef)
                {
                    string vendorValue = string.Empty;
                    if (vendorObj.Name != null)
                    {
                         
                        var _vendor = await CommonUtilities.GetVendorExistsInOnlineQBO(vendorObj.Name.Trim());
                        foreach(var obj in _vendor)
                        {
                            vendorValue = obj.Id.ToString();
                        }
                        addedbillPayment.VendorRef
                            = new Intuit.Ipp.Data.ReferenceType() { name = vendorObj.Name, Value = vendorValue };
                    }
                }
                QueryService<Account> queryService = new QueryService<Account>(serviceContext);


                string value = string.Empty;
                string Accname = string.Empty;
                // Only the last APAccountRef name is resolved. Both the name and the Value sent
                // come from the lookup result rather than from the input text.
                foreach (APAccountRef deR in billpayment.APAccountRef)
                {
                    Accname = deR.Name;
                }
                string bankaccountvalue1 = string.Empty;
                if (Accname != string.Empty && Accname != null && Accname != "")
                {
                    var _account = await CommonUtilities.GetInstance().QBOGetAccountDetails(Accname);
                   
                    addedbillPayment.APAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _account.name, Value = _account.Value };
                }

                OnlineEntities.CheckPayment checkpaymentObj = new OnlineEntities.CheckPayment();
                OnlineEntities.CreditCardPayment creditcardObj = new OnlineEntities.CreditCardPayment();

                Intuit.Ipp.Data.BillPaymentCheck BillPaymentCheck_obj = new BillPaymentCheck();
                Intuit.Ipp.Data.BillPaymentCreditCard BillPaymentCreditCard_obj = new BillPaymentCreditCard();
                // PayType chooses which payment detail object is attached as AnyIntuitObject. With
                // a null or unrecognised PayType, neither detail is attached.
                if (billpayment.PayType != null)
                {
                    // Compares against the enum member's name, so only the exact text Check
                    // selects this branch.
                    if (billpayment.PayType == Intuit.Ipp.Data.BillPaymentTypeEnum.Check.ToString())
                    {
                        addedbillPayment.PayType = Intuit.Ipp.Data.BillPaymentTypeEnum.Check;
                        addedbillPayment.PayTypeSpecified = true;


                        QueryService<Account> queryServicecheckpaybankaccount = new QueryService<Account>(serviceContext);
                        string chequepaybankaccount = string.Empty;
                        // Walks every CheckPayment entry and every bank account in it, keeping
                        // only the last name found.
                        foreach (OnlineEntities.CheckPayment ccp in billpayment.CheckPaymentRef)
                        {
                            foreach (BankAccountRef ChkbnkRef in ccp.BankAccountRef)
                            {
                                chequepaybankaccount = ChkbnkRef.Name;
                            }
                        }
                        string value1 = string.Empty;
                        string bankaccountvalue2 = string.Empty;
                        if (chequepaybankaccount != string.Empty && chequepaybankaccount != null && chequepaybankaccount != "")
                        {
                            var _chkbankacc = await CommonUtilities.GetInstance().QBOGetAccountDetails(chequepaybankaccount);
                            BillPaymentCheck_obj.BankAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _chkbankacc.name, Value = _chkbankacc.Value };
                        }
                        string printstatus = string.Empty;
                        // The last entry with a non-null Printstatus decides the status. Its text
                        // must match one of the three enum names exactly; any other text means no
                        // print status is sent.
                        foreach (OnlineEntities.CheckPayment ccp in billpayment.CheckPaymentRef)
                        {
                            if (ccp.Printstatus != null)
                            {
                                printstatus = ccp.Printstatus.ToString();
                            }
                        }
                        if (printstatus != string.Empty)
                        {
                            if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.NotSet.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NotSet;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                            else if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                            else if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.PrintComplete.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.PrintComplete;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                        }



                        // The check detail is attached even when no bank account or print status
                        // was found.
                        addedbillPayment.AnyIntuitObject = BillPaymentCheck_obj;
                    }
                    else if (billpayment.PayType == Intuit.Ipp.Data.BillPaymentTypeEnum.CreditCard.ToString())
                    {
                        addedbillPayment.PayType = Intuit.Ipp.Data.BillPaymentTypeEnum.CreditCard;
                        addedbillPayment.PayTypeSpecified = true;

                        QueryService<Account> queryServicecreditCardbankaccount = new QueryService<Account>(serviceContext);
                        string ccpaybankaccount = string.Empty;
                        foreach (OnlineEntities.CreditCardPayment creditCardpay in billpayment.CreditCardPaymentRef)
                        {
                            foreach (CCAccountRef ccpayRef in creditCardpay.CCAccountRef)
                            {
                                ccpaybankaccount = ccpayRef.Name;
                            }
                        }
                        string value2 = string.Empty;
                        string bankaccountvalue3 = string.Empty;
                        if (ccpaybankaccount != string.Empty && ccpaybankaccount != null && ccpaybankaccount != "")
                        {
                           
                            var _ccbankacc = await CommonUtilities.GetInstance().QBOGetAccountDetails(ccpaybankaccount);
                           
                            BillPaymentCreditCard_obj.CCAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _ccbankacc.name, Value = _ccbankacc.Value };
                        }


                        addedbillPayment.AnyIntuitObject = BillPaymentCreditCard_obj;
                    }

                }
                // Sent as given. Nothing here checks the total against the sum of the line
                // amounts.
                if (billpayment.TotalAmt != null)
                {
                    addedbillPayment.TotalAmt = Convert.ToDecimal(billpayment.TotalAmt);
                    addedbillPayment.TotalAmtSpecified = true;
                }
                // Add runs synchronously. Its response replaces BillPaymentAdded and supplies the
                // Id, SyncToken and domain that the finally block reads.
                BillPaymentAdded = dataService.Add<Intuit.Ipp.Data.BillPayment>(addedbillPayment);

            }
            catch (IdsException ex)
            {
                // Exact text match on the message. A match sets the importer's shared
                // isOnlineConnected flag to false before the error text is recorded.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                // getError holds the error detail from the first inner fault of the service
                // response, or the exception message when there is no inner fault.
                CommonUtilities.GetInstance().getError = string.Empty;
                IdsException innerIds = ex.InnerException as IdsException;
                CommonUtilities.GetInstance().getError = (innerIds != null && innerIds.InnerExceptions != null && innerIds.InnerExceptions.Count > 0) ? innerIds.InnerExceptions[0].Detail.ToString() : ex.Message;


            }
            catch (WebException)
            {

                // Any WebException is reduced to this fixed message, and the exception's own
                // detail is dropped.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }
            finally
            {
                // Runs after errors as well. The Id and SyncToken are copied only when no error
                // text is set and the response object carries QBO as its domain.
                if (CommonUtilities.GetInstance().getError == string.Empty && BillPaymentAdded.domain == "QBO")
                {
                    CommonUtilities.GetInstance().TxnId = BillPaymentAdded.Id;

                    CommonUtilities.GetInstance().SyncToken = BillPaymentAdded.SyncToken;
                }
            }

            // The result depends on getError alone, so any error text set during the call, or left
            // there before it, yields false.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;

            }
        }
        /// <summary>
        /// Sends an update for the record identified by ID and syncToken, building the payload the
        /// same way as CreateQBOBillPayment. With isAppend, it starts from PreviousData, keeps that
        /// record's fields and existing lines, and appends the input lines after them. Otherwise it
        /// builds a fresh object holding only what coll supplies. PreviousData must be non-null and
        /// have a Line array when isAppend is set. Results and errors are reported through
        /// CommonUtilities, as in the create method.
        /// </summary>
        public async Task<bool> UpdateQBOBillPayment(BillPayment coll, string ID, string syncToken, Intuit.Ipp.Data.BillPayment PreviousData = null)
        {
            bool returnbool = false;
            int linecount = 1;

            DataService dataService;
            Intuit.Ipp.Data.BillPayment addedbillPayment = new Intuit.Ipp.Data.BillPayment();
            // Stays null until Update returns. The finally block reads it only when getError is
            // empty.
            Intuit.Ipp.Data.BillPayment BillPaymentAdded = null;
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext();
            dataService = new DataService(serviceContext);
            BillPayment billpayment = new BillPayment();
            billpayment = coll;
            Intuit.Ipp.Data.DiscountLineDetail discountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
            Intuit.Ipp.Data.PaymentLineDetail PaymentLineDetail = new Intuit.Ipp.Data.PaymentLineDetail();
            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();
            Intuit.Ipp.Data.Line line = new Intuit.Ipp.Data.Line();
            Intuit.Ipp.Data.Line[] lines_online = new Intuit.Ipp.Data.Line[linecount];
            Intuit.Ipp.Data.LinkedTxn linkedTxn = new Intuit.Ipp.Data.LinkedTxn();
            Intuit.Ipp.Data.LinkedTxn linkedtxn = new Intuit.Ipp.Data.LinkedTxn();
            Intuit.Ipp.Data.DiscountOverride discountOverride = new Intuit.Ipp.Data.DiscountOverride();

            Intuit.Ipp.Data.DiscountOverride DiscountOverride = new Intuit.Ipp.Data.DiscountOverride();


            try
            {
                // The fetched record is modified in place and sent back with both sparse and
                // sparseSpecified set.
                if (billpayment.isAppend)
                {
                    addedbillPayment = PreviousData;
                    addedbillPayment.sparse = true;
                    addedbillPayment.sparseSpecified = true;
                    // With existing lines, the first-line flag is set and linecount starts at
                    // their count, so every input line takes the append branch. Example: two
                    // existing lines and one input line give linecount 3 and a three-slot array
                    // with the new line at index 2.
                    if (addedbillPayment.Line.Length != 0)
                    {
                        returnbool = true;
                        linecount = addedbillPayment.Line.Length;
                        lines_online = addedbillPayment.Line;
                        Array.Resize(ref lines_online, linecount);
                    }
                }
                // Id names the record to change, and SyncToken names the version this update is
                // based on. The service uses SyncToken to detect an update made against an
                // out-of-date copy.
                addedbillPayment.Id = ID;
                addedbillPayment.SyncToken = syncToken;
                if (billpayment.DocNumber != null)
                {
                    addedbillPayment.DocNumber = billpayment.DocNumber;
                }
                // As on create, a date that fails to parse is ignored. In append mode, the
                // previous record's TxnDate then stays in place.
                if (billpayment.TxnDate != null)
                {
                    try
                    {
                        addedbillPayment.TxnDate = Convert.ToDateTime(billpayment.TxnDate);
                        addedbillPayment.TxnDateSpecified = true;
                    }
                    catch
                    {
                    }
                }
                if (billpayment.PrivateNote != null)
                {
                    addedbillPayment.PrivateNote = billpayment.PrivateNote;
                }
                string DepartmentName = string.Empty;
                foreach (DepartmentRef dteref in billpayment.DepartmentRef)
                {
                    DepartmentName = dteref.Name;
                }
                string Departmentvalue = string.Empty;
                // Same last-match department lookup as on create. In append mode, a missing
                // department keeps the previous record's reference.
                if (DepartmentName != string.Empty)
                {
                   
                    var _department = await CommonUtilities.GetDepartmentExistsInOnlineQBO(DepartmentName);
                    foreach (var obj in _department)
                    {
                        Departmentvalue = obj.Id.ToString();
                    }
                    addedbillPayment.DepartmentRef = new Intuit.Ipp.Data.ReferenceType() { name = DepartmentName, Value = Departmentvalue };
                }
                if (billpayment.ExchangeRate != null)
                {
                    addedbillPayment.ExchangeRate = Convert.ToDecimal(billpayment.ExchangeRate);
                    addedbillPayment.ExchangeRateSpecified = true;
                }

                if (billpayment.CurrencyRef != null)
                {
                    string Currencyna = string.Empty;
                    foreach (CurrencyRef currency in billpayment.CurrencyRef)
                    {
                        Currencyna = currency.Name;
                    }
                    if (Currencyna != string.Empty)
                    {
                        addedbillPayment.CurrencyRef
                        = new Intuit.Ipp.Data.ReferenceType() { name = Currencyna, Value = Currencyna };
                    }
                }


                // Same line mapping as in the create method. In append mode with existing lines,
                // the first-line branch below is never taken.
                foreach (OnlineEntities.Line LineObj in billpayment.Line)
                {
                    // Reached only when there were no previous lines, so this line goes to index
                    // 0.
                    if (!returnbool)
                    {
                        returnbool = true;
                        if (LineObj.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dlds in LineObj.DiscountLineDetail)
                            {
                                if (dlds.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(dlds.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }
                                if (dlds != null)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (dlds.PercentBased != null)
                                {
                                    discountLineDetail.PercentBased = Convert.ToBoolean(dlds.PercentBased);
                                    discountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dlds.DiscountPercent != null)
                                {
                                    discountLineDetail.DiscountPercent = Convert.ToDecimal(dlds.DiscountPercent);
                                    discountLineDetail.DiscountPercentSpecified = true;
                                }
                                Intuit.Ipp.Data.ReferenceType ddeduction = new Intuit.Ipp.Data.ReferenceType();
                                foreach (DiscountAccountRef ddfas in dlds.DiscountAccountRef)
                                {
                                    if (ddfas.Name != string.Empty && ddfas.Name != null && ddfas.Name != "")
                                    {
                                        ddeduction = await CommonUtilities.GetInstance().QBOGetAccountDetails(ddfas.Name);
                                        discountLineDetail.DiscountAccountRef
                                            = new Intuit.Ipp.Data.ReferenceType() { name = ddeduction.name, Value = ddeduction.Value };
                                    }
                                }
                                Line.AnyIntuitObject = discountLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        else
                        {
                            if (LineObj.LineAmount != null)
                            {
                                Line.Amount = Convert.ToDecimal(LineObj.LineAmount);
                                Line.AmountSpecified = true;
                            }
                            string LinkedBillref = string.Empty;
                            foreach (Linkedtxn linkedTxno in LineObj.LinkedTxn)
                            {
                                LinkedBillref = linkedTxno.Applytobillref;
                            }
                            string bankaccountvalue = string.Empty;
                            
                            if (LinkedBillref != string.Empty)
                            {
                                var _account = await CommonUtilities.GetBillExistsInOnlineQBO(LinkedBillref.Trim());
                                foreach (var obj in _account)
                                {
                                    bankaccountvalue = obj.Id.ToString();
                                }
                                linkedtxn.TxnId = bankaccountvalue;
                                linkedtxn.TxnType = "Bill";
                                Line.LinkedTxn = new Intuit.Ipp.Data.LinkedTxn[] { linkedtxn };
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        addedbillPayment.Line = AddLine(lines_online, Line, linecount);
                    }
                    else if (returnbool)
                    {
                        // Fresh objects for each appended line, so earlier lines, including those
                        // carried over from PreviousData, are not altered.
                        Line = new Intuit.Ipp.Data.Line();
                        linkedtxn = new Intuit.Ipp.Data.LinkedTxn();
                        PaymentLineDetail = new Intuit.Ipp.Data.PaymentLineDetail();
                        discountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                        DiscountOverride = new Intuit.Ipp.Data.DiscountOverride();
                        // In append mode, this counts on from the number of previous lines.
                        linecount = linecount + 1;
                        if (LineObj.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dlds in LineObj.DiscountLineDetail)
                            {
                                if (dlds.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(dlds.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }
                                if (dlds != null)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (dlds.PercentBased != null)
                                {
                                    discountLineDetail.PercentBased = Convert.ToBoolean(dlds.PercentBased);
                                    discountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dlds.DiscountPercent != null)
                                {
                                    discountLineDetail.DiscountPercent = Convert.ToDecimal(dlds.DiscountPercent);
                                    discountLineDetail.DiscountPercentSpecified = true;
                                }
                                Intuit.Ipp.Data.ReferenceType ddeduction = new Intuit.Ipp.Data.ReferenceType();
                                foreach (DiscountAccountRef ddfas in dlds.DiscountAccountRef)
                                {
                                    if (ddfas.Name != string.Empty && ddfas.Name != null && ddfas.Name != "")
                                    {
                                        ddeduction = await CommonUtilities.GetInstance().QBOGetAccountDetails(ddfas.Name);
                                        discountLineDetail.DiscountAccountRef
                                            = new Intuit.Ipp.Data.ReferenceType() { name = ddeduction.name, Value = ddeduction.Value };
                                    }
                                }
                                Line.AnyIntuitObject = discountLineDetail;
                                // Grows the working array so that the following lines keep this
                                // one in place.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        else
                        {
                            if (LineObj.LineAmount != null)
                            {
                                Line.Amount = Convert.ToDecimal(LineObj.LineAmount);
                                Line.AmountSpecified = true;
                            }
                            string LinkedBillref = string.Empty;
                            foreach (Linkedtxn linkedTxno in LineObj.LinkedTxn)
                            {
                                LinkedBillref = linkedTxno.Applytobillref;
                            }
                            string bankaccountvalue = string.Empty;
                            
                            if (LinkedBillref != string.Empty)
                            {
                                var _account = await CommonUtilities.GetBillExistsInOnlineQBO(LinkedBillref.Trim());
                                foreach (var obj in _account)
                                {
                                    bankaccountvalue = obj.Id.ToString();
                                }
                                linkedtxn.TxnId = bankaccountvalue;
                                linkedtxn.TxnType = "Bill";
                                Line.LinkedTxn = new Intuit.Ipp.Data.LinkedTxn[] { linkedtxn };
                                // As on create, the working array grows here only when a bill is
                                // linked; otherwise the line is kept only through AddLine's
                                // returned array.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Replaces the payment's Line array with one sized linecount. In append
                        // mode, that array starts with the previous record's lines.
                        addedbillPayment.Line = AddLine(lines_online, Line, linecount);
                    }
                }
                // Same vendor resolution as on create: the last named entry decides the reference,
                // and its Id stays empty when no vendor matches.
                foreach (VendorRef vendorObj in billpayment.vendorRef)
                {
                    string vendorValue = string.Empty;
                    if (vendorObj.Name != null)
                    {
                        var _vendor = await CommonUtilities.GetVendorExistsInOnlineQBO(vendorObj.Name.Trim());
                        foreach(var obj in _vendor)
                        {
                            vendorValue = obj.Id.ToString();
                        }
                        addedbillPayment.VendorRef
                            = new Intuit.Ipp.Data.ReferenceType() { name = vendorObj.Name, Value = vendorValue };
                    }
                }
                QueryService<Account> queryService = new QueryService<Account>(serviceContext);


                string bankaccountvalue1 = string.Empty;
                string value = string.Empty;
                string Accname = string.Empty;
                foreach (APAccountRef deR in billpayment.APAccountRef)
                {
                    Accname = deR.Name;
                }

                // Resolves the last APAccountRef name. If none is given, the account from
                // PreviousData stays in place in append mode.
                if (Accname != string.Empty && Accname != null && Accname != "")
                {
                    var _account = await CommonUtilities.GetInstance().QBOGetAccountDetails(Accname);
                    addedbillPayment.APAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _account.name, Value = _account.Value };
                }

                OnlineEntities.CheckPayment checkpaymentObj = new OnlineEntities.CheckPayment();
                OnlineEntities.CreditCardPayment creditcardObj = new OnlineEntities.CreditCardPayment();

                Intuit.Ipp.Data.BillPaymentCheck BillPaymentCheck_obj = new BillPaymentCheck();
                Intuit.Ipp.Data.BillPaymentCreditCard BillPaymentCreditCard_obj = new BillPaymentCreditCard();

                // Same pay-type selection as on create. In append mode, an unrecognised PayType
                // leaves the previous record's detail object untouched.
                if (billpayment.PayType != null)
                {
                    if (billpayment.PayType == Intuit.Ipp.Data.BillPaymentTypeEnum.Check.ToString())
                    {
                        addedbillPayment.PayType = Intuit.Ipp.Data.BillPaymentTypeEnum.Check;
                        addedbillPayment.PayTypeSpecified = true;

                       
                        QueryService<Account> queryServicecheckpaybankaccount = new QueryService<Account>(serviceContext);
                        string chequepaybankaccount = string.Empty;
                        foreach (OnlineEntities.CheckPayment ccp in billpayment.CheckPaymentRef)
                        {
                            foreach (BankAccountRef ChkbnkRef in ccp.BankAccountRef)
                            {
                                chequepaybankaccount = ChkbnkRef.Name;
                            }
                        }
                        string value1 = string.Empty;
                        string bankaccountvalue2 = string.Empty;
                        if (chequepaybankaccount != string.Empty && chequepaybankaccount != null && chequepaybankaccount != "")
                        {
                            var _chkbankacc = await CommonUtilities.GetInstance().QBOGetAccountDetails(chequepaybankaccount);
                            BillPaymentCheck_obj.BankAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _chkbankacc.name, Value = _chkbankacc.Value };
                        }
                        string printstatus = string.Empty;
                        foreach (OnlineEntities.CheckPayment ccp in billpayment.CheckPaymentRef)
                        {
                            if (ccp.Printstatus != null)
                            {
                                printstatus = ccp.Printstatus.ToString();
                            }
                        }
                        if (printstatus != string.Empty)
                        {
                            if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.NotSet.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NotSet;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                            else if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                            else if (printstatus == Intuit.Ipp.Data.PrintStatusEnum.PrintComplete.ToString())
                            {
                                BillPaymentCheck_obj.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.PrintComplete;
                                BillPaymentCheck_obj.PrintStatusSpecified = true;
                            }
                        }



                        addedbillPayment.AnyIntuitObject = BillPaymentCheck_obj;
                    }
                    else if (billpayment.PayType == Intuit.Ipp.Data.BillPaymentTypeEnum.CreditCard.ToString())
                    {
                        addedbillPayment.PayType = Intuit.Ipp.Data.BillPaymentTypeEnum.CreditCard;
                        addedbillPayment.PayTypeSpecified = true;
                        
                        QueryService<Account> queryServicecreditCardbankaccount = new QueryService<Account>(serviceContext);
                        string ccpaybankaccount = string.Empty;
                        foreach (OnlineEntities.CreditCardPayment creditCardpay in billpayment.CreditCardPaymentRef)
                        {
                            foreach (CCAccountRef ccpayRef in creditCardpay.CCAccountRef)
                            {
                                ccpaybankaccount = ccpayRef.Name;
                            }
                        }
                        string value2 = string.Empty;
                        string bankaccountvalue3 = string.Empty;
                        if (ccpaybankaccount != string.Empty && ccpaybankaccount != null && ccpaybankaccount != "")
                        {
                            var _ccbankacc = await CommonUtilities.GetInstance().QBOGetAccountDetails(ccpaybankaccount);
                            BillPaymentCreditCard_obj.CCAccountRef = new Intuit.Ipp.Data.ReferenceType() { name = _ccbankacc.name, Value = _ccbankacc.Value };
                        }
                        

                        addedbillPayment.AnyIntuitObject = BillPaymentCreditCard_obj;
                    }

                }
                // Sent as given. In append mode, a missing TotalAmt keeps the previous record's
                // total even though lines were added.
                if (billpayment.TotalAmt != null)
                {
                    addedbillPayment.TotalAmt = Convert.ToDecimal(billpayment.TotalAmt);
                    addedbillPayment.TotalAmtSpecified = true;
                }
                // Update runs synchronously. The returned object carries the new SyncToken that
                // any later update of this record would need.
                BillPaymentAdded = dataService.Update<Intuit.Ipp.Data.BillPayment>(addedbillPayment);

            }
            catch (IdsException ex)
            {
                // Same 401 handling as on create: the shared online flag is cleared before the
                // error text is recorded.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                // Takes the first inner fault's detail from an inner IdsException when one exists,
                // and falls back to the outer message otherwise.
                CommonUtilities.GetInstance().getError = string.Empty;
                IdsException innerIds = ex.InnerException as IdsException;
                CommonUtilities.GetInstance().getError = (innerIds != null && innerIds.InnerExceptions != null && innerIds.InnerExceptions.Count > 0) ? innerIds.InnerExceptions[0].Detail.ToString() : ex.Message;


            }
            catch (WebException)
            {

                // Network failures are reduced to this fixed message, and the exception's detail
                // is dropped.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }
            finally
            {
                // Copies the updated record's Id and new SyncToken only when no error text is set
                // and the response domain is QBO.
                if (CommonUtilities.GetInstance().getError == string.Empty && BillPaymentAdded.domain == "QBO")
                {
                    CommonUtilities.GetInstance().TxnId = BillPaymentAdded.Id;

                    CommonUtilities.GetInstance().SyncToken = BillPaymentAdded.SyncToken;
                }
            }

            // As on create, the result is derived only from getError, which must be empty on entry
            // for a successful update to report true.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;

            }
        }
    }
}
