/*
 * Holds one refund receipt read from an import as XML-serializable strings and reference
 * collections, and sends it to QuickBooks Online as a new or changed
 * Intuit.Ipp.Data.RefundReceipt. CreateQBORefundReceipt and UpdateQBORefundReceipt copy or convert
 * the header fields, turn each import line into an SDK Line with AddLine and Array.Resize, and
 * swap names for ids by querying the company through CommonUtilities lookups, keeping the last
 * match. Both read flags on the CommonUtilities singleton (CountryVersion, GrossNet, SKULookup,
 * newSKUItem) to pick lookup and rounding rules. They also report through that singleton: failures
 * are written to getError, and a saved record's Id and SyncToken are written to TxnId and
 * SyncToken. Each method returns true when getError is empty once the call ends.
 */
using Intuit.Ipp.Data;
using System;
using System.Xml.Serialization;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// XmlSerializer maps this type to a root element named RefundReceipt with no namespace, and
    /// its public read/write properties become child elements. Renaming a property therefore
    /// changes the XML this type reads and writes.
    /// </summary>
    [XmlRootAttribute("RefundReceipt", Namespace = "", IsNullable = false)]
    public class RefundReceipt
    {

        /// <summary>
        /// Stays null when the import has no document number. In that case CreateQBORefundReceipt
        /// asks QuickBooks to number the receipt, while UpdateQBORefundReceipt leaves DocNumber
        /// alone.
        /// </summary>
        private string m_DocNumber;
        private string m_PrivateNote;
        /// <summary>
        /// Every collection field starts as an empty collection rather than null, so the foreach
        /// loops in both methods run zero times when the import has no entries. If a setter assigns
        /// null instead, those loops throw NullReferenceException.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.CustomField> m_CustomField = new System.Collections.ObjectModel.Collection<OnlineEntities.CustomField>();
        /// <summary>
        /// Dates arrive as text and are parsed with Convert.ToDateTime under the current culture.
        /// Text that does not parse is dropped without an error, and the receipt is then sent
        /// without a transaction date.
        /// </summary>
        private string m_TxnDate;
        /// <summary>
        /// Copied onto the SDK receipt as raw text, with no check against any list of allowed
        /// values.
        /// </summary>
        private string m_TxnStatus;
        /// <summary>
        /// When set, this text is wrapped in a MemoRef. When null, no customer memo is sent.
        /// </summary>
        private string m_CustomerMemo;
        private System.Collections.ObjectModel.Collection<OnlineEntities.ClassRef> m_ClassRef = new System.Collections.ObjectModel.Collection<OnlineEntities.ClassRef>();
        /// <summary>
        /// No lookup is done for shipping methods. The Name of the last entry is sent as both the
        /// reference name and its Value.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.ShipMethodRef> m_ShipMethodRef = new System.Collections.ObjectModel.Collection<OnlineEntities.ShipMethodRef>();
        private string m_TrackingNum;
        private string m_TotalAmt;
        /// <summary>
        /// Parsed the same way as TxnDate. A parse failure leaves ShipDateSpecified false, so no
        /// ship date is sent.
        /// </summary>
        private string m_ShipDate;
        /// <summary>
        /// Converted with Convert.ToBoolean, which accepts True or False in any case, with
        /// surrounding spaces. Any other text throws FormatException, and neither method's catch
        /// blocks handle that exception.
        /// </summary>
        private string m_ApplyTaxAfterDiscount;
        /// <summary>
        /// Must match the PrintStatusEnum member names exactly (NeedToPrint, PrintComplete or
        /// NotSet) to be sent. Any other text is left out of the request.
        /// </summary>
        private string m_PrintStatus;
        /// <summary>
        /// Besides the EmailStatusEnum member names, SendNow or sendnow is accepted. That value is
        /// stored as EmailSent and also triggers an e-mail after a successful save.
        /// </summary>
        private string m_EmailStatus;
        /// <summary>
        /// Wrapped in an EmailAddress. It is also the recipient used when EmailStatus asks to send
        /// now.
        /// </summary>
        private string m_BillEmail;
        private string m_PaymentRefNumber;
        /// <summary>
        /// Converted with Convert.ToDecimal under the current culture. Text that does not parse
        /// throws FormatException, which is not caught.
        /// </summary>
        private string m_ExchangeRate;
        /// <summary>
        /// Plays two roles. It sets the receipt's tax mode for non-US companies, and the exact text
        /// TaxExcluded switches line amounts to the gross-to-net calculation when GrossNet is on.
        /// </summary>
        private string m_GlobalTaxCalculation;
        private string m_HomeTotalAmt;
        /// <summary>
        /// Defaults to false. On create, true only sets the sparse flag. On update, true makes
        /// PreviousData the object that is sent and appends the import lines after its existing
        /// lines.
        /// </summary>
        private bool m_isAppend = false;
        /// <summary>
        /// Each entry becomes one SDK line, in import order. An entry can carry sales detail,
        /// discount detail or both; when it carries both, the discount detail decides the line
        /// type.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.Line> m_Line = new System.Collections.ObjectModel.Collection<OnlineEntities.Line>();
        /// <summary>
        /// Only the last entry reaches the receipt, because each entry builds a new TxnTaxDetail
        /// and assigns it over the previous one.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.TxnTaxDetail> m_TxnTaxDetail = new System.Collections.ObjectModel.Collection<OnlineEntities.TxnTaxDetail>();
        /// <summary>
        /// Each named entry is looked up by name, so with several entries the last named one
        /// becomes the customer.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.CustomerRef> m_CustomerRef = new System.Collections.ObjectModel.Collection<OnlineEntities.CustomerRef>();
        /// <summary>
        /// The receipt takes a single address, so when there are several entries the fields of the
        /// last entry overwrite the earlier ones.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.BillAddr> m_BillAddr = new System.Collections.ObjectModel.Collection<OnlineEntities.BillAddr>();
        private System.Collections.ObjectModel.Collection<OnlineEntities.ShipAddr> m_ShipAddr = new System.Collections.ObjectModel.Collection<OnlineEntities.ShipAddr>();
        /// <summary>
        /// Resolved by name through GetPaymentMethodExistsInQuickBooks. The last named entry wins.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.PaymentMethodRef> m_PaymentMethodRef = new System.Collections.ObjectModel.Collection<OnlineEntities.PaymentMethodRef>();
        /// <summary>
        /// Resolved through QBOGetAccountDetails, which supplies both the account name and its id.
        /// Blank names are skipped.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.DepositToAccountRef> m_DepositToAccountRef = new System.Collections.ObjectModel.Collection<OnlineEntities.DepositToAccountRef>();
        /// <summary>
        /// Not looked up: the last entry's Name is sent as both the name and the Value of the
        /// currency reference.
        /// </summary>
        private System.Collections.ObjectModel.Collection<OnlineEntities.CurrencyRef> m_CurrencyRef = new System.Collections.ObjectModel.Collection<OnlineEntities.CurrencyRef>();

        /// <summary>
        /// Needs no body, because every collection field is created by its initializer and the
        /// scalar fields default to null and false.
        /// </summary>
        public RefundReceipt()
        {

        }

        public string DocNumber
        {
            get
            {
                return this.m_DocNumber;
            }
            set
            {
                this.m_DocNumber = value;
            }
        }
        public string TxnDate
        {
            get
            {
                return this.m_TxnDate;
            }
            set
            {
                this.m_TxnDate = value;
            }
        }
        public string PrivateNote
        {
            get
            {
                return this.m_PrivateNote;
            }
            set
            {
                this.m_PrivateNote = value;
            }
        }
        /// <summary>
        /// An entry's position in this collection becomes its DefinitionId (1, 2, 3 and so on) when
        /// the receipt is built. Reordering the entries therefore changes which definition each
        /// value is sent under.
        /// </summary>
        public System.Collections.ObjectModel.Collection<OnlineEntities.CustomField> CustomField
        {
            get
            {
                return this.m_CustomField;
            }
            set
            {
                this.m_CustomField = value;
            }
        }

        public string TxnStatus
        {
            get
            {
                return this.m_TxnStatus;
            }
            set
            {
                this.m_TxnStatus = value;
            }
        }

        public string CustomerMemo
        {
            get
            {
                return this.m_CustomerMemo;
            }
            set
            {
                this.m_CustomerMemo = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.ClassRef> ClassRef
        {
            get
            {
                return this.m_ClassRef;
            }
            set
            {
                this.m_ClassRef = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.ShipMethodRef> ShipMethodRef
        {
            get
            {
                return this.m_ShipMethodRef;
            }
            set
            {
                this.m_ShipMethodRef = value;
            }
        }
        public string TrackingNum
        {
            get
            {
                return this.m_TrackingNum;
            }
            set
            {
                this.m_TrackingNum = value;
            }
        }
        public string TotalAmt
        {
            get
            {
                return this.m_TotalAmt;
            }
            set
            {
                this.m_TotalAmt = value;
            }
        }

        public string PrintStatus
        {
            get
            {
                return this.m_PrintStatus;
            }
            set
            {
                this.m_PrintStatus = value;
            }
        }
        public string EmailStatus
        {
            get
            {
                return this.m_EmailStatus;
            }
            set
            {
                this.m_EmailStatus = value;
            }
        }
        public string BillEmail
        {
            get
            {
                return this.m_BillEmail;
            }
            set
            {
                this.m_BillEmail = value;
            }
        }
        public string PaymentRefNumber
        {
            get
            {
                return this.m_PaymentRefNumber;
            }
            set
            {
                this.m_PaymentRefNumber = value;
            }
        }
        public string ApplyTaxAfterDiscount
        {
            get
            {
                return this.m_ApplyTaxAfterDiscount;
            }
            set
            {
                this.m_ApplyTaxAfterDiscount = value;
            }
        }

        public string ExchangeRate
        {
            get
            {
                return this.m_ExchangeRate;
            }
            set
            {
                this.m_ExchangeRate = value;
            }
        }

        public string GlobalTaxCalculation
        {
            get
            {
                return this.m_GlobalTaxCalculation;
            }
            set
            {
                this.m_GlobalTaxCalculation = value;
            }
        }

        public string HomeTotalAmt
        {
            get
            {
                return this.m_HomeTotalAmt;
            }
            set
            {
                this.m_HomeTotalAmt = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.Line> Line
        {
            get
            {
                return this.m_Line;
            }
            set
            {
                this.m_Line = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.TxnTaxDetail> TxnTaxDetail
        {
            get
            {
                return this.m_TxnTaxDetail;
            }
            set
            {
                this.m_TxnTaxDetail = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.CustomerRef> CustomerRef
        {
            get
            {
                return this.m_CustomerRef;
            }
            set
            {
                this.m_CustomerRef = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.BillAddr> BillAddr
        {
            get
            {
                return this.m_BillAddr;
            }
            set
            {
                this.m_BillAddr = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.ShipAddr> ShipAddr
        {
            get
            {
                return this.m_ShipAddr;
            }
            set
            {
                this.m_ShipAddr = value;
            }
        }
        public string ShipDate
        {
            get
            {
                return this.m_ShipDate;
            }
            set
            {
                this.m_ShipDate = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.PaymentMethodRef> PaymentMethodRef
        {
            get
            {
                return this.m_PaymentMethodRef;
            }
            set
            {
                this.m_PaymentMethodRef = value;
            }
        }
        public System.Collections.ObjectModel.Collection<OnlineEntities.DepositToAccountRef> DepositToAccountRef
        {
            get
            {
                return this.m_DepositToAccountRef;
            }
            set
            {
                this.m_DepositToAccountRef = value;
            }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.CurrencyRef> CurrencyRef
        {
            get
            {
                return this.m_CurrencyRef;
            }
            set
            {
                this.m_CurrencyRef = value;
            }
        }
        public bool isAppend
        {
            get
            {
                return this.m_isAppend;
            }
            set
            {
                this.m_isAppend = value;
            }
        }
        /// <summary>
        /// Grows lines to linecount slots, puts line in the last slot and returns the array. The
        /// return matters because Array.Resize may swap in a new array instance. In this class
        /// linecount is the one-based number of the line being stored.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
            // When linecount equals the current length, Array.Resize does nothing. When it is
            // larger, the existing entries are copied into a new, longer array.
            Array.Resize<Intuit.Ipp.Data.Line>(ref lines, linecount);
            // With linecount 3, for example, the line is written at index 2. A linecount of 0
            // would index slot -1 and throw IndexOutOfRangeException.
            lines[linecount - 1] = line;
            return lines;
        }

        /// <summary>
        /// Builds a new SDK RefundReceipt from coll and posts it with DataService.Add. The steps
        /// run in order: header fields, then the import lines, then the remaining header
        /// references, then the save. Every lookup result is therefore in place before the request
        /// goes out. Returns true when the shared getError is empty afterwards.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CreateQBORefundReceipt(OnlineDataProcessingsImportClass.RefundReceipt coll)
        {
            // Stays false until the first import line is handled. The first line goes into the
            // branch that fills the pre-built objects and slot 0. Every later line goes into the
            // branch that allocates fresh objects and grows the array.
            bool LineItemExists = false;
            // One-based count of SDK lines built so far. The line being built is stored at index
            // linecount - 1.
            int linecount = 1;
            // Holds the id found by the most recent lookup. It is reset to empty ahead of a
            // lookup, so a name that matches nothing gives an empty Value rather than an id found
            // earlier.
            string privID = string.Empty;
            // Gets the connection context from CommonUtilities. That one context backs the
            // DataService used for the final Add and the account query services created in the
            // deposit-account loop.
            Intuit.Ipp.Core.ServiceContext quickbooksOnlineServiceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext() as Intuit.Ipp.Core.ServiceContext;
            Intuit.Ipp.DataService.DataService service = new Intuit.Ipp.DataService.DataService(quickbooksOnlineServiceContext);
            // Stays null unless Add returns a record. Both the e-mail step and the finally block
            // check it before reading Id or SyncToken.
            Intuit.Ipp.Data.RefundReceipt RefundReceiptAdded = null;
            // The SDK object that collects every converted value and is finally passed to Add.
            Intuit.Ipp.Data.RefundReceipt addedRefundReceipt1 = new Intuit.Ipp.Data.RefundReceipt();
            OnlineDataProcessingsImportClass.RefundReceipt RefundReceipt = new RefundReceipt();
            // From here on, RefundReceipt refers to the caller's object, and the method only reads
            // its properties.
            RefundReceipt = coll;

            Line lineexist = new Line();
            // These objects are used for the first import line only. Later lines get new
            // instances, so that lines already placed in the array are not changed through shared
            // references.
            SalesItemLineDetail lineSalesItemLineDetail = new SalesItemLineDetail();
            DiscountLineDetail DiscountLineDetail = new DiscountLineDetail();
            Line line = new Line();
            // Starts with one slot, so the first line can be stored at index 0 without a resize.
            Line[] lines_online1 = new Line[linecount];
            int customFieldLine = 1;

            // Starts with one slot. With no custom fields in the import, the array keeps a single
            // null slot and is still assigned to the receipt.
            CustomField[] customFieldArray = new CustomField[customFieldLine];


            // taxRateRefName and ratevalue live for the whole call and are cleared before each
            // line's tax lookup, so a later line does not reuse the rate of an earlier line.
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;

            // Only IdsException and WebException are caught. Any other exception runs the finally
            // block and then faults the returned Task; for example, a FormatException from Convert
            // on a malformed amount, quantity or flag.
            try
            {
                // On create, append mode only marks the outgoing object as sparse. No stored
                // record is read here.
                if (RefundReceipt.isAppend == true)
                {
                    addedRefundReceipt1.sparse = true;

                }

                // Any non-null number, including an empty string, is sent as given. A null number
                // sets AutoDocNumber and its Specified flag instead, leaving the numbering to
                // QuickBooks.
                if (RefundReceipt.DocNumber != null)
                {
                    addedRefundReceipt1.DocNumber = RefundReceipt.DocNumber;
                }
                else
                {
                    addedRefundReceipt1.AutoDocNumber = true;
                    addedRefundReceipt1.AutoDocNumberSpecified = true;
                }
                // Parsed with the current culture. On a parse error the empty catch leaves
                // TxnDateSpecified false, so no TxnDate is sent.
                if (RefundReceipt.TxnDate != null)
                {
                    try
                    {
                        addedRefundReceipt1.TxnDate = System.Convert.ToDateTime(RefundReceipt.TxnDate);
                        addedRefundReceipt1.TxnDateSpecified = true;
                    }
                    catch
                    { }
                }

                // Copied unchanged, including null.
                addedRefundReceipt1.PrivateNote = RefundReceipt.PrivateNote;

                // One CustomField object is filled per pass and replaced with a new instance at
                // the end of the pass, so each array slot holds a distinct object.
                CustomField customField = new CustomField();
                foreach (OnlineEntities.CustomField CustomField in RefundReceipt.CustomField)
                {
                    // DefinitionId is the entry's one-based position, not a looked-up id. With two
                    // entries the values are 1 and 2, the array grows to length 2, and the second
                    // entry lands at index 1. Every entry is typed BooleanType and carries the
                    // import Value as its content.
                    customField.DefinitionId = customFieldLine.ToString();
                    customField.Name = CustomField.Name;
                    customField.Type = CustomFieldTypeEnum.BooleanType;
                    customField.AnyIntuitObject = CustomField.Value;
                    //Resize the array, then copy the selected object tto the array
                    Array.Resize<Intuit.Ipp.Data.CustomField>(ref customFieldArray, customFieldLine);
                    customFieldArray[customFieldLine - 1] = customField;

                    customFieldLine = customFieldLine + 1;
                    customField = new CustomField();
                }

                // Assigned even when the loop did not run; in that case the receipt carries the
                // one-slot array holding null.
                addedRefundReceipt1.CustomField = customFieldArray;

                addedRefundReceipt1.TxnStatus = RefundReceipt.TxnStatus;

                // Import lines are handled in order, so the SDK line order follows the import.
                // With three lines, the first fills slot 0 of the one-slot array. The second
                // raises linecount to 2 and is stored at index 1, and the third raises it to 3 and
                // is stored at index 2.
                foreach (OnlineEntities.Line rl in RefundReceipt.Line)
                {
                    if (!LineItemExists)
                    {
                        LineItemExists = true;
                        // Lines with at least one sales detail get their description, detail type
                        // and SalesItemLineDetail here. A null or empty list skips this block.
                        if (rl.SalesItemLineDetail != null && rl.SalesItemLineDetail.Count > 0)
                        {

                            line.Description = rl.LineDescription;


                            // Every SalesItemLineDetail entry writes into the same line and
                            // lineSalesItemLineDetail. When one import line has several entries,
                            // later entries overwrite the fields they set, and a single SDK line
                            // results.
                            foreach (OnlineEntities.SalesItemLineDetail sld in rl.SalesItemLineDetail)
                            {
                                if (sld != null)
                                {
                                    // The enum value is only serialized when its Specified flag is
                                    // also true, so the two assignments go together. The same
                                    // pairing recurs for every *Specified property below.
                                    line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    line.DetailTypeSpecified = true;
                                }

                                // Item lookup has three modes, chosen by CommonUtilities flags.
                                // With SKULookup off, newSKUItem on and an SKU present, the SKU
                                // text is passed to GetItemExistsInOnlineQBO. With SKULookup off
                                // otherwise, the search is by Name, except for the literal
                                // SHIPPING_ITEM_ID. With SKULookup on, the search uses
                                // GetSKUItemExistsInOnlineQBO. In every mode the last matching
                                // item's Id becomes the Value, and no match leaves it empty.
                                foreach (OnlineEntities.ItemRef ir in sld.ItemRef)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && ir.SKU != null)
                                        {
                                            privID = string.Empty;
                                            // When several items match the trimmed SKU, the loop
                                            // keeps the Id of the last one returned.
                                            foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.SKU.Trim()))
                                            {
                                                privID = itm.Id;
                                            }

                                            // The reference name is the import SKU text, not the
                                            // item name stored in QuickBooks.
                                            lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = ir.SKU,
                                                Value = privID
                                            };
                                        }
                                        else if (ir.Name != null)
                                        {


                                            // SHIPPING_ITEM_ID is not looked up. It is sent as the
                                            // reference Value with no name, so the service
                                            // receives that literal rather than a searched id.
                                            if (ir.Name != "SHIPPING_ITEM_ID")
                                            {
                                                privID = string.Empty;
                                                // The Name is trimmed for the search, but the
                                                // untrimmed text becomes the reference name below.
                                                foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.Name.Trim()))
                                                {
                                                    privID = itm.Id;
                                                }
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ir.Name,
                                                    Value = privID
                                                };
                                            }
                                            else if (ir.Name == "SHIPPING_ITEM_ID")
                                            {
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    Value = "SHIPPING_ITEM_ID"
                                                };
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // This inner loop walks the whole ItemRef list again for
                                        // each outer ItemRef. The reference that remains is
                                        // therefore built from the last entry that has an SKU;
                                        // with a single ItemRef it runs once.
                                        foreach (OnlineEntities.ItemRef ir_sku in sld.ItemRef)
                                        {
                                            if (ir_sku.SKU != null)
                                            {
                                                privID = string.Empty;
                                                string itemInvName = string.Empty;
                                                foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(ir_sku.SKU.Trim()))
                                                {
                                                    privID = itm.Id;
                                                    // With SKU lookup the reference name comes from the
                                                    // item's FullyQualifiedName, so the name sent
                                                    // matches QuickBooks rather than the import.
                                                    itemInvName = itm.FullyQualifiedName;
                                                }
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = itemInvName,
                                                    Value = privID
                                                };
                                            }
                                        }
                                    }
                                }

                                foreach (OnlineEntities.ClassRef ClsRef in sld.ClassRef)
                                {
                                    // A class reference with a null Name is skipped, and any
                                    // ClassRef already on the detail stays in place.
                                    if (ClsRef.Name != null)
                                    {
                                        privID = string.Empty;
                                        // Class names are looked up through the class query, and
                                        // the id of the last match becomes the class reference
                                        // value.
                                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                                        {
                                            privID = cls.Id;
                                        }
                                        lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = ClsRef.Name,
                                            Value = privID
                                        };
                                    }
                                }

                                // Amount rules depend on the company. US companies round the
                                // import amount to 2 places. Other companies with GrossNet on and
                                // TaxExcluded treat it as gross and convert it to net using the
                                // line's tax rate. GrossNet on with any other tax setting rounds
                                // to 2 places, and GrossNet off keeps up to 7. decimal.Round
                                // rounds halves to even, so 2.345 becomes 2.34 and 2.355 becomes
                                // 2.36.
                                if (rl.LineAmount != null)
                                {
                                    // CountryVersion is compared exactly with US. Any other value,
                                    // including null, takes the non-US path.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                        line.AmountSpecified = true;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string strRowValue = string.Empty;

                                            // The import text is compared with the enum member
                                            // name, so only the exact spelling TaxExcluded reaches
                                            // the gross-to-net calculation.
                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                // Each named tax code is looked up, and the name of
                                                // the last TaxRateRef in its SalesTaxRateList is
                                                // kept. With several tax codes on the detail, the
                                                // last one processed decides which rate is used.
                                                foreach (OnlineEntities.TaxCodeRef tcr in sld.TaxCodeRef)
                                                {
                                                    if (tcr.Name != null)
                                                    {
                                                        System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tcr.Name.Trim());
                                                        if (taxRateCollection != null)
                                                        {
                                                            if (taxRateCollection.Count > 0)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxRateDetail trd in taxRateObj.SalesTaxRateList.TaxRateDetail)
                                                                    {
                                                                        taxRateRefName = trd.TaxRateRef.name;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The rate is then fetched by that saved name. The
                                                // last TaxRate returned supplies RateValue, which is
                                                // turned into text here and parsed back to a decimal
                                                // below.
                                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> taxSalesRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (taxSalesRateCollection != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate txSls in taxSalesRateCollection)
                                                    {
                                                        ratevalue = txSls.RateValue.ToString();
                                                    }
                                                }
                                                // An empty ratevalue means no rate was found. The
                                                // amount is then kept as gross, rounded to 2 places.
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Net = gross / (1 + rate / 100), rounded to 2
                                                    // places. For example, LineAmount 110 with RateValue
                                                    // 10 gives 110 / 1.1 = 100.00. LineAmount 50 with
                                                    // RateValue 20 gives 41.666..., which rounds to
                                                    // 41.67.
                                                    line.Amount = Math.Round((System.Convert.ToDecimal(rl.LineAmount) / (1 + System.Convert.ToDecimal(ratevalue) / 100)), 2);
                                                    line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                    line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet, non-US amounts keep up to 7
                                            // decimal places rather than 2.
                                            line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 7);
                                            line.AmountSpecified = true;
                                        }
                                    }
                                }

                                // The unit price goes into the AnyIntuitObject choice slot.
                                // ItemElementName = UnitPrice tells the serializer which element
                                // that slot stands for, so the two are set together.
                                if (sld.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            // In the GrossNet TaxExcluded case the import unit
                                            // price is ignored. The price is the net line.Amount
                                            // from the step above divided by LineQty, rounded to 2
                                            // places, so this step must stay after the amount
                                            // step. For example, a net amount of 100.00 with
                                            // LineQty 4 gives 25.00.
                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Without LineQty no unit price is set on this path.
                                                // A LineQty of 0 makes the division throw
                                                // DivideByZeroException.
                                                if (sld.LineQty != null)
                                                {
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(((System.Convert.ToDecimal(line.Amount) / System.Convert.ToDecimal(sld.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            // GrossNet off keeps up to 7 decimal places, the same
                                            // precision as the US branch.
                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }


                                // The quantity is converted with the current culture and is not
                                // rounded.
                                if (sld.LineQty != null)
                                {
                                    lineSalesItemLineDetail.Qty = System.Convert.ToDecimal(sld.LineQty);
                                    lineSalesItemLineDetail.QtySpecified = true;
                                }


                                // A service date that does not parse is skipped by the empty
                                // catch, and ServiceDateSpecified stays false.
                                if (sld.ServiceDate != null)
                                {
                                    try
                                    {
                                        lineSalesItemLineDetail.ServiceDate = System.Convert.ToDateTime(sld.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    catch { }
                                }

                                // US companies pass only TAX or NON through as the code value; any
                                // other name keeps its name but gets an empty Value. Other
                                // companies look the code up by trimmed name and use the last
                                // matching Id.
                                foreach (OnlineEntities.TaxCodeRef TaxRef in sld.TaxCodeRef)
                                {
                                    if (TaxRef.Name != null)
                                    {
                                        string strtaxcodevalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (TaxRef.Name == "TAX")
                                            {
                                                strtaxcodevalue = "TAX";
                                            }
                                            else if (TaxRef.Name == "NON")
                                            {
                                                strtaxcodevalue = "NON";
                                            }
                                        }
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            foreach (Intuit.Ipp.Data.TaxCode txCd in await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxRef.Name.Trim()))
                                            {
                                                strtaxcodevalue = txCd.Id;
                                            }
                                        }
                                        lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = TaxRef.Name,
                                            Value = strtaxcodevalue
                                        };
                                    }
                                }

                                // The detail is attached, and the line is stored at index
                                // linecount - 1, which is 0 in this branch.
                                line.AnyIntuitObject = lineSalesItemLineDetail;
                                lines_online1[linecount - 1] = line;
                            }
                        }

                        // Discount details reuse the line object from the sales block. An import
                        // line carrying both kinds therefore ends as one discount line: DetailType
                        // and AnyIntuitObject are replaced here. Description and the sales amount
                        // remain unless LineDiscountAmount overwrites Amount.
                        if (rl.DiscountLineDetail != null && rl.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dsld in rl.DiscountLineDetail)
                            {
                                if (dsld.LineDiscountAmount != null)
                                {
                                    // The discount amount is converted without the rounding that
                                    // sales amounts get.
                                    line.Amount = System.Convert.ToDecimal(dsld.LineDiscountAmount);
                                    line.AmountSpecified = true;
                                }
                                if (dsld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    line.DetailTypeSpecified = true;
                                }
                                if (dsld.PercentBased != null)
                                {
                                    // Converted with Convert.ToBoolean, so only True or False text
                                    // in any case is accepted.
                                    DiscountLineDetail.PercentBased = System.Convert.ToBoolean(dsld.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dsld.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = System.Convert.ToDecimal(dsld.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                // Null or empty account names are skipped. Otherwise
                                // QBOGetAccountDetails supplies both the name and the id, and the
                                // returned name replaces the import text.
                                foreach (OnlineEntities.DiscountAccountRef darf in dsld.DiscountAccountRef)
                                {
                                    if (darf.Name != string.Empty && darf.Name != null && darf.Name != "")
                                    {
                                        Intuit.Ipp.Data.ReferenceType refst = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(darf.Name);
                                        DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = refst.name,
                                            Value = refst.Value
                                        };
                                    }
                                }
                                line.AnyIntuitObject = DiscountLineDetail;
                                lines_online1[linecount - 1] = line;
                            }
                        }
                        // AddLine with linecount 1 keeps the one-slot array and writes line into
                        // slot 0 again. This also runs when the import line had no sales or
                        // discount detail, so such a line is stored as an empty Line object.
                        addedRefundReceipt1.Line = AddLine(lines_online1, line, linecount);
                    }
                    else if (LineItemExists == true)
                    {
                        // Each later line starts from fresh objects. The previous line object is
                        // already referenced from the array, and filling it again would change
                        // that earlier entry.
                        line = new Intuit.Ipp.Data.Line();
                        lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                        DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                        // Incremented before anything is stored, so the new line lands after those
                        // already built. The second import line, for example, gets linecount 2 and
                        // index 1.
                        linecount = linecount + 1;
                        if (rl.SalesItemLineDetail != null && rl.SalesItemLineDetail.Count > 0)
                        {
                            line.Description = rl.LineDescription;


                            foreach (OnlineEntities.SalesItemLineDetail sld in rl.SalesItemLineDetail)
                            {
                                if (sld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    line.DetailTypeSpecified = true;
                                }

                                foreach (OnlineEntities.ItemRef ir in sld.ItemRef)
                                {
                                    // These are cleared once per ItemRef, not between the SKU
                                    // search and the name search below.
                                    privID = string.Empty;
                                    string itemInvName = string.Empty;
                                    // This branch runs when SKULookup is off or newSKUItem is on,
                                    // so for later lines newSKUItem on takes precedence over
                                    // SKULookup. Within it, both the SKU search and the Name
                                    // search can run for one ItemRef. The name search runs second
                                    // and its reference replaces the SKU one. Because privID is
                                    // not cleared in between, a name that matches nothing keeps
                                    // the id found by SKU.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && ir.SKU != null)
                                        {
                                            foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.SKU.Trim()))
                                            {
                                                privID = itm.Id;
                                            }
                                            lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = ir.SKU,
                                                Value = privID
                                            };
                                        }
                                        // Unlike the first line, an empty Name is skipped here as
                                        // well as a null one.
                                        if (!string.IsNullOrEmpty(ir.Name))
                                        {
                                            if (ir.Name != "SHIPPING_ITEM_ID")
                                            {
                                                foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.Name.Trim()))
                                                {
                                                    privID = itm.Id;
                                                }
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ir.Name,
                                                    Value = privID
                                                };
                                            }
                                            else if (ir.Name == "SHIPPING_ITEM_ID")
                                            {
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    Value = "SHIPPING_ITEM_ID"
                                                };
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This rescans the whole ItemRef list, as on the first
                                        // line. The last entry with an SKU wins, and its
                                        // FullyQualifiedName becomes the reference name.
                                        foreach (OnlineEntities.ItemRef ir_sku in sld.ItemRef)
                                        {
                                            if (ir_sku.SKU != null)
                                            {
                                                foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(ir_sku.SKU.Trim()))
                                                {
                                                    privID = itm.Id;
                                                    itemInvName = itm.FullyQualifiedName;
                                                }
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = itemInvName,
                                                    Value = privID
                                                };
                                            }
                                        }
                                    }
                                }

                                foreach (OnlineEntities.ClassRef ClsRef in sld.ClassRef)
                                {
                                    // Empty class names are skipped here, not only null ones.
                                    if (!string.IsNullOrEmpty(ClsRef.Name))
                                    {
                                        privID = string.Empty;
                                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                                        {
                                            privID = cls.Id;
                                        }
                                        lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = ClsRef.Name,
                                            Value = privID
                                        };
                                    }
                                }

                                // Same amount rules as the first line: 2 places for US,
                                // gross-to-net for GrossNet with TaxExcluded, 2 places for other
                                // GrossNet cases, and up to 7 places otherwise.
                                if (rl.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                        line.AmountSpecified = true;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string strRowValue = string.Empty;

                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                foreach (OnlineEntities.TaxCodeRef tcr in sld.TaxCodeRef)
                                                {
                                                    if (tcr.Name != null)
                                                    {
                                                        System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tcr.Name.Trim());
                                                        if (taxRateCollection != null)
                                                        {
                                                            if (taxRateCollection.Count > 0)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxRateDetail trd in taxRateObj.SalesTaxRateList.TaxRateDetail)
                                                                    {
                                                                        taxRateRefName = trd.TaxRateRef.name;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The rate lookup uses the name left by the tax code
                                                // loop. If no tax code was named, the search is made
                                                // with an empty name.
                                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> taxSalesRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (taxSalesRateCollection != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate txSls in taxSalesRateCollection)
                                                    {
                                                        ratevalue = txSls.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Same formula as the first line. Math.Round and
                                                    // decimal.Round give the same result for a decimal;
                                                    // for example, 57.50 with a rate of 15 gives 57.50 /
                                                    // 1.15 = 50.00.
                                                    line.Amount = decimal.Round((System.Convert.ToDecimal(rl.LineAmount) / (1 + System.Convert.ToDecimal(ratevalue) / 100)), 2);
                                                    line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                    line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 7);
                                            line.AmountSpecified = true;
                                        }
                                    }
                                }

                                if (sld.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (sld.LineQty != null)
                                                {
                                                    // The unit price is derived from the net amount just
                                                    // computed. A net of 50.00 over LineQty 3 gives
                                                    // 16.666..., stored as 16.67.
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(((System.Convert.ToDecimal(line.Amount) / System.Convert.ToDecimal(sld.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }


                                if (sld.LineQty != null)
                                {
                                    lineSalesItemLineDetail.Qty = System.Convert.ToDecimal(sld.LineQty);
                                    lineSalesItemLineDetail.QtySpecified = true;
                                }


                                if (sld.ServiceDate != null)
                                {
                                    try
                                    {
                                        lineSalesItemLineDetail.ServiceDate = System.Convert.ToDateTime(sld.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    catch { }
                                }

                                // Tax codes are resolved as on the first line: the literal TAX or
                                // NON for US, and a looked-up Id elsewhere.
                                foreach (OnlineEntities.TaxCodeRef TaxRef in sld.TaxCodeRef)
                                {
                                    if (TaxRef.Name != null)
                                    {
                                        string strtaxcodevalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (TaxRef.Name == "TAX")
                                            {
                                                strtaxcodevalue = "TAX";
                                            }
                                            else if (TaxRef.Name == "NON")
                                            {
                                                strtaxcodevalue = "NON";
                                            }
                                        }
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            foreach (Intuit.Ipp.Data.TaxCode txCd in await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxRef.Name.Trim()))
                                            {
                                                strtaxcodevalue = txCd.Id;
                                            }
                                        }
                                        lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = TaxRef.Name,
                                            Value = strtaxcodevalue
                                        };
                                    }
                                }

                                line.AnyIntuitObject = lineSalesItemLineDetail;
                                // Resizing to linecount copies the earlier lines into an array one
                                // slot longer, and the new line then takes the last slot. For a
                                // second detail entry on the same import line the size is
                                // unchanged, Array.Resize does nothing, and the same slot is
                                // overwritten with the same object.
                                Array.Resize<Intuit.Ipp.Data.Line>(ref lines_online1, linecount);
                                lines_online1[linecount - 1] = line;
                            }
                        }

                        if (rl.DiscountLineDetail != null && rl.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dsld in rl.DiscountLineDetail)
                            {
                                if (dsld.LineDiscountAmount != null)
                                {
                                    line.Amount = System.Convert.ToDecimal(dsld.LineDiscountAmount);
                                    line.AmountSpecified = true;
                                }
                                if (dsld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    line.DetailTypeSpecified = true;
                                }
                                if (dsld.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = System.Convert.ToBoolean(dsld.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dsld.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = System.Convert.ToDecimal(dsld.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (OnlineEntities.DiscountAccountRef darf in dsld.DiscountAccountRef)
                                {
                                    if (darf.Name != string.Empty && darf.Name != null && darf.Name != "")
                                    {
                                        Intuit.Ipp.Data.ReferenceType refst = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(darf.Name);
                                        DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = refst.name,
                                            Value = refst.Value
                                        };
                                    }
                                }
                                line.AnyIntuitObject = DiscountLineDetail;
                                // Same resize-then-store step for discount details, so a line with
                                // both detail kinds still occupies one slot.
                                Array.Resize<Intuit.Ipp.Data.Line>(ref lines_online1, linecount);
                                lines_online1[linecount - 1] = line;
                            }
                        }
                        // The array already has linecount slots when a detail was stored, so
                        // AddLine only rewrites the last slot. For an import line with no details,
                        // AddLine does the growing and adds the empty line at the new index.
                        addedRefundReceipt1.Line = AddLine(lines_online1, line, linecount);
                    }
                }

                // Each entry builds a new TxnTaxDetail and assigns it, so only the last entry
                // reaches the receipt. The tax code reference is set only when the lookup returns
                // a collection; an empty collection gives the name with an empty Value.
                foreach (OnlineEntities.TxnTaxDetail TxnTaxDetail in RefundReceipt.TxnTaxDetail)
                {
                    Line Linetax = new Line();
                    var item = new TxnTaxDetail();

                    if (TxnTaxDetail.TxnTaxCodeRef != null)
                    {
                        foreach (OnlineEntities.TxnTaxCodeRef taxRef in TxnTaxDetail.TxnTaxCodeRef)
                        {
                            privID = string.Empty;
                            if (taxRef.Name != null)
                            {
                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxRef.Name.Trim());
                                if (taxRateCollection != null)
                                {
                                    foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                    {
                                        privID = taxRateObj.Id;
                                    }

                                    item.TxnTaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                    {
                                        name = taxRef.Name,
                                        Value = privID
                                    };
                                }
                            }
                        }
                    }


                    if (item != null)
                    {
                        addedRefundReceipt1.TxnTaxDetail = item;
                    }
                }

                // The customer is resolved by trimmed name, and the last match's Id becomes the
                // Value while the import name is kept. Entries with a null Name are skipped.
                foreach (OnlineEntities.CustomerRef customerRef in RefundReceipt.CustomerRef)
                {
                    privID = string.Empty;
                    if (customerRef.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.Customer cust in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim()))
                        {
                            privID = cust.Id;
                        }
                        addedRefundReceipt1.CustomerRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = customerRef.Name,
                            Value = privID
                        };
                    }
                }

                // The memo text is sent inside a MemoRef, as the SDK expects for CustomerMemo.
                if (RefundReceipt.CustomerMemo != null)
                {
                    addedRefundReceipt1.CustomerMemo = new Intuit.Ipp.Data.MemoRef()
                    {
                        Value = RefundReceipt.CustomerMemo
                    };
                }

                // All bill address entries write into one PhysicalAddress, so the last entry
                // supplies every field, nulls included. The address is attached only when at least
                // one entry exists.
                var BillAddr = new PhysicalAddress();

                if (RefundReceipt.BillAddr != null)
                {
                    if (RefundReceipt.BillAddr.Count > 0)
                    {
                        foreach (OnlineEntities.BillAddr CustBillAddr in RefundReceipt.BillAddr)
                        {
                            BillAddr.Line1 = CustBillAddr.BillLine1;
                            BillAddr.Line2 = CustBillAddr.BillLine2;
                            BillAddr.Line3 = CustBillAddr.BillLine3;

                            BillAddr.City = CustBillAddr.BillCity;
                            BillAddr.Country = CustBillAddr.BillCountry;
                            BillAddr.CountrySubDivisionCode = CustBillAddr.BillCountrySubDivisionCode;
                            BillAddr.PostalCode = CustBillAddr.BillPostalCode;
                            BillAddr.Note = CustBillAddr.BillNote;
                            BillAddr.Line4 = CustBillAddr.BillLine4;
                            BillAddr.Line5 = CustBillAddr.BillLine5;
                            BillAddr.Lat = CustBillAddr.BillAddrLat;
                            BillAddr.Long = CustBillAddr.BillAddrLong;
                        }

                        addedRefundReceipt1.BillAddr = BillAddr;
                    }
                }

                // The ship address follows the same rule as the bill address: the last entry wins
                // field by field, and it is attached only when the list is non-empty.
                var RefShipAddr = new PhysicalAddress();
                if (RefundReceipt.ShipAddr != null)
                {
                    if (RefundReceipt.ShipAddr.Count > 0)
                    {
                        foreach (OnlineEntities.ShipAddr custShipAddr_soitem in RefundReceipt.ShipAddr)
                        {
                            RefShipAddr.Line1 = custShipAddr_soitem.ShipLine1;
                            RefShipAddr.Line2 = custShipAddr_soitem.ShipLine2;
                            RefShipAddr.Line3 = custShipAddr_soitem.ShipLine3;
                            RefShipAddr.City = custShipAddr_soitem.ShipCity;
                            RefShipAddr.Country = custShipAddr_soitem.ShipCountry;
                            RefShipAddr.CountrySubDivisionCode = custShipAddr_soitem.ShipCountrySubDivisionCode;
                            RefShipAddr.PostalCode = custShipAddr_soitem.ShipPostalCode;
                            RefShipAddr.Note = custShipAddr_soitem.ShipNote;
                            RefShipAddr.Line4 = custShipAddr_soitem.ShipLine4;
                            RefShipAddr.Line5 = custShipAddr_soitem.ShipLine5;
                            RefShipAddr.Lat = custShipAddr_soitem.ShipAddrLat;
                            RefShipAddr.Long = custShipAddr_soitem.ShipAddrLong;
                        }
                        addedRefundReceipt1.ShipAddr = RefShipAddr;
                    }
                }

                // This is the receipt-level class, separate from the per-line ClassRef set inside
                // the detail loops. It is resolved the same way, with the last named entry
                // winning.
                foreach (OnlineEntities.ClassRef ClsRef in RefundReceipt.ClassRef)
                {
                    privID = string.Empty;
                    if (ClsRef.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                        {
                            privID = cls.Id;
                        }
                        addedRefundReceipt1.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = ClsRef.Name,
                            Value = privID
                        };
                    }
                }

                // Not looked up. The last entry's Name is sent as both name and Value, so the Name
                // text itself serves as the reference id.
                if (RefundReceipt.ShipMethodRef != null)
                {
                    if (RefundReceipt.ShipMethodRef.Count > 0)
                    {
                        string strShipMethRef = string.Empty;
                        foreach (OnlineEntities.ShipMethodRef clsmd in RefundReceipt.ShipMethodRef)
                        {
                            strShipMethRef = clsmd.Name;
                        }
                        addedRefundReceipt1.ShipMethodRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = strShipMethRef,
                            Value = strShipMethRef
                        };
                    }
                }

                // A ship date that fails to parse is skipped, and ShipDateSpecified stays false.
                if (RefundReceipt.ShipDate != null)
                {
                    try
                    {

                        addedRefundReceipt1.ShipDate = System.Convert.ToDateTime(RefundReceipt.ShipDate);
                        addedRefundReceipt1.ShipDateSpecified = true;
                    }
                    catch { }
                }

                addedRefundReceipt1.TrackingNum = RefundReceipt.TrackingNum;

                // Enum ToString gives the member name, so the import must match NeedToPrint,
                // PrintComplete or NotSet exactly. Any other text leaves PrintStatusSpecified
                // false and the field out of the request.
                if (RefundReceipt.PrintStatus != null)
                {
                    if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint.ToString())
                    {
                        addedRefundReceipt1.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint;
                        addedRefundReceipt1.PrintStatusSpecified = true;
                    }
                    else if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.PrintComplete.ToString())
                    {
                        addedRefundReceipt1.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.PrintComplete;
                        addedRefundReceipt1.PrintStatusSpecified = true;
                    }
                    else if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.NotSet.ToString())
                    {
                        addedRefundReceipt1.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NotSet;
                        addedRefundReceipt1.PrintStatusSpecified = true;
                    }
                }

                // SendNow and sendnow are not enum members: they are stored as EmailSent, and
                // after a successful save they also trigger an e-mail to BillEmail. Any other
                // unmatched text leaves EmailStatus out of the request.
                if (RefundReceipt.EmailStatus != null)
                {

                    if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.EmailSent.ToString())
                    {
                        addedRefundReceipt1.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.EmailSent;
                        addedRefundReceipt1.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.NotSet.ToString())
                    {
                        addedRefundReceipt1.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.NotSet;
                        addedRefundReceipt1.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.NeedToSend.ToString())
                    {
                        addedRefundReceipt1.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.NeedToSend;
                        addedRefundReceipt1.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == "SendNow" || RefundReceipt.EmailStatus == "sendnow")
                    {
                        addedRefundReceipt1.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.EmailSent;
                        addedRefundReceipt1.EmailStatusSpecified = true;
                    }
                }

                if (RefundReceipt.BillEmail != null)
                {
                    // The plain address text becomes an EmailAddress. The send-now step later
                    // reads it back from the SDK object.
                    EmailAddress oconnEmailAddress = new EmailAddress();
                    oconnEmailAddress.Address = RefundReceipt.BillEmail;
                    addedRefundReceipt1.BillEmail = oconnEmailAddress;
                }

                if (RefundReceipt.PaymentRefNumber != null)
                {
                    addedRefundReceipt1.PaymentRefNum = RefundReceipt.PaymentRefNumber;
                }

                // Each named payment method is searched by trimmed name, and the last matching Id
                // is used. With several entries, the last named one wins.
                foreach (OnlineEntities.PaymentMethodRef paymentMethod in RefundReceipt.PaymentMethodRef)
                {
                    privID = string.Empty;
                    if (paymentMethod.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.PaymentMethod pymtmethd in await DataProcessingBlocks.CommonUtilities.GetPaymentMethodExistsInQuickBooks(paymentMethod.Name.Trim()))
                        {
                            privID = pymtmethd.Id;
                        }
                        addedRefundReceipt1.PaymentMethodRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = paymentMethod.Name,
                            Value = privID
                        };
                    }
                }

                foreach (OnlineEntities.DepositToAccountRef depositAcc in RefundReceipt.DepositToAccountRef)
                {

                    Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Account> accountQueryService = new Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Account>(quickbooksOnlineServiceContext);

                    string columnDetails = string.Empty;
                    if (depositAcc.Name != null && depositAcc.Name != string.Empty && depositAcc.Name != "")
                    {
                        // Both the account name and its id come from QBOGetAccountDetails. Blank
                        // or null names are skipped, and the last usable entry wins.
                        Intuit.Ipp.Data.ReferenceType account = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(depositAcc.Name);
                        addedRefundReceipt1.DepositToAccountRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = account.name,
                            Value = account.Value
                        };
                    }
                }


                // Uses the same Convert.ToBoolean rules as PercentBased; text other than True or
                // False throws.
                if (RefundReceipt.ApplyTaxAfterDiscount != null)
                {
                    addedRefundReceipt1.ApplyTaxAfterDiscount = System.Convert.ToBoolean(RefundReceipt.ApplyTaxAfterDiscount);
                    addedRefundReceipt1.ApplyTaxAfterDiscountSpecified = true;

                }


                // The currency is not looked up: the last entry's Name is sent as both name and
                // Value.
                if (RefundReceipt.CurrencyRef != null)
                {
                    if (RefundReceipt.CurrencyRef.Count > 0)
                    {
                        string strCurrRefName = string.Empty;
                        foreach (OnlineEntities.CurrencyRef clsmd in RefundReceipt.CurrencyRef)
                        {
                            strCurrRefName = clsmd.Name;
                        }
                        addedRefundReceipt1.CurrencyRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = strCurrRefName,
                            Value = strCurrRefName
                        };
                    }
                }
                // ExchangeRate is parsed with the current culture, and its Specified flag is set
                // so the value is serialized.
                if (RefundReceipt.ExchangeRate != null)
                {
                    addedRefundReceipt1.ExchangeRate = System.Convert.ToDecimal(RefundReceipt.ExchangeRate);
                    addedRefundReceipt1.ExchangeRateSpecified = true;
                }

                // Sent only for non-US companies. NotApplicable and TaxExcluded must match the
                // enum names exactly; any other non-null text, including variants of those two, is
                // sent as TaxInclusive.
                if (RefundReceipt.GlobalTaxCalculation != null)
                {
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                    {
                        if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable.ToString())
                        {
                            addedRefundReceipt1.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable;
                            addedRefundReceipt1.GlobalTaxCalculationSpecified = true;

                        }
                        else if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            addedRefundReceipt1.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded;
                            addedRefundReceipt1.GlobalTaxCalculationSpecified = true;
                        }
                        else
                        {
                            addedRefundReceipt1.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive;
                            addedRefundReceipt1.GlobalTaxCalculationSpecified = true;
                        }

                    }
                }

                // newSKUItem on the shared instance is cleared once conversion finishes and before
                // the save. SKU searches through the item-name query therefore apply to this call
                // only, until something sets the flag again.
                DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem = false;
                RefundReceiptAdded = new Intuit.Ipp.Data.RefundReceipt();
                // DataService.Add is called synchronously inside this async method. The returned
                // record carries the Id and SyncToken that the finally block copies out, and
                // IdsException or WebException failures are handled below.
                RefundReceiptAdded = service.Add<Intuit.Ipp.Data.RefundReceipt>(addedRefundReceipt1);
                if (RefundReceiptAdded != null)
                {
                    // An e-mail goes out only for SendNow with a BillEmail, and only after the
                    // record exists, because SendEntityEmail needs the new Id. Any error from
                    // sending is swallowed, so it does not change the result.
                    if (RefundReceipt.EmailStatus == "SendNow" || RefundReceipt.EmailStatus == "sendnow")
                    {
                        if (RefundReceipt.BillEmail != null)
                        {
                            string refType = "refundreceipt";
                            try
                            {

                                DataProcessingBlocks.CommonUtilities.SendEntityEmail(refType, RefundReceiptAdded.Id, addedRefundReceipt1.BillEmail.Address);
                            }
                            catch (Exception ex)
                            { }
                        }
                    }
                }
            }
            catch (Intuit.Ipp.Exception.IdsException ex)
            {
                // An IdsException whose message is exactly Unauthorized-401 also marks the
                // importer as disconnected, through the static isOnlineConnected flag.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                // getError is cleared first, so the text written next is the only error recorded
                // for this call.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                // The error text is the detail of the first inner fault when the inner exception
                // is an IdsException, and the exception message otherwise.
                Intuit.Ipp.Exception.IdsException innerIdsEx = ex.InnerException as Intuit.Ipp.Exception.IdsException;
                if (innerIdsEx != null)
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = innerIdsEx.InnerExceptions[0].Detail.ToString();
                }
                else
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.Message;
                }

            }
            catch (System.Net.WebException ex)
            {
                // A network failure records a fixed message in place of any detail, which makes
                // the method return false.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Runs after both success and failure. TxnId and SyncToken are updated only when
                // no error is recorded, a record came back and its domain is QBO; otherwise the
                // shared values keep what they held before.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && RefundReceiptAdded != null && RefundReceiptAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = RefundReceiptAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = RefundReceiptAdded.SyncToken;
                }
            }

            // The result is read from the shared getError rather than a local flag, and this
            // method writes getError only inside its catch blocks.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Sends coll as a change to the stored refund receipt identified by refundReceiptid,
        /// through DataService.Update. QuickBooks rejects an update whose SyncToken is not the
        /// record's current one, so syncToken must come from the latest read or save. When
        /// coll.isAppend is true, PreviousData must be the stored record. It then becomes the
        /// object that is sent, as a sparse update, with the import lines added after its existing
        /// lines.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> UpdateQBORefundReceipt(OnlineDataProcessingsImportClass.RefundReceipt coll, string refundReceiptid, string syncToken, Intuit.Ipp.Data.RefundReceipt PreviousData = null)
        {
            // These start as on create, but append mode below can preset them from the lines of
            // the previous record.
            bool LineItemExists = false;
            int linecount = 1;
            Intuit.Ipp.Data.RefundReceipt RefundReceiptAdded = null;
            Intuit.Ipp.Core.ServiceContext quickbooksOnlineServiceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();
            Intuit.Ipp.DataService.DataService service = new Intuit.Ipp.DataService.DataService(quickbooksOnlineServiceContext);
            // A fresh object outside append mode, carrying only the fields set below. In append
            // mode PreviousData replaces it.
            Intuit.Ipp.Data.RefundReceipt addedRefundReceipt2 = new Intuit.Ipp.Data.RefundReceipt();
            OnlineDataProcessingsImportClass.RefundReceipt RefundReceipt = new RefundReceipt();
            RefundReceipt = coll;

            SalesItemLineDetail lineSalesItemLineDetail = new SalesItemLineDetail();
            DiscountLineDetail DiscountLineDetail = new DiscountLineDetail();
            Line line = new Line();
            Line[] lines_online1 = new Line[linecount];
            int customFieldLine = 1;

            CustomField[] customFieldArray = new CustomField[customFieldLine];
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;

            try
            {
                // Append mode requires a non-null PreviousData with a Line array. Otherwise the
                // next lines throw NullReferenceException, which neither catch block handles.
                if (RefundReceipt.isAppend == true)
                {
                    addedRefundReceipt2 = PreviousData;
                    addedRefundReceipt2.sparse = true;
                    addedRefundReceipt2.sparseSpecified = true;

                    // With existing lines, every import line takes the later-line branch. For a
                    // record with 3 lines and 2 import lines, linecount becomes 4 and then 5, and
                    // the array sent holds the 3 existing lines followed by the 2 new ones.
                    if (addedRefundReceipt2.Line.Length > 0)
                    {
                        LineItemExists = true;
                        linecount = addedRefundReceipt2.Line.Length;

                        lines_online1 = addedRefundReceipt2.Line;
                        // Resizing to the current length does nothing, so lines_online1 is the
                        // previous record's own array until the first growth copies it into a new
                        // one.
                        Array.Resize<Intuit.Ipp.Data.Line>(ref lines_online1, linecount);
                    }
                }

                // Id and SyncToken are set after the append setup, so they replace whatever
                // PreviousData carried.
                addedRefundReceipt2.Id = refundReceiptid;
                addedRefundReceipt2.SyncToken = syncToken;

                // A null number leaves DocNumber untouched: the previous value in append mode,
                // unset otherwise. Update never requests automatic numbering.
                if (RefundReceipt.DocNumber != null)
                {
                    addedRefundReceipt2.DocNumber = RefundReceipt.DocNumber;
                }

                CustomField customField = new CustomField();

                // Builds the custom field array as on create, with one-based DefinitionId values
                // and BooleanType entries.
                foreach (OnlineEntities.CustomField CustomField in RefundReceipt.CustomField)
                {
                    customField.DefinitionId = customFieldLine.ToString();
                    customField.Name = CustomField.Name;
                    customField.Type = CustomFieldTypeEnum.BooleanType;
                    customField.AnyIntuitObject = CustomField.Value;
                    //Resize the array, then copy the selected object tto the array
                    Array.Resize<Intuit.Ipp.Data.CustomField>(ref customFieldArray, customFieldLine);
                    customFieldArray[customFieldLine - 1] = customField;

                    customFieldLine = customFieldLine + 1;
                    customField = new CustomField();
                }

                addedRefundReceipt2.CustomField = customFieldArray;

                // A date that does not parse is dropped by the empty catch, as on create.
                if (RefundReceipt.TxnDate != null)
                {
                    try
                    {
                        addedRefundReceipt2.TxnDate = System.Convert.ToDateTime(RefundReceipt.TxnDate);
                        addedRefundReceipt2.TxnDateSpecified = true;
                    }
                    catch
                    { }
                }

                addedRefundReceipt2.PrivateNote = RefundReceipt.PrivateNote;

                customField = new CustomField();

                foreach (OnlineEntities.CustomField CustomField in RefundReceipt.CustomField)
                {
                    customField.AnyIntuitObject = CustomField.Name;
                    addedRefundReceipt2.CustomField = new Intuit.Ipp.Data.CustomField[1] { customField };
                }


                addedRefundReceipt2.TxnStatus = RefundReceipt.TxnStatus;

                // Outside append mode the first import line fills slot 0 and later lines grow the
                // array. In append mode every import line is appended after the existing ones.
                foreach (OnlineEntities.Line rl in RefundReceipt.Line)
                {
                    if (!LineItemExists)
                    {

                        LineItemExists = true;
                        if (rl.SalesItemLineDetail != null && rl.SalesItemLineDetail.Count > 0)
                        {

                            line.Description = rl.LineDescription;

                            foreach (OnlineEntities.SalesItemLineDetail sld in rl.SalesItemLineDetail)
                            {
                                if (sld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    line.DetailTypeSpecified = true;
                                }

                                // On the first line, items are looked up by Name only. SKU text
                                // and the SKULookup and newSKUItem flags are not consulted here.
                                foreach (OnlineEntities.ItemRef ir in sld.ItemRef)
                                {
                                    if (ir.Name != null)
                                    {
                                        if (ir.Name != "SHIPPING_ITEM_ID")
                                        {
                                            // This local is new for each ItemRef, so a name that
                                            // matches nothing gives an empty Value.
                                            string strItemIDVal = string.Empty;
                                            foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.Name.Trim()))
                                            {
                                                strItemIDVal = itm.Id;
                                            }
                                            lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = ir.Name,
                                                Value = strItemIDVal
                                            };
                                        }
                                        else if (ir.Name == "SHIPPING_ITEM_ID")
                                        {
                                            // SHIPPING_ITEM_ID is sent as a literal Value with no
                                            // name and no lookup, matching the create path.
                                            lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                Value = "SHIPPING_ITEM_ID"
                                            };
                                        }
                                    }
                                }

                                foreach (OnlineEntities.ClassRef ClsRef in sld.ClassRef)
                                {
                                    if (ClsRef.Name != null)
                                    {
                                        string strClassURL = string.Empty;
                                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                                        {
                                            strClassURL = cls.Id;
                                        }
                                        lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = ClsRef.Name,
                                            Value = strClassURL
                                        };
                                    }
                                }

                                // Amount rules match the create path: 2 places for US,
                                // gross-to-net for non-US with GrossNet and TaxExcluded, 2 places
                                // for other GrossNet cases, and up to 7 places otherwise.
                                if (rl.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                        line.AmountSpecified = true;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string strRowValue = string.Empty;

                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                foreach (OnlineEntities.TaxCodeRef tcr in sld.TaxCodeRef)
                                                {
                                                    if (tcr.Name != null)
                                                    {
                                                        System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tcr.Name.Trim());
                                                        if (taxRateCollection != null)
                                                        {
                                                            if (taxRateCollection.Count > 0)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxRateDetail trd in taxRateObj.SalesTaxRateList.TaxRateDetail)
                                                                    {
                                                                        taxRateRefName = trd.TaxRateRef.name;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> taxSalesRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (taxSalesRateCollection != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate txSls in taxSalesRateCollection)
                                                    {
                                                        ratevalue = txSls.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Gross to net: for example, LineAmount 57.50 with
                                                    // RateValue 15 gives 57.50 / 1.15 = 50.00. With no
                                                    // rate found, the gross amount is kept, rounded to 2
                                                    // places.
                                                    line.Amount = decimal.Round((System.Convert.ToDecimal(rl.LineAmount) / (1 + System.Convert.ToDecimal(ratevalue) / 100)), 2);
                                                    line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                    line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 7);
                                            line.AmountSpecified = true;
                                        }
                                    }
                                }

                                if (sld.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (sld.LineQty != null)
                                                {
                                                    // The unit price comes from the net amount set just
                                                    // above, so the amount step must run first. A net of
                                                    // 50.00 with LineQty 3 gives 16.67, and a LineQty of
                                                    // 0 throws DivideByZeroException.
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(((System.Convert.ToDecimal(line.Amount) / System.Convert.ToDecimal(sld.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }


                                if (sld.LineQty != null)
                                {
                                    lineSalesItemLineDetail.Qty = System.Convert.ToDecimal(sld.LineQty);
                                    lineSalesItemLineDetail.QtySpecified = true;
                                }


                                if (sld.ServiceDate != null)
                                {
                                    try
                                    {
                                        lineSalesItemLineDetail.ServiceDate = System.Convert.ToDateTime(sld.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    catch { }
                                }

                                // US companies pass only TAX or NON through as the code value.
                                // Other companies use the last tax code Id found for the trimmed
                                // name.
                                foreach (OnlineEntities.TaxCodeRef TaxRef in sld.TaxCodeRef)
                                {
                                    if (TaxRef.Name != null)
                                    {
                                        string strTaxCodeNameVal = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (TaxRef.Name == "TAX")
                                            {
                                                strTaxCodeNameVal = "TAX";
                                            }
                                            else if (TaxRef.Name == "NON")
                                            {
                                                strTaxCodeNameVal = "NON";
                                            }
                                        }
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            foreach (Intuit.Ipp.Data.TaxCode txCd in await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxRef.Name.Trim()))
                                            {
                                                strTaxCodeNameVal = txCd.Id;
                                            }
                                        }

                                        lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = TaxRef.Name,
                                            Value = strTaxCodeNameVal
                                        };
                                    }
                                }

                                line.AnyIntuitObject = lineSalesItemLineDetail;
                                // Stored at index linecount - 1, which is 0 in this branch, since
                                // append mode with existing lines never reaches it.
                                lines_online1[linecount - 1] = line;
                            }
                        }

                        // Discount details share the line object with the sales block, so a line
                        // with both kinds ends with the discount detail type and object.
                        if (rl.DiscountLineDetail != null && rl.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dsld in rl.DiscountLineDetail)
                            {
                                if (dsld.LineDiscountAmount != null)
                                {
                                    line.Amount = System.Convert.ToDecimal(dsld.LineDiscountAmount);
                                    line.AmountSpecified = true;
                                }
                                if (dsld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    line.DetailTypeSpecified = true;
                                }
                                if (dsld.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = System.Convert.ToBoolean(dsld.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dsld.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = System.Convert.ToDecimal(dsld.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (OnlineEntities.DiscountAccountRef darf in dsld.DiscountAccountRef)
                                {
                                    string strDiscountRef = string.Empty;
                                    if (darf.Name != string.Empty && darf.Name != null && darf.Name != "")
                                    {
                                        Intuit.Ipp.Data.ReferenceType refst = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(darf.Name);
                                        DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = refst.name,
                                            Value = refst.Value
                                        };
                                    }
                                }
                                line.AnyIntuitObject = DiscountLineDetail;
                                lines_online1[linecount - 1] = line;
                            }
                        }

                        // With linecount 1 this rewrites slot 0 and assigns the array to the
                        // outgoing receipt.
                        addedRefundReceipt2.Line = AddLine(lines_online1, line, linecount);
                    }
                    else if (LineItemExists == true)
                    {
                        // Fresh objects keep earlier array entries, including the lines of a
                        // previous record, from being changed through shared references.
                        line = new Intuit.Ipp.Data.Line();
                        lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                        DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                        // In append mode the count continues from the existing lines, so the first
                        // new line gets the index just past them.
                        linecount = linecount + 1;
                        if (rl.SalesItemLineDetail != null && rl.SalesItemLineDetail.Count > 0)
                        {
                            line.Description = rl.LineDescription;

                            foreach (OnlineEntities.SalesItemLineDetail sld in rl.SalesItemLineDetail)
                            {
                                if (sld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    line.DetailTypeSpecified = true;
                                }

                                foreach (OnlineEntities.ItemRef ir in sld.ItemRef)
                                {
                                    // Later lines choose the lookup by SKULookup alone. When it is
                                    // off, the search is by Name, with the SHIPPING_ITEM_ID
                                    // literal. When it is on, the search is by SKU, and the
                                    // reference is named with FullyQualifiedName. newSKUItem is
                                    // not read anywhere in this method.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false)
                                    {
                                        if (!string.IsNullOrEmpty(ir.Name))
                                        {
                                            if (ir.Name != "SHIPPING_ITEM_ID")
                                            {
                                                string strItemID = string.Empty;
                                                foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(ir.Name.Trim()))
                                                {
                                                    strItemID = itm.Id;
                                                }
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ir.Name,
                                                    Value = strItemID
                                                };
                                            }
                                            else if (ir.Name == "SHIPPING_ITEM_ID")
                                            {
                                                lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    Value = "SHIPPING_ITEM_ID"
                                                };
                                            }
                                        }
                                    }
                                    else if (ir.SKU != null)
                                    {
                                        string strItemID = string.Empty;
                                        string itemInvName = string.Empty;
                                        foreach (Intuit.Ipp.Data.Item itm in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(ir.SKU.Trim()))
                                        {
                                            strItemID = itm.Id;
                                            itemInvName = itm.FullyQualifiedName;
                                        }
                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = itemInvName,
                                            Value = strItemID
                                        };
                                    }
                                }

                                // Null and empty class names are both skipped, and the last
                                // matching class Id is used.
                                foreach (OnlineEntities.ClassRef ClsRef in sld.ClassRef)
                                {
                                    if (!string.IsNullOrEmpty(ClsRef.Name))
                                    {
                                        string strClassID = string.Empty;
                                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                                        {
                                            strClassID = cls.Id;
                                        }
                                        lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = ClsRef.Name,
                                            Value = strClassID
                                        };
                                    }
                                }

                                // Same amount rules as the first line of this method.
                                // decimal.Round rounds halves to even, so 0.125 becomes 0.12.
                                if (rl.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                        line.AmountSpecified = true;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string strRowValue = string.Empty;

                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                foreach (OnlineEntities.TaxCodeRef tcr in sld.TaxCodeRef)
                                                {
                                                    if (tcr.Name != null)
                                                    {
                                                        System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tcr.Name.Trim());
                                                        if (taxRateCollection != null)
                                                        {
                                                            if (taxRateCollection.Count > 0)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxRateDetail trd in taxRateObj.SalesTaxRateList.TaxRateDetail)
                                                                    {
                                                                        taxRateRefName = trd.TaxRateRef.name;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> taxSalesRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (taxSalesRateCollection != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate txSls in taxSalesRateCollection)
                                                    {
                                                        ratevalue = txSls.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // The net amount is gross divided by one plus the
                                                    // rate over 100. For example, 110 at 10 percent
                                                    // gives 100.00.
                                                    line.Amount = decimal.Round((System.Convert.ToDecimal(rl.LineAmount) / (1 + System.Convert.ToDecimal(ratevalue) / 100)), 2);
                                                    line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                    line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 2);
                                                line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            line.Amount = decimal.Round(System.Convert.ToDecimal(rl.LineAmount), 7);
                                            line.AmountSpecified = true;
                                        }
                                    }
                                }

                                if (sld.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (sld.LineQty != null)
                                                {
                                                    // This divides the net line amount by the quantity.
                                                    // For example, 100.00 over 8 gives 12.50.
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(((System.Convert.ToDecimal(line.Amount) / System.Convert.ToDecimal(sld.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(System.Convert.ToDecimal(sld.LineUnitPrice), 7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }


                                if (sld.LineQty != null)
                                {
                                    lineSalesItemLineDetail.Qty = System.Convert.ToDecimal(sld.LineQty);
                                    lineSalesItemLineDetail.QtySpecified = true;
                                }
                                if (sld.ServiceDate != null)
                                {
                                    try
                                    {
                                        lineSalesItemLineDetail.ServiceDate = System.Convert.ToDateTime(sld.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    catch { }
                                }

                                // Tax code values for later lines follow the same US literal and
                                // non-US lookup rules as the first line.
                                foreach (OnlineEntities.TaxCodeRef TaxRef in sld.TaxCodeRef)
                                {
                                    if (TaxRef.Name != null)
                                    {
                                        string strTaxCodeRef = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (TaxRef.Name == "TAX")
                                            {
                                                strTaxCodeRef = "TAX";
                                            }
                                            else if (TaxRef.Name == "NON")
                                            {
                                                strTaxCodeRef = "NON";
                                            }
                                        }
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            foreach (Intuit.Ipp.Data.TaxCode txCd in await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxRef.Name.Trim()))
                                            {
                                                strTaxCodeRef = txCd.Id;
                                            }
                                        }
                                        lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = TaxRef.Name,
                                            Value = strTaxCodeRef
                                        };
                                    }
                                }

                                line.AnyIntuitObject = lineSalesItemLineDetail;
                                // Grows the array before storing. In append mode the first growth
                                // copies the previous record's lines into the new array.
                                Array.Resize<Intuit.Ipp.Data.Line>(ref lines_online1, linecount);
                                lines_online1[linecount - 1] = line;
                            }
                        }

                        if (rl.DiscountLineDetail != null && rl.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail dsld in rl.DiscountLineDetail)
                            {
                                if (dsld.LineDiscountAmount != null)
                                {
                                    line.Amount = System.Convert.ToDecimal(dsld.LineDiscountAmount);
                                    line.AmountSpecified = true;
                                }
                                if (dsld != null)
                                {
                                    line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    line.DetailTypeSpecified = true;
                                }
                                if (dsld.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = System.Convert.ToBoolean(dsld.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (dsld.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = System.Convert.ToDecimal(dsld.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (OnlineEntities.DiscountAccountRef darf in dsld.DiscountAccountRef)
                                {
                                    string discountRef = string.Empty;
                                    if (darf.Name != string.Empty && darf.Name != null && darf.Name != "")
                                    {
                                        Intuit.Ipp.Data.ReferenceType refst = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(darf.Name);
                                        DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                        {
                                            name = refst.name,
                                            Value = refst.Value
                                        };
                                    }
                                }
                                line.AnyIntuitObject = DiscountLineDetail;
                                // Same resize-then-store step for discount details. A second
                                // discount entry on the same import line reuses the slot.
                                Array.Resize<Intuit.Ipp.Data.Line>(ref lines_online1, linecount);
                                lines_online1[linecount - 1] = line;
                            }
                        }
                        // The assembled array, existing lines first in append mode, replaces the
                        // Line property of the outgoing receipt.
                        addedRefundReceipt2.Line = AddLine(lines_online1, line, linecount);
                    }
                }

                // Only the last entry's TxnTaxDetail is kept, and the tax code reference is set
                // only when the lookup returns a collection.
                foreach (OnlineEntities.TxnTaxDetail TxnTaxDetail in RefundReceipt.TxnTaxDetail)
                {
                    Line Linetax = new Line();
                    var item = new TxnTaxDetail();

                    if (TxnTaxDetail.TxnTaxCodeRef != null)
                    {
                        foreach (OnlineEntities.TxnTaxCodeRef taxRef in TxnTaxDetail.TxnTaxCodeRef)
                        {
                            string socovalue = string.Empty;
                            if (taxRef.Name != null)
                            {
                                System.Collections.ObjectModel.ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> taxRateCollection = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxRef.Name.Trim());
                                if (taxRateCollection != null)
                                {
                                    foreach (Intuit.Ipp.Data.TaxCode taxRateObj in taxRateCollection)
                                    {
                                        socovalue = taxRateObj.Id;
                                    }

                                    item.TxnTaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                    {
                                        name = taxRef.Name,
                                        Value = socovalue
                                    };
                                }
                            }
                        }
                    }


                    if (item != null)
                    {
                        addedRefundReceipt2.TxnTaxDetail = item;
                    }
                }

                // Resolved by trimmed name. The last matching customer Id is used, and the import
                // name is kept as the reference name.
                foreach (OnlineEntities.CustomerRef customerRef in RefundReceipt.CustomerRef)
                {
                    string strCustomerIDVal = string.Empty;
                    if (customerRef.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.Customer cust in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim()))
                        {
                            strCustomerIDVal = cust.Id;
                        }
                        addedRefundReceipt2.CustomerRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = customerRef.Name,
                            Value = strCustomerIDVal
                        };
                    }
                }

                if (RefundReceipt.CustomerMemo != null)
                {
                    addedRefundReceipt2.CustomerMemo = new Intuit.Ipp.Data.MemoRef()
                    {
                        Value = RefundReceipt.CustomerMemo
                    };
                }

                // As on create, the last bill address entry supplies every field, and the address
                // is sent only when the list is non-empty.
                var soBillAddr = new PhysicalAddress();

                if (RefundReceipt.BillAddr != null)
                {
                    if (RefundReceipt.BillAddr.Count > 0)
                    {
                        foreach (OnlineEntities.BillAddr CustBillAddr in RefundReceipt.BillAddr)
                        {
                            soBillAddr.Line1 = CustBillAddr.BillLine1;
                            soBillAddr.Line2 = CustBillAddr.BillLine2;
                            soBillAddr.Line3 = CustBillAddr.BillLine3;

                            soBillAddr.City = CustBillAddr.BillCity;
                            soBillAddr.Country = CustBillAddr.BillCountry;
                            soBillAddr.CountrySubDivisionCode = CustBillAddr.BillCountrySubDivisionCode;
                            soBillAddr.PostalCode = CustBillAddr.BillPostalCode;
                            soBillAddr.Note = CustBillAddr.BillNote;
                            soBillAddr.Line4 = CustBillAddr.BillLine4;
                            soBillAddr.Line5 = CustBillAddr.BillLine5;
                            soBillAddr.Lat = CustBillAddr.BillAddrLat;
                            soBillAddr.Long = CustBillAddr.BillAddrLong;
                        }

                        addedRefundReceipt2.BillAddr = soBillAddr;
                    }
                }

                // Ship address entries overwrite one another field by field. The result is sent
                // only when at least one entry exists.
                var shpAddr = new PhysicalAddress();
                if (RefundReceipt.ShipAddr != null)
                {
                    if (RefundReceipt.ShipAddr.Count > 0)
                    {
                        foreach (OnlineEntities.ShipAddr custShipAddr_soitem in RefundReceipt.ShipAddr)
                        {
                            shpAddr.Line1 = custShipAddr_soitem.ShipLine1;
                            shpAddr.Line2 = custShipAddr_soitem.ShipLine2;
                            shpAddr.Line3 = custShipAddr_soitem.ShipLine3;
                            shpAddr.City = custShipAddr_soitem.ShipCity;
                            shpAddr.Country = custShipAddr_soitem.ShipCountry;
                            shpAddr.CountrySubDivisionCode = custShipAddr_soitem.ShipCountrySubDivisionCode;
                            shpAddr.PostalCode = custShipAddr_soitem.ShipPostalCode;
                            shpAddr.Note = custShipAddr_soitem.ShipNote;
                            shpAddr.Line4 = custShipAddr_soitem.ShipLine4;
                            shpAddr.Line5 = custShipAddr_soitem.ShipLine5;
                            shpAddr.Lat = custShipAddr_soitem.ShipAddrLat;
                            shpAddr.Long = custShipAddr_soitem.ShipAddrLong;
                        }
                        addedRefundReceipt2.ShipAddr = shpAddr;
                    }
                }

                // The receipt-level class is resolved by name, and the last named entry wins.
                foreach (OnlineEntities.ClassRef ClsRef in RefundReceipt.ClassRef)
                {
                    string strClsRef = string.Empty;
                    if (ClsRef.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.Class cls in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClsRef.Name.Trim()))
                        {
                            strClsRef = cls.Id;
                        }
                        addedRefundReceipt2.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = ClsRef.Name,
                            Value = strClsRef
                        };
                    }
                }

                // The shipping method text is sent as both name and Value, without a lookup.
                if (RefundReceipt.ShipMethodRef != null)
                {
                    if (RefundReceipt.ShipMethodRef.Count > 0)
                    {
                        string strShipMethodRef = string.Empty;
                        foreach (OnlineEntities.ShipMethodRef clsmd in RefundReceipt.ShipMethodRef)
                        {
                            strShipMethodRef = clsmd.Name;
                        }
                        addedRefundReceipt2.ShipMethodRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = strShipMethodRef,
                            Value = strShipMethodRef
                        };
                    }
                }

                // A ship date that does not parse is skipped without an error.
                if (RefundReceipt.ShipDate != null)
                {
                    try
                    {

                        addedRefundReceipt2.ShipDate = System.Convert.ToDateTime(RefundReceipt.ShipDate);
                        addedRefundReceipt2.ShipDateSpecified = true;
                    }
                    catch { }
                }

                addedRefundReceipt2.TrackingNum = RefundReceipt.TrackingNum;

                // Only the exact enum member names are accepted. Other text leaves the print
                // status out of the request.
                if (RefundReceipt.PrintStatus != null)
                {
                    if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint.ToString())
                    {
                        addedRefundReceipt2.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NeedToPrint;
                        addedRefundReceipt2.PrintStatusSpecified = true;
                    }
                    else if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.PrintComplete.ToString())
                    {
                        addedRefundReceipt2.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.PrintComplete;
                        addedRefundReceipt2.PrintStatusSpecified = true;
                    }
                    else if (RefundReceipt.PrintStatus == Intuit.Ipp.Data.PrintStatusEnum.NotSet.ToString())
                    {
                        addedRefundReceipt2.PrintStatus = Intuit.Ipp.Data.PrintStatusEnum.NotSet;
                        addedRefundReceipt2.PrintStatusSpecified = true;
                    }
                }

                // SendNow and sendnow are stored as EmailSent, and after the update they also
                // cause an e-mail to BillEmail.
                if (RefundReceipt.EmailStatus != null)
                {
                    if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.EmailSent.ToString())
                    {
                        addedRefundReceipt2.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.EmailSent;
                        addedRefundReceipt2.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.NotSet.ToString())
                    {
                        addedRefundReceipt2.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.NotSet;
                        addedRefundReceipt2.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == Intuit.Ipp.Data.EmailStatusEnum.NeedToSend.ToString())
                    {
                        addedRefundReceipt2.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.NeedToSend;
                        addedRefundReceipt2.EmailStatusSpecified = true;
                    }
                    else if (RefundReceipt.EmailStatus == "SendNow" || RefundReceipt.EmailStatus == "sendnow")
                    {
                        addedRefundReceipt2.EmailStatus = Intuit.Ipp.Data.EmailStatusEnum.EmailSent;
                        addedRefundReceipt2.EmailStatusSpecified = true;

                    }
                }

                // BillEmail is wrapped in an EmailAddress. The send-now step reads the address
                // back from this object.
                if (RefundReceipt.BillEmail != null)
                {
                    EmailAddress oconnEmailAddress = new EmailAddress();
                    oconnEmailAddress.Address = RefundReceipt.BillEmail;
                    addedRefundReceipt2.BillEmail = oconnEmailAddress;
                }

                if (RefundReceipt.PaymentRefNumber != null)
                {
                    addedRefundReceipt2.PaymentRefNum = RefundReceipt.PaymentRefNumber;
                }

                // Payment methods are matched by trimmed name, and the last match's Id becomes the
                // Value.
                foreach (OnlineEntities.PaymentMethodRef paymentMethod in RefundReceipt.PaymentMethodRef)
                {
                    string strPaymentMethodIDVal = string.Empty;
                    if (paymentMethod.Name != null)
                    {
                        foreach (Intuit.Ipp.Data.PaymentMethod pymtmethd in await DataProcessingBlocks.CommonUtilities.GetPaymentMethodExistsInQuickBooks(paymentMethod.Name.Trim()))
                        {
                            strPaymentMethodIDVal = pymtmethd.Id;
                        }
                        addedRefundReceipt2.PaymentMethodRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = paymentMethod.Name,
                            Value = strPaymentMethodIDVal
                        };
                    }
                }

                foreach (OnlineEntities.DepositToAccountRef depositAcc in RefundReceipt.DepositToAccountRef)
                {
                    Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Account> accountQueryService = new Intuit.Ipp.QueryFilter.QueryService<Intuit.Ipp.Data.Account>(quickbooksOnlineServiceContext);

                    string columnDetails = string.Empty;
                    if (depositAcc.Name != null && depositAcc.Name != string.Empty && depositAcc.Name != "")
                    {
                        // QBOGetAccountDetails supplies the account name and id. Blank names are
                        // skipped.
                        Intuit.Ipp.Data.ReferenceType account = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(depositAcc.Name);
                        addedRefundReceipt2.DepositToAccountRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = account.name,
                            Value = account.Value
                        };
                    }

                }

                // Parsed with Convert.ToBoolean. Text other than True or False throws
                // FormatException, which is not caught here.
                if (RefundReceipt.ApplyTaxAfterDiscount != null)
                {
                    addedRefundReceipt2.ApplyTaxAfterDiscount = System.Convert.ToBoolean(RefundReceipt.ApplyTaxAfterDiscount);
                    addedRefundReceipt2.ApplyTaxAfterDiscountSpecified = true;
                }

                // The currency name is sent as both name and Value, taken from the last entry.
                if (RefundReceipt.CurrencyRef != null)
                {
                    if (RefundReceipt.CurrencyRef.Count > 0)
                    {
                        string strCurrRef = string.Empty;
                        foreach (OnlineEntities.CurrencyRef clsmd in RefundReceipt.CurrencyRef)
                        {
                            strCurrRef = clsmd.Name;
                        }
                        addedRefundReceipt2.CurrencyRef = new Intuit.Ipp.Data.ReferenceType()
                        {
                            name = strCurrRef,
                            Value = strCurrRef
                        };
                    }
                }
                // Parsed with the current culture, and the Specified flag is set so the rate is
                // sent.
                if (RefundReceipt.ExchangeRate != null)
                {
                    addedRefundReceipt2.ExchangeRate = System.Convert.ToDecimal(RefundReceipt.ExchangeRate);
                    addedRefundReceipt2.ExchangeRateSpecified = true;
                }

                // Sent only for non-US companies. Text that is neither NotApplicable nor
                // TaxExcluded becomes TaxInclusive.
                if (RefundReceipt.GlobalTaxCalculation != null)
                {
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                    {
                        if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable.ToString())
                        {
                            addedRefundReceipt2.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable;
                            addedRefundReceipt2.GlobalTaxCalculationSpecified = true;
                        }
                        else if (RefundReceipt.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            addedRefundReceipt2.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded;
                            addedRefundReceipt2.GlobalTaxCalculationSpecified = true;
                        }
                        else
                        {
                            addedRefundReceipt2.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive;
                            addedRefundReceipt2.GlobalTaxCalculationSpecified = true;
                        }

                    }
                }

                RefundReceiptAdded = new Intuit.Ipp.Data.RefundReceipt();
                // DataService.Update sends the object. In append mode the request is sparse, so
                // only the fields present are changed; otherwise the object built here is sent as
                // a full update.
                RefundReceiptAdded = service.Update<Intuit.Ipp.Data.RefundReceipt>(addedRefundReceipt2);
                if (RefundReceiptAdded != null)
                {
                    // An e-mail is sent only for SendNow with a BillEmail and a returned record.
                    // Send errors are swallowed, so the result is unaffected.
                    if (RefundReceipt.EmailStatus == "SendNow" || RefundReceipt.EmailStatus == "sendnow")
                    {
                        if (RefundReceipt.BillEmail != null)
                        {
                            string refType = "refundreceipt";
                            try
                            {

                                DataProcessingBlocks.CommonUtilities.SendEntityEmail(refType, RefundReceiptAdded.Id, addedRefundReceipt2.BillEmail.Address);
                            }
                            catch (Exception ex)
                            { }
                        }
                    }
                }
            }
            catch (Intuit.Ipp.Exception.IdsException ex)
            {
                // Exactly Unauthorized-401 marks the importer as disconnected through the static
                // isOnlineConnected flag.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                // getError is cleared before the error text is chosen, so only this call's text
                // remains.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                // Takes the first inner fault's detail as the error message when the inner
                // exception is an IdsException, and the exception message otherwise.
                Intuit.Ipp.Exception.IdsException innerIdsEx = ex.InnerException as Intuit.Ipp.Exception.IdsException;
                if (innerIdsEx != null)
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = innerIdsEx.InnerExceptions[0].Detail.ToString();
                }
                else
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.Message;
                }

            }
            catch (System.Net.WebException ex)
            {
                // Network failures record a fixed message, which makes the method return false.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // TxnId and SyncToken are updated only when no error is recorded, a record came
                // back and its domain is QBO. The new SyncToken is the one a later update must
                // send.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && RefundReceiptAdded != null && RefundReceiptAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = RefundReceiptAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = RefundReceiptAdded.SyncToken;
                }
            }

            // The result mirrors the shared getError, which this method writes only in its catch
            // blocks.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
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
