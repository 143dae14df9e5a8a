using System;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using Intuit.Ipp.Security;
using System.Threading.Tasks;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Represent the list of VendorCreditQBEntry
    /// </summary>
    public class OnlineVendorCreditQBEntry
    {
        /// <summary>
        /// Header values are kept as raw text. Only TxnDate is ever parsed, with Convert.ToDateTime
        /// under the current culture, and only while a request is being built.
        /// </summary>
        private string m_DocNumber;
        private string m_PrivateNote;
        private string m_TxnDate;
        /// <summary>
        /// The reference collections start empty rather than null. A caller that never fills one
        /// just makes the matching foreach in each builder run zero times.
        /// </summary>
        private Collection<OnlineEntities.DepartmentRef> m_DepartmentRef = new Collection<OnlineEntities.DepartmentRef>();
        /// <summary>
        /// Each entry here becomes one QuickBooks Line, in collection order. An entry may carry
        /// item-based details, account-based details, both or neither.
        /// </summary>
        private Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        /// <summary>
        /// Read only when the shared CountryVersion is "US", where it supplies the
        /// transaction-level tax code.
        /// </summary>
        private Collection<OnlineEntities.TxnTaxCodeRef> m_TxnTaxCodeRef = new Collection<OnlineEntities.TxnTaxCodeRef>();
        /// <summary>
        /// Only entries with a Name are resolved. When several are named, the last one decides the
        /// vendor on the request.
        /// </summary>
        private Collection<OnlineEntities.VendorRef> m_VendorRef = new Collection<OnlineEntities.VendorRef>();
        /// <summary>
        /// Resolved through QBOGetAccountDetails on the shared instance. Null or empty names are
        /// skipped, and the last accepted entry wins.
        /// </summary>
        private Collection<OnlineEntities.APAccountRef> m_APAccountRef = new Collection<OnlineEntities.APAccountRef>();
        private string m_TotalAmt;
        /// <summary>
        /// Text compared with the GlobalTaxCalculationEnum member names. Outside the US it also
        /// decides whether line amounts are reduced to net and whether a tax summary is added.
        /// </summary>
        private string m_GlobalTaxCalculation;
        /// <summary>
        /// Sent after mapping through GetTransactionLocationValueForQBO, or exactly as typed when
        /// the mapping comes back empty.
        /// </summary>
        private string m_TransactionLocationType;                    
        /// <summary>
        /// Chooses append behaviour, which differs by method. Create only marks the new request
        /// sparse, while Update builds on PreviousData and numbers the new lines after the stored
        /// ones.
        /// </summary>
        private bool m_isAppend;

        /// <summary>
        /// Used only by non-US companies. "NotApplicable" and "TaxExcluded" must match exactly; any
        /// other non-null text, for example "taxexcluded" in lower case, is sent as TaxInclusive.
        /// </summary>
        public string GlobalTaxCalculation
        {
            get { return m_GlobalTaxCalculation; }
            set { m_GlobalTaxCalculation = value; }
        }

        /// <summary>
        /// A null value leaves the request's location type alone: unset in Create, or whatever
        /// PreviousData held in Update append mode.
        /// </summary>
        public string TransactionLocationType
        {
            get { return m_TransactionLocationType; }
            set { m_TransactionLocationType = value; }
        }

        /// <summary>
        /// Applied only when non-null, so in Update append mode a null keeps the number already on
        /// PreviousData.
        /// </summary>
        public string DocNumber
        {
            get { return m_DocNumber; }
            set { m_DocNumber = value; }
        }


        /// <summary>
        /// Copied without a null check in both builders, so a null note here is written onto the
        /// request as null.
        /// </summary>
        public string PrivateNote
        {
            get { return m_PrivateNote; }
            set { m_PrivateNote = value; }
        }

        /// <summary>
        /// Text that Convert.ToDateTime cannot parse is swallowed by an empty catch.
        /// TxnDateSpecified then stays false and this value contributes no date.
        /// </summary>
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

      
        public Collection<OnlineEntities.DepartmentRef> DepartmentRef
        {
            get { return m_DepartmentRef; }
            set { m_DepartmentRef = value; }
        }

        /// <summary>
        /// Iterated without a null check. The first entry fills the Line objects created up front,
        /// and each later entry gets fresh ones.
        /// </summary>
        public Collection<OnlineEntities.Line> Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }

        /// <summary>
        /// When the collection is non-null, the US path attaches a TxnTaxDetail to the request even
        /// if no entry has a name.
        /// </summary>
        public Collection<OnlineEntities.TxnTaxCodeRef> TxnTaxCodeRef
        {
            get { return m_TxnTaxCodeRef; }
            set { m_TxnTaxCodeRef = value; }
        }

        /// <summary>
        /// Resolved by name to a vendor Id after all lines are built. A name with no match is sent
        /// with an empty Value.
        /// </summary>
        public Collection<OnlineEntities.VendorRef> VendorRef
        {
            get { return m_VendorRef; }
            set { m_VendorRef = value; }
        }
     
        /// <summary>
        /// Each accepted name goes through QBOGetAccountDetails, whose returned name and Value are
        /// copied onto the request's APAccountRef.
        /// </summary>
        public Collection<OnlineEntities.APAccountRef> APAccountRef
        {
            get { return m_APAccountRef; }
            set { m_APAccountRef = value; }
        }
       
        public string TotalAmt
        {
            get { return m_TotalAmt; }
            set { m_TotalAmt = value; }
        }

        
        /// <summary>
        /// In Update, true requires a non-null PreviousData with a Line array. In Create it only
        /// sets sparse on the new request.
        /// </summary>
        public bool isAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }
        /// <summary>
        /// Grows lines to linecount and puts line in the last slot, then returns the resulting
        /// array. Array.Resize replaces only this method's copy of the reference, so callers must
        /// use the return value. When the length already equals linecount, the same array comes
        /// back with slot linecount - 1 overwritten. Example: a two-element array with linecount 3
        /// becomes a new three-element array whose third slot holds line. Both builders pass a line
        /// already stored in that slot, so for them the call mainly hands back an array of the
        /// right length.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            // linecount must be at least 1. With 0, the index linecount - 1 below is out of range
            // and the call throws.
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }
        /// <summary>
        /// Builds a new VendorCredit from coll and adds it through the DataService, returning true
        /// when the shared getError is empty afterwards. The steps run in a fixed order: header
        /// fields, then lines together with per-tax-code totals, the US transaction tax code,
        /// vendor and AP account, and last the non-US tax summary, which depends on those totals.
        /// Each lookup keeps the last match it returns. A name with no match is generally sent with
        /// an empty Value rather than rejected.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> CreateQBOVendorCredit(OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry coll)
        {
            // flag_online separates the first input line, which fills the Line objects created
            // below, from each later line, which gets new objects.
            bool flag_online = false;
            // linecount is the 1-based slot of the line being built and also the length
            // lines_online must reach. It starts at 1 and grows by one for each later input line.
            int linecount = 1;

            // Create a ServiceContext with Auth tokens and realmId
            ServiceContext serviceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();
            
            // Create a DataService
            DataService dataService = new DataService(serviceContext);
            // addedvendorCredit is the request built up here. vendorCreditAdded receives the
            // service's reply and is still null if Add is never reached.
            VendorCredit addedvendorCredit = new VendorCredit();
            VendorCredit vendorCreditAdded = null;
            OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry vendorCredit = new OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry();
            vendorCredit = (OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)coll;

            // These three objects are used only by the first input line. The later-line branch
            // replaces them with new instances before filling them, so each QuickBooks Line gets
            // its own detail object.
            ItemBasedExpenseLineDetail ItemBasedExpenseLineDetail = new ItemBasedExpenseLineDetail();
            AccountBasedExpenseLineDetail AccountBasedExpenseLineDetail = new AccountBasedExpenseLineDetail();
            Line Line = new Line();
            // Lines sent on the request. It starts with exactly one slot for the first input line.
            Line[] lines_online = new Line[linecount];

            // Scratch values for the net-amount calculation, reset before each use: the rate name
            // found through a tax code, and that rate's percentage as text.
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;

            // Three parallel arrays, one slot per tax code: the name, the running net amount
            // booked under it, and the running gross amount as typed. array_count says how many
            // slots are in use. The arrays start with one slot and are resized together whenever a
            // new code appears, so their lengths stay equal. taxFlag holds the outcome of the
            // latest search, false meaning a match.
            bool taxFlag = true;
            string[] Array_taxcodeName = new string[1];
            decimal[] Array_taxAmount = new decimal[1];
            decimal[] Array_AmountWithTax = new decimal[1];

            // Rate reference and rate name read while building the non-US tax summary. They are
            // declared here, outside the summary loop, so they keep their values from one tax code
            // to the next.
            string GSTtaxRateRefName = string.Empty;
            ReferenceType GstRef = new ReferenceType();
            int array_count = 0;

            // Separate counter and array for the tax summary lines. They start empty and grow by
            // one for each accumulated tax code that the lookup finds.
            int linecount1 = 0;
            Line[] lines_online1 = new Line[linecount1];
            // Everything up to the Add call runs inside this try. An IdsException or WebException
            // from any lookup, or from Add itself, ends the build and is turned into getError text
            // below.
            try
            {
                // In Create the append flag only marks the request sparse; no earlier lines are
                // read and sparseSpecified is left as is.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).isAppend)
                {
                    addedvendorCredit.sparse = true;
                }
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DocNumber != null)
                {
                    addedvendorCredit.DocNumber = ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DocNumber;
                }
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnDate != null)
                {
                    // Convert.ToDateTime follows the current culture. On any failure the empty
                    // catch leaves TxnDate unset instead of stopping the import.
                    try
                    {
                        addedvendorCredit.TxnDate = System.Convert.ToDateTime(((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnDate);
                        addedvendorCredit.TxnDateSpecified = true;
                    }

                    catch
                    {
                    }
                }

                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DepartmentRef!=null)
                {
                    foreach (OnlineEntities.DepartmentRef DepartmentRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DepartmentRef)
                    {
                        string Vendorvalue = string.Empty;
                        if (DepartmentRef.Name != null)
                        {
                            var Department = await DataProcessingBlocks.CommonUtilities.GetDepartmentExistsInOnlineQBO(((OnlineEntities.DepartmentRef)DepartmentRef).Name.Trim());
                            foreach (Department dt in Department)
                            {
                                Vendorvalue = dt.Id;
                            }
                            ((PurchaseByVendor)addedvendorCredit).VendorRef = new ReferenceType()
                            {
                                name = DepartmentRef.Name,
                                Value = Vendorvalue
                            };
                        }
                    }
                }
                ((Transaction)addedvendorCredit).PrivateNote = ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).PrivateNote;
                
                // The shared mapper is tried first. Only an empty mapping result makes the raw
                // input text go out unchanged.
                if (vendorCredit.TransactionLocationType != null)
                {
                    string TransactionLocationType = DataProcessingBlocks.CommonUtilities.GetTransactionLocationValueForQBO(vendorCredit.TransactionLocationType);
                    if(TransactionLocationType !=string.Empty)
                    {
                        addedvendorCredit.TransactionLocationType = TransactionLocationType;
                    }
                    else
                    {
                        addedvendorCredit.TransactionLocationType = vendorCredit.TransactionLocationType;
                    }
                }
                //For Country version other than US
                if (vendorCredit.GlobalTaxCalculation != null && DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                {
                    // The comparison is exact and case-sensitive against the enum names. US
                    // companies skip this whole block, so their new requests carry no
                    // GlobalTaxCalculation.
                    if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.NotApplicable.ToString())
                    {
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.NotApplicable;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                    else if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                    {
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.TaxExcluded;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                    else
                    {
                        // Fallback: every non-null value that is neither of the two names above,
                        // including other casings or misspellings, is sent as TaxInclusive.
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.TaxInclusive;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                }

                

                    // Walks the input lines in order. The first pass takes the flag_online ==
                    // false branch and every later pass takes the else branch. Each pass ends by
                    // reassigning addedvendorCredit.Line, so after the loop the request holds one
                    // Line per input line; three input lines, for example, give an array of length
                    // 3.
                    foreach (OnlineEntities.Line line in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).Line)
                {
                    // The flag is set on entry, so this branch runs exactly once, even when the
                    // first input line has no details at all.
                    if (flag_online != true)
                    {
                        flag_online = true;
                        // Item details: the input line's LineDescription becomes the Line
                        // description. When one input line carries several item detail entries,
                        // they all write into the same Line and the same
                        // ItemBasedExpenseLineDetail, so single-valued fields end with the last
                        // entry's values.
                        if (line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            Line.Description = line.LineDescription;
                            foreach (OnlineEntities.ItemBasedExpenseLineDetail ItemBasedExp in line.ItemBasedExpenseLineDetail)
                            {
                                // DetailType tells QuickBooks which kind of detail AnyIntuitObject
                                // carries. The detail itself is attached at the end of this pass.
                                if (ItemBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                // Item resolution depends on two shared switches. With SKULookup
                                // off or newSKUItem on, the item is found by SKU (only when
                                // newSKUItem is on and a SKU exists) or else by Name, and the
                                // reference name is the text that was searched. With SKULookup on
                                // and newSKUItem off, GetSKUItemExistsInOnlineQBO is used instead,
                                // and the reference name becomes the match's FullyQualifiedName.
                                foreach (OnlineEntities.ItemRef i in ItemBasedExp.ItemRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    string QBvalue = string.Empty;
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true)
                                    {
                                        // newSKUItem takes priority. With it on and a SKU present,
                                        // the SKU text goes through the ordinary item lookup, not
                                        // the SKU lookup used in the else branch.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && i.SKU!=null)
                                        {
                                            // Each match overwrites Vendorvalue, so with several
                                            // items the last Id returned wins. With none, Value
                                            // stays empty while name still carries the SKU text.
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach(Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = i.SKU, Value = Vendorvalue };
                                        }
                                        else if (i.Name != null)
                                        {
                                            // Name path, reached when newSKUItem is off or the SKU
                                            // is null. If Name is null as well, ItemRef is not set
                                            // for this entry.
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType()
                                            {
                                                name = i.Name,
                                                Value = Vendorvalue
                                            };
                                        }
                                    }

                                    else
                                    {
                                        if (i.SKU != null)
                                        {
                                            // The reference name here comes from the match's
                                            // FullyQualifiedName, not from the SKU typed. With no
                                            // match both name and Value stay empty; a null SKU
                                            // leaves ItemRef unset.
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                Vendorvalue = item.Id;
                                                QBvalue = item.FullyQualifiedName;
                                            }
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = QBvalue, Value = Vendorvalue };
                                        }
                                    }
                                }
                                // Each named class is looked up and the last match's Id used. A
                                // name with no match still goes out, with an empty Value, and a
                                // later named entry replaces an earlier one.
                                foreach (OnlineEntities.ClassRef ClassRef in ItemBasedExp.ClassRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (ClassRef.Name != null)
                                    {
                                        // The class lookup takes the trimmed name, while the
                                        // reference keeps the untrimmed input name.
                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Customer references follow the same rule: trimmed name for the
                                // search, last Id for Value, untrimmed name on the reference, and
                                // the last named entry wins.
                                foreach (OnlineEntities.CustomerRef customerRef in ItemBasedExp.CustomerRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (customerRef.Name != null)
                                    {

                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // The line amount depends on region and the shared GrossNet
                                // switch. US: the input amount as is. Outside the US without
                                // GrossNet: also as is. Outside the US with GrossNet: rounded to
                                // two places and, under TaxExcluded, first divided by one plus the
                                // tax rate so Line.Amount holds the net part of a gross figure.
                                if (line.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(line.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        // GrossNet decides whether input amounts are treated as
                                        // gross figures to be rounded or reduced, or are taken
                                        // exactly as typed.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // The rate is found in two steps. Each named tax
                                                // code's purchase rate list gives a rate name (the
                                                // last TaxRateDetail of the last code wins), and
                                                // that rate name is then looked up for its RateValue
                                                // percentage. Resetting both values first stops a
                                                // rate from an earlier line leaking into this one.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selectedTax amount type)
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in ItemBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if (TaxDetails != null && TaxDetails.Count > 0)
                                                        {
                                                            foreach (TaxCode item in TaxDetails)
                                                            {
                                                                foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = asa.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Looks up the rate found above. If nothing matches,
                                                // ratevalue stays empty and the amount below is only
                                                // rounded.
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Net = gross / (1 + rate / 100), rounded to two
                                                    // places with midpoints away from zero. Example:
                                                    // 110.00 at 10 gives 110 / 1.10 = 100.00; 100.00 at
                                                    // 15 gives 86.9565..., which rounds to 86.96. The
                                                    // gross input is kept separately for the tax totals.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                // Tax-inclusive or not-applicable under GrossNet:
                                                // the amount is only rounded. Example: 12.345
                                                // becomes 12.35, since midpoints round away from
                                                // zero.
                                                Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet the amount is taken unrounded, so
                                            // the net and gross totals later recorded for this
                                            // line are equal and yield no tax.
                                            Line.Amount = Convert.ToDecimal(line.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                if (ItemBasedExp.UnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        // US unit prices keep up to seven decimal places;
                                        // decimal.Round without a mode rounds midpoints to even.
                                        // ItemElementName tells the serializer which choice the
                                        // AnyIntuitObject value stands for, here a unit price.
                                        ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                        ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        // Outside the US, GrossNet chooses between deriving the
                                        // price from the net amount and copying the typed price at
                                        // two places. Without GrossNet the typed price keeps seven
                                        // places.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                //For calculate with selected Tax amount type
                                                if (ItemBasedExp.Qty != null)
                                                {
                                                    // Under TaxExcluded the typed UnitPrice is ignored
                                                    // and the price is Line.Amount / Qty, rounded to two
                                                    // places with midpoints to even. Example: net 100.00
                                                    // over quantity 3 gives 33.33. This relies on the
                                                    // amount block above having run first; a missing
                                                    // LineAmount leaves Line.Amount at 0 and the price
                                                    // 0. Without a Qty no price is set, and a Qty of
                                                    // zero makes the division throw.
                                                    ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round((Line.Amount / (Convert.ToDecimal(ItemBasedExp.Qty))), 2);
                                                    ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            //For calculate with selected Tax amount type
                                            else
                                            {
                                                // Other calculation modes under GrossNet keep the
                                                // typed price, cut to two decimal places.
                                                ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 2);
                                                ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        //For once Tax Inclusive selected, not calculate with selectedTax
                                        else
                                        {
                                            // Without GrossNet the typed price keeps seven decimal
                                            // places, matching the US rule.
                                            ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                            ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }
                                if (ItemBasedExp.Qty != null)
                                {
                                    // QtySpecified must be true or the serializer leaves Qty out
                                    // of the request; the quantity is set whether or not a price
                                    // was derived from it.
                                    ItemBasedExpenseLineDetail.Qty = System.Convert.ToDecimal(ItemBasedExp.Qty);
                                    ItemBasedExpenseLineDetail.QtySpecified = true;
                                }
                                // Each named tax code sets the line's TaxCodeRef, with the last
                                // one winning. Outside the US it also adds this line's amounts to
                                // the per-code totals used later for the summary. In the US only
                                // the literal codes "TAX" and "NON" get a Value, and any other
                                // name is sent with an empty Value.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in ItemBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string QBvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                QBvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                QBvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {

                                            // The first code seen fills slot 0, which was
                                            // allocated up front. This line's net amount
                                            // (Line.Amount) and gross amount (the input
                                            // LineAmount) start that code's totals.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(line.LineAmount);
                                            }
                                            else
                                            {
                                                // Linear search of the used slots. On a hit the loop
                                                // breaks with i at that slot and taxFlag false; on a
                                                // miss it runs out with taxFlag true and i equal to
                                                // array_count.
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // Matched code: add to its totals. Example: GST
                                                // already at net 100 and gross 110, plus a line of
                                                // net 50 and gross 55, ends at net 150 and gross
                                                // 165, giving a tax of 15 in the summary.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(line.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // New code: the three arrays grow by one together so
                                                    // they keep the same length, and the new last slot
                                                    // starts with this line's amounts.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(line.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The tax code's Id from the last match becomes the
                                            // reference Value. The name sent is still the
                                            // untrimmed input text.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                QBvalue = item.Id;
                                            }
                                        }
                                        ItemBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                if (ItemBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    // The billable status must match an enum name exactly. Any
                                    // other value, null included, leaves BillableStatusSpecified
                                    // false, so no status is sent.
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                // The detail is attached and the Line stored on every pass over an
                                // item entry. Because the objects are shared, the result is still
                                // a single Line for this input line.
                                Line.AnyIntuitObject = ItemBasedExpenseLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Account details are applied after item details to the same Line object.
                        // When an input line has both, the account pass overwrites DetailType and
                        // AnyIntuitObject, so only the account detail is sent for that Line.
                        if (line.AccountBasedExpenseLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.AccountBasedExpenseLineDetail AccountBasedExp in line.AccountBasedExpenseLineDetail)
                            {
                                if (AccountBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                // The account description replaces the LineDescription set in the
                                // item branch only when it is non-null.
                                if (AccountBasedExp.Description!=null)
                                {
                                    Line.Description = AccountBasedExp.Description;
                                }
                                // Same amount rules as item lines, applied to AccountAmount. Under
                                // TaxExcluded the rate here comes from this account detail's own
                                // TaxCodeRef list.
                                if (AccountBasedExp.AccountAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // As for item lines, the rate name is taken from the
                                                // last TaxRateDetail of the last named code, then
                                                // looked up for its percentage.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selected Tax amount type
                                                QueryService<TaxCode> queryService = new QueryService<TaxCode>(serviceContext);
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in AccountBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if (TaxDetails != null&&TaxDetails.Count>0)
                                                        {
                                                            foreach (TaxCode item in TaxDetails)
                                                            {
                                                                foreach(var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = asa.TaxRateRef.name;
                                                                }                                                                
                                                            }
                                                        }
                                                    }
                                                }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                               
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: AccountAmount 230.00 at a 15 percent rate
                                                    // gives 230 / 1.15 = 200.00. The 30.00 difference
                                                    // later becomes this code's share of tax in the
                                                    // summary.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }

                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet the account amount goes out exactly
                                            // as typed, so this line adds equal net and gross to
                                            // its tax code.
                                            Line.Amount = Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                // Class references on account lines resolve as on item lines:
                                // trimmed name searched, last Id used, last named entry kept.
                                foreach (OnlineEntities.ClassRef ClassRef in AccountBasedExp.ClassRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (ClassRef.Name != null)
                                    {
                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Customer references on account lines are read from the
                                // lower-case customerRef collection of the account detail, with
                                // the same lookup rules as item lines.
                                foreach (OnlineEntities.CustomerRef customerRef in AccountBasedExp.customerRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (customerRef.Name != null)
                                    {

                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Account names go through QBOGetAccountDetails, and both name and
                                // Value are copied from the ReferenceType it returns. Null or
                                // empty names are skipped, and the last accepted entry sets the
                                // AccountRef.
                                foreach (OnlineEntities.AccountRef AccountRef in AccountBasedExp.AccountRef)
                                {
                                    if (AccountRef.Name != null&&AccountRef.Name!=string.Empty&&AccountRef.Name!="")
                                    {
                                        ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(AccountRef.Name);
                                        AccountBasedExpenseLineDetail.AccountRef = new ReferenceType()
                                        {
                                            name = AccountRefvalue.name,
                                            Value = AccountRefvalue.Value
                                        };
                                    }
                                }
                                // Account-line tax codes use the same rules as item lines: "TAX"
                                // and "NON" in the US, a looked-up Id and running totals
                                // elsewhere.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in AccountBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string QBvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                QBvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                QBvalue = "NON";
                                            }
                                        }
                                            //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {

                                            // For account lines the gross figure recorded is
                                            // AccountAmount, paired with the net Line.Amount
                                            // computed from it above.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            }
                                            else
                                            {
                                                // The slot search works as for item lines, leaving i
                                                // at the matching slot when taxFlag ends false.
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // Adds this account line's net and gross to the
                                                // matching code. Example: net 200 and gross 230
                                                // added to net 100 and gross 115 give net 300 and
                                                // gross 345.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A code not seen before gets a new last slot in all
                                                    // three arrays.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // Only the Id of the last matching tax code is kept as
                                            // the reference Value.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                QBvalue = item.Id;
                                            }
                                        }
                                        AccountBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Account billable status follows the item rule: an exact enum
                                // name or nothing is sent.
                                if (AccountBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                // The account detail replaces any item detail on this Line, and
                                // the Line goes into the first slot.
                                Line.AnyIntuitObject = AccountBasedExpenseLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        (addedvendorCredit).Line = AddLine(lines_online, Line, linecount);

                    }
                    else if (flag_online == true)
                    {
                        // New Line and detail objects stop this line from sharing state with the
                        // one stored before it. linecount grows first so it names this line's
                        // 1-based slot; the third input line, for example, uses linecount 3 and
                        // slot 2.
                        Line = new Line();
                        ItemBasedExpenseLineDetail = new ItemBasedExpenseLineDetail();
                        AccountBasedExpenseLineDetail = new AccountBasedExpenseLineDetail();
                        linecount = linecount + 1;

                        // Item details for later lines follow the same rules as the first line,
                        // writing into the new objects just created.
                        if (line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            Line.Description = line.LineDescription;
                            foreach (OnlineEntities.ItemBasedExpenseLineDetail ItemBasedExp in line.ItemBasedExpenseLineDetail)
                            {
                                if (ItemBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                // Item resolution repeats the two-switch rule. In this branch
                                // QBvalue holds the Id and Vendorvalue the qualified name, the
                                // reverse of the first-line branch.
                                foreach (OnlineEntities.ItemRef i in ItemBasedExp.ItemRef)
                                {
                                    string QBvalue = string.Empty;
                                    string Vendorvalue = string.Empty;
                                    // SKULookup off or newSKUItem on selects the ordinary item
                                    // lookup, by SKU when newSKUItem is on and a SKU exists,
                                    // otherwise by Name.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && i.SKU != null)
                                        {
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                QBvalue = item.Id;
                                            }
                                            // The reference name is the SKU text and Value the
                                            // last matching Id, or empty when nothing matches.
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = i.SKU, Value = QBvalue };
                                        }
                                        else
                                        {
                                            if (i.Name != null)
                                            {
                                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());
                                                foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                                {
                                                    QBvalue = item.Id;
                                                }
                                                ItemBasedExpenseLineDetail.ItemRef = new ReferenceType()
                                                {
                                                    name = i.Name,
                                                    Value = QBvalue
                                                };
                                            }
                                        }
                                    }

                                    else
                                    {
                                        // Only a SKU is searched in this path; a null SKU leaves
                                        // ItemRef unset.
                                        if (i.SKU != null)
                                        {
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                QBvalue = item.Id;
                                                Vendorvalue = item.FullyQualifiedName;
                                            }
                                            // The FullyQualifiedName of the last match becomes the
                                            // reference name, and its Id the Value.
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = Vendorvalue, Value = QBvalue };
                                        }
                                    }
                                }
                                // Class lookup for later item lines: the last match's Id, empty
                                // when nothing matches, with the untrimmed input name on the
                                // reference.
                                foreach (OnlineEntities.ClassRef ClassRef in ItemBasedExp.ClassRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    if (ClassRef.Name != null)
                                    {
                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Customer lookup for later item lines, with the same last-match
                                // and empty-Value rules.
                                foreach (OnlineEntities.CustomerRef customerRef in ItemBasedExp.CustomerRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    if (customerRef.Name != null)
                                    {

                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Amount rules for later item lines are the same as for the first
                                // line: unchanged in the US or without GrossNet, rounded or
                                // reduced to net under GrossNet.
                                if (line.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(line.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Clearing the rate name and value here keeps the
                                                // rate found for the previous line from being reused
                                                // for this one.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selectedTax amount type)
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in ItemBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if (TaxDetails != null && TaxDetails.Count > 0)
                                                        {
                                                            foreach (TaxCode item in TaxDetails)
                                                            {
                                                                foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = asa.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: LineAmount 57.50 at a 15 percent rate
                                                    // gives 57.50 / 1.15 = 50.00, leaving 7.50 of tax
                                                    // for this line's code.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            Line.Amount = Convert.ToDecimal(line.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                // Unit price rules for later lines match the first line; the
                                // derived price again depends on the amount just computed.
                                if (ItemBasedExp.UnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                        ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                //For calculate with selected Tax amount type
                                                if (ItemBasedExp.Qty != null)
                                                {
                                                    // Example: net 86.96 over quantity 2 gives 43.48. A
                                                    // Qty of zero makes this division throw.
                                                    ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round((Line.Amount / (Convert.ToDecimal(ItemBasedExp.Qty))), 2);
                                                    ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            //For calculate with selected Tax amount type
                                            else
                                            {
                                                ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 2);
                                                ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        //For once Tax Inclusive selected, not calculate with selectedTax
                                        else
                                        {
                                            ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                            ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }
                                // Quantity is copied as typed, independent of which price rule
                                // applied.
                                if (ItemBasedExp.Qty != null)
                                {
                                    ItemBasedExpenseLineDetail.Qty = System.Convert.ToDecimal(ItemBasedExp.Qty);
                                    ItemBasedExpenseLineDetail.QtySpecified = true;
                                }
                                // Later item lines add to the same tax totals as the first, so
                                // several lines with one code combine into one summary entry.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in ItemBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string Vendorvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                Vendorvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                Vendorvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            // This branch fills slot 0 only when no earlier line
                                            // recorded a non-US tax code.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(line.LineAmount);
                                            }
                                            else
                                            {
                                                // Search for an existing slot; after the loop, i is
                                                // the matching slot when taxFlag is false.
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // The inner name check repeats the match already
                                                // confirmed, so it holds whenever taxFlag is false.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(line.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // Growing all three arrays together keeps index i
                                                    // pointing at the same code in each.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(line.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The tax code Id is looked up by trimmed name; an
                                            // empty result leaves Value empty.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                        }
                                        ItemBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Billable status for later item lines is sent only for an exact
                                // enum name.
                                if (ItemBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                Line.AnyIntuitObject = ItemBasedExpenseLineDetail;
                                // The array is grown before storing because slot linecount - 1
                                // does not exist yet for a later line. Growing to the same size
                                // again for another entry of this line leaves the array unchanged.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Account details for later lines again come after item details and
                        // overwrite DetailType and AnyIntuitObject when both exist.
                        if (line.AccountBasedExpenseLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.AccountBasedExpenseLineDetail AccountBasedExp in line.AccountBasedExpenseLineDetail)
                            {
                                if (AccountBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (AccountBasedExp.Description != null)
                                {
                                    // An account description replaces the item description only
                                    // when it is non-null.
                                    Line.Description = AccountBasedExp.Description;
                                }
                                // Later account amounts follow the first-line account rules, using
                                // AccountAmount as the gross figure.
                                if (AccountBasedExp.AccountAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selected Tax amount type
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in AccountBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if (TaxDetails != null && TaxDetails.Count > 0)
                                                        {
                                                            foreach (TaxCode item in TaxDetails)
                                                            {
                                                                foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = asa.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: AccountAmount 105.00 at a 5 percent rate
                                                    // gives 105 / 1.05 = 100.00.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }

                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet the account amount is sent
                                            // unrounded.
                                            Line.Amount = Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                foreach (OnlineEntities.ClassRef ClassRef in AccountBasedExp.ClassRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                    if (ClassRef.Name != null)
                                    {
                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                foreach (OnlineEntities.CustomerRef customerRef in AccountBasedExp.customerRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                    if (customerRef.Name != null)
                                    {
                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Account names resolve through QBOGetAccountDetails; null or
                                // empty names are skipped.
                                foreach (OnlineEntities.AccountRef AccountRef in AccountBasedExp.AccountRef)
                                {
                                    if (AccountRef.Name != null && AccountRef.Name != string.Empty && AccountRef.Name != "")
                                    {
                                        ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(AccountRef.Name);
                                        AccountBasedExpenseLineDetail.AccountRef = new ReferenceType()
                                        {
                                            name = AccountRefvalue.name,
                                            Value = AccountRefvalue.Value
                                        };
                                    }
                                }
                                // Later account-line tax codes set TaxCodeRef and, outside the US,
                                // feed the running totals.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in AccountBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string Vendorvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                Vendorvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                Vendorvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {

                                            // Slot 0 is filled only if no earlier line recorded a
                                            // code.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            }
                                            else
                                            {
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // A match adds this line's net Line.Amount and gross
                                                // AccountAmount to the existing slot.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // An unmatched code gets a new last slot in all
                                                    // three arrays.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The tax code Id comes from the last match of the
                                            // trimmed-name lookup.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                        }
                                        AccountBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Account billable status is sent only for an exact enum name.
                                if (AccountBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                Line.AnyIntuitObject = AccountBasedExpenseLineDetail;
                                // Grows lines_online to this line's slot before storing, as in the
                                // item branch.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        (addedvendorCredit).Line = AddLine(lines_online, Line, linecount);
                    }
                }

                // US only: the transaction tax code is looked up by name and put on a
                // TxnTaxDetail. Each named entry overwrites TxnTaxCodeRef, so the last one is
                // sent. Entries with a null name, or whose lookup returns null, add nothing, yet
                // the TxnTaxDetail is still attached.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                {
                    if (vendorCredit.TxnTaxCodeRef != null)
                    {
                        TxnTaxDetail txnTaxDetail = new TxnTaxDetail();

                        foreach (OnlineEntities.TxnTaxCodeRef taxcoderef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnTaxCodeRef)
                        {
                            Intuit.Ipp.Data.TaxCode taxCode = new Intuit.Ipp.Data.TaxCode();
                            taxCode.Name = taxcoderef.Name;
                            string Vendorvalue = string.Empty;
                            string QBName = string.Empty;
                            QBName = taxCode.Name;
                            // The lookup uses the trimmed name while the reference keeps the
                            // untrimmed name; a null lookup result leaves this entry out.
                            if (taxCode.Name != null)
                            {
                                var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCode.Name.Trim());
                                if (Taxdetails_list != null)
                                {
                                    foreach (TaxCode item in Taxdetails_list)
                                    {
                                        Vendorvalue = item.Id;
                                    }
                                    txnTaxDetail.TxnTaxCodeRef = new ReferenceType()
                                    {
                                        name = QBName,
                                        Value = Vendorvalue
                                    };
                                }
                            }
                        }
                        if (txnTaxDetail != null)
                        {
                            ((Transaction)addedvendorCredit).TxnTaxDetail = txnTaxDetail;
                        }
                    }
                }
                // The vendor is resolved after the lines. The last matching vendor Id is used, and
                // a name with no match is sent with an empty Value.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).VendorRef != null)
                {
                    foreach (OnlineEntities.VendorRef vendorRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).VendorRef)
                    {
                        string Vendorvalue = string.Empty;
                        if (vendorRef.Name != null)
                        {
                            var Vendors = await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(vendorRef.Name.Trim());
                            foreach (Vendor vendor in Vendors)
                            {
                                Vendorvalue = vendor.Id;
                            }
                            ((PurchaseByVendor)addedvendorCredit).VendorRef = new ReferenceType()
                            {
                                name = vendorRef.Name,
                                Value = Vendorvalue
                            };
                        }
                    }
                }
                // The AP account uses the same account lookup as expense lines, so its name and
                // Value come from what QBOGetAccountDetails returns.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).APAccountRef != null)
                {
                    foreach (OnlineEntities.APAccountRef APAccountRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).APAccountRef)
                    {
                       
                        // Null and empty names are skipped, leaving the AP account unset or as
                        // last set.
                        if (APAccountRef.Name != null && APAccountRef.Name != string.Empty && APAccountRef.Name != "")
                        {
                            ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(APAccountRef.Name);
                            ((PurchaseByVendor)addedvendorCredit).APAccountRef = new ReferenceType()
                            {
                                name = AccountRefvalue.name,
                                Value = AccountRefvalue.Value
                            };
                        }
                    }
                }

                //For Country version other than US
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US" && DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                {
                    //Calculate and set master tax for vendor credit
                    if (((PurchaseByVendor)addedvendorCredit).GlobalTaxCalculation.ToString() == GlobalTaxCalculationEnum.TaxExcluded.ToString() && (vendorCredit).GlobalTaxCalculation != null)
                    {
                        // TotalTax starts at zero and sums the unrounded gross-minus-net
                        // differences, and only the final sum is rounded. It can therefore differ
                        // by a cent from the sum of the rounded tax lines: two differences of
                        // 0.005 each round to 0.01 per line, 0.02 across lines, while the total
                        // 0.010 stays 0.01.
                        Decimal TotalTax = new Decimal();
                        Intuit.Ipp.Data.Line taxLine = new Intuit.Ipp.Data.Line();
                        TxnTaxDetail txnTaxDetail = new TxnTaxDetail();
                        TaxLineDetail taxLineDetail = new TaxLineDetail();
                        // One summary line per accumulated tax code. Codes the lookup does not
                        // find are skipped and add nothing to TotalTax.
                        for (int i = 0; i < array_count; i++)
                        {
                            string taxcoderef = string.Empty;
                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO((Array_taxcodeName[i]).ToString().Trim());
                            // An empty lookup result skips the code; the summary line and detail
                            // objects are recreated only for found codes.
                            if (Taxdetails_list.Count != 0)
                            {
                                taxLine = new Intuit.Ipp.Data.Line();
                                taxLineDetail = new TaxLineDetail();

                                foreach (TaxCode item in Taxdetails_list)
                                {
                                    // The rate reference and its name come from the last
                                    // TaxRateDetail of the last matching code.
                                    if (item.PurchaseTaxRateList.TaxRateDetail != null)
                                    {
                                        foreach (TaxRateDetail item_list in item.PurchaseTaxRateList.TaxRateDetail)
                                        {
                                            GstRef = item_list.TaxRateRef;
                                            GSTtaxRateRefName = item_list.TaxRateRef.name;
                                        }
                                    }
                                }
                                // The summary line is typed as a tax line so QuickBooks reads its
                                // AnyIntuitObject as a TaxLineDetail.
                                taxLine.DetailType = LineDetailTypeEnum.TaxLineDetail;
                                taxLine.DetailTypeSpecified = true;

                                // PercentBased with TaxPercent marks the line as a percentage tax.
                                // TaxPercent holds the rate as stored, for example 10 for ten
                                // percent.
                                taxLineDetail.PercentBased = true;
                                taxLineDetail.PercentBasedSpecified = true;

                                taxLineDetail.TaxRateRef = GstRef;
                                string gsttax = string.Empty;
                                // The rate value comes from the last match of the rate-name
                                // lookup.
                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(GSTtaxRateRefName.Trim());
                                foreach (TaxRate item in TaxRateDetails)
                                {
                                    gsttax = item.RateValue.ToString();
                                }
                                decimal gstrate = Convert.ToDecimal(gsttax);
                                decimal gstrateValue = gstrate / 100;
                                // TaxPercent is the raw percentage, not the fraction.
                                taxLineDetail.TaxPercent = gstrate;
                                taxLineDetail.TaxPercentSpecified = true;

                                // Tax for the code = gross - net, rounded away from zero. Example:
                                // gross 165 and net 150 give a tax line of 15.00.
                                taxLine.Amount = Math.Round(Convert.ToDecimal(Array_AmountWithTax[i] - Array_taxAmount[i]), 2, MidpointRounding.AwayFromZero);
                                taxLine.AmountSpecified = true;

                                // The unrounded difference is added so rounding happens once, on
                                // the total.
                                TotalTax = TotalTax + Convert.ToDecimal(Array_AmountWithTax[i] - Array_taxAmount[i]);

                                // NetAmountTaxable carries the code's net total, such as 150.00 in
                                // the example above.
                                taxLineDetail.NetAmountTaxable = Math.Round(Convert.ToDecimal(Array_taxAmount[i]), 2, MidpointRounding.AwayFromZero);
                                taxLineDetail.NetAmountTaxableSpecified = true;


                                taxLine.AnyIntuitObject = taxLineDetail;
                                // linecount1 and lines_online1 grow together. AddLine then finds
                                // the array already at the right length and returns it with the
                                // line in place, and that array becomes TaxLine.
                                linecount1 = linecount1 + 1;
                                Array.Resize(ref lines_online1, linecount1);
                                lines_online1[linecount1 - 1] = taxLine;
                                // TaxLine is reassigned each iteration and ends with every found
                                // code's line.
                                txnTaxDetail.TaxLine = AddLine(lines_online1, taxLine, linecount1);
                            }
                        }
                        // TaxLine stays null only when no accumulated code was found. In that case
                        // no TxnTaxDetail is attached and TotalTax is not sent.
                        if (txnTaxDetail.TaxLine != null)
                        {
                            txnTaxDetail.TotalTax = Math.Round(TotalTax, 2, MidpointRounding.AwayFromZero);
                            txnTaxDetail.TotalTaxSpecified = true;
                           ((Transaction)addedvendorCredit).TxnTaxDetail = txnTaxDetail;
                        }
                    }
                }
                // Reset before sending, after the lines have used it, so a later call starts with
                // it off unless set again. Update does not reset it.
                DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem = false;
                vendorCreditAdded = new VendorCredit();
                // Add runs synchronously inside this async method. Its reply carries the Id,
                // SyncToken and domain read in the finally block.
                vendorCreditAdded = dataService.Add<VendorCredit>(addedvendorCredit);
            }
            catch (Intuit.Ipp.Exception.IdsException ex)
            {
                // An "Unauthorized-401" message marks the shared online-connection flag as
                // disconnected before the error text is stored.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                // getError receives the Detail of the first inner error when the inner exception
                // lists any, or else the exception message. Clearing it first ensures no older
                // text is kept.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ((Intuit.Ipp.Exception.IdsException)ex.InnerException).InnerExceptions[0].Detail.ToString() : ex.Message;
            }
            catch (System.Net.WebException)
            {
                // Network failures are reported with fixed text rather than the exception message.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Runs after success and after a caught failure. TxnId and SyncToken are copied
                // only when getError is empty and the reply's domain is "QBO".
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (vendorCreditAdded.domain == "QBO")
                    {
                        DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = vendorCreditAdded.Id;
                        DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = vendorCreditAdded.SyncToken;
                    }
                }
            }
            // The result follows the shared getError text as it stands after the call, not a local
            // flag; this method writes that text only in its catch blocks.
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
        /// Updates an existing vendor credit: VendorCreditId and syncToken name the record and the
        /// version being changed, and the body is built as in CreateQBOVendorCredit. In append mode
        /// the request starts from PreviousData, which must then be supplied, and new lines follow
        /// its stored ones; otherwise a fresh object carries only the fields set here. Returns true
        /// when getError is empty afterwards.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> UpdateQBOVendorCredit(OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry coll, string VendorCreditId, string syncToken, VendorCredit PreviousData = null)
        {
            // As in Create, flag_online marks whether the next input line is the first to be
            // written; append mode may set it before the loop.
            bool flag_online = false;
            int linecount = 1;
            // Stays null if Update is never reached.
            VendorCredit vendorCreditAdded = null;
            // The service context is awaited before the try, so a failure here is not turned into
            // getError text.
            ServiceContext serviceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();
            DataService dataService = new DataService(serviceContext);
            // Replaced by PreviousData in append mode; otherwise this empty object becomes a full
            // update body.
            VendorCredit addedvendorCredit = new VendorCredit();
            OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry vendorCredit = new OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry();
            vendorCredit = (OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)coll;

            // Used only by the first-line branch. Later lines, and every line in append mode with
            // stored lines, use new objects.
            Intuit.Ipp.Data.ItemBasedExpenseLineDetail ItemBasedExpenseLineDetail = new Intuit.Ipp.Data.ItemBasedExpenseLineDetail();
            Intuit.Ipp.Data.AccountBasedExpenseLineDetail AccountBasedExpenseLineDetail = new Intuit.Ipp.Data.AccountBasedExpenseLineDetail();
            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();
            Line[] lines_online = new Line[linecount];
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;
            // The same per-tax-code running totals as in Create. In append mode they count only
            // the new lines, not the stored ones.
            bool taxFlag = true;
            string[] Array_taxcodeName = new string[1];
            decimal[] Array_taxAmount = new decimal[1];
            decimal[] Array_AmountWithTax = new decimal[1];

            // Carried between iterations of the tax summary loop, as in Create.
            string GSTtaxRateRefName = string.Empty;
            ReferenceType GstRef = new ReferenceType();
            int array_count = 0;

            // Counter and array for summary tax lines, filled only in the non-US tax-excluded
            // case.
            int linecount1 = 0;
            Line[] lines_online1 = new Line[linecount1];
            // Lookups and the Update call run inside this try, so IdsException and WebException
            // become getError text.
            try
            {
                // Append mode edits PreviousData itself. sparse with sparseSpecified asks
                // QuickBooks Online to change only the fields sent.
                if (vendorCredit.isAppend)
                {
                    addedvendorCredit = PreviousData;
                    // With stored lines present, flag_online is set so even the first input line
                    // takes the later-line branch, and linecount starts at the stored count.
                    // Example: three stored lines plus two input lines give linecount 4 and then
                    // 5, and a five-line array. If there are no stored lines, the first input line
                    // takes the first-line branch as in Create.
                    if (addedvendorCredit.Line.Length != 0)
                    {
                        flag_online = true;
                        linecount = addedvendorCredit.Line.Length;
                        // lines_online now refers to the stored array itself. The later-line
                        // branch grows it before adding, and Array.Resize copies the stored lines
                        // into the larger array.
                        lines_online = addedvendorCredit.Line;
                       // Resizing to the current length does nothing, so the stored lines are
                       // untouched here.
                       Array.Resize(ref lines_online, linecount);
                    }
                    (addedvendorCredit).sparse = true;
                    (addedvendorCredit).sparseSpecified = true;
                }
                (addedvendorCredit).Id = VendorCreditId;
                ((IntuitEntity)(addedvendorCredit)).SyncToken = syncToken;

                // Id and SyncToken have just been set on both paths; QuickBooks Online uses
                // SyncToken to reject updates made against an older version.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DocNumber != null)
                {
                    (addedvendorCredit).DocNumber = ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DocNumber;
                }
                // A date that fails to parse leaves PreviousData's date in append mode, or no date
                // otherwise.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnDate != null)
                {
                    try
                    {
                        (addedvendorCredit).TxnDate = System.Convert.ToDateTime(((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnDate);
                        (addedvendorCredit).TxnDateSpecified = true;
                    }

                    catch
                    {
                    }
                }

                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DepartmentRef != null)
                {
                    foreach (OnlineEntities.DepartmentRef DepartmentRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).DepartmentRef)
                    {
                        string Vendorvalue = string.Empty;
                        if (DepartmentRef.Name != null)
                        {
                            var Department = await DataProcessingBlocks.CommonUtilities.GetDepartmentExistsInOnlineQBO(((OnlineEntities.DepartmentRef)DepartmentRef).Name.Trim());
                            foreach (Department dt in Department)
                            {
                                Vendorvalue = dt.Id;
                            }
                            ((PurchaseByVendor)addedvendorCredit).VendorRef = new ReferenceType()
                            {
                                name = DepartmentRef.Name,
                                Value = Vendorvalue
                            };
                        }
                    }
                }
                ((Transaction)addedvendorCredit).PrivateNote = ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).PrivateNote;

                // Location type is mapped as in Create; a null value keeps whatever the base
                // object held.
                if (vendorCredit.TransactionLocationType != null)
                {
                    string TransactionLocationType = DataProcessingBlocks.CommonUtilities.GetTransactionLocationValueForQBO(vendorCredit.TransactionLocationType);
                    if (TransactionLocationType != string.Empty)
                    {
                        addedvendorCredit.TransactionLocationType = TransactionLocationType;
                    }
                    else
                    {
                        addedvendorCredit.TransactionLocationType = vendorCredit.TransactionLocationType;
                    }
                }

                //For Country version other than US
                if (vendorCredit.GlobalTaxCalculation != null && DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                {
                    // Same exact-name mapping as in Create. In append mode a null input keeps
                    // PreviousData's setting.
                    if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.NotApplicable.ToString())
                    {
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.NotApplicable;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                    else if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                    {
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.TaxExcluded;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                    else
                    {
                        addedvendorCredit.GlobalTaxCalculation = GlobalTaxCalculationEnum.TaxInclusive;
                        addedvendorCredit.GlobalTaxCalculationSpecified = true;
                    }
                }

                   

                    // Input lines are walked in order. In append mode with stored lines, every
                    // pass takes the later-line branch and adds after the stored lines.
                    foreach (OnlineEntities.Line line in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).Line)
                {
                    // Runs only for the first input line when no stored lines exist.
                    if (flag_online != true)
                    {
                        flag_online = true;
                        // Item details on the first line share one Line and one detail object, so
                        // the last entry's values win.
                        if (line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            Line.Description = line.LineDescription;
                            foreach (OnlineEntities.ItemBasedExpenseLineDetail ItemBasedExp in line.ItemBasedExpenseLineDetail)
                            {
                                if (ItemBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                foreach (OnlineEntities.ItemRef i in ItemBasedExp.ItemRef)
                                {
                                    
                                        string Vendorvalue = string.Empty;
                                        string QBvalue = string.Empty;
                                        // Same two-switch item resolution as in Create: the
                                        // ordinary lookup by SKU or Name, or the SKU lookup that
                                        // sends the qualified name.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && i.SKU != null)
                                            {
                                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                                foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                                {
                                                    Vendorvalue = item.Id;
                                                }
                                                ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = i.SKU, Value = Vendorvalue };
                                            }
                                            else if (i.Name != null)
                                            {
                                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());
                                                foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                                {
                                                    Vendorvalue = item.Id;
                                                }
                                                ItemBasedExpenseLineDetail.ItemRef = new ReferenceType()
                                                {
                                                    name = i.Name,
                                                    Value = Vendorvalue
                                                };
                                            }
                                        }

                                        else
                                        {
                                            if (i.SKU != null)
                                            {
                                                // The reference takes the match's FullyQualifiedName
                                                // and Id; no match leaves both empty.
                                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(i.SKU.Trim());
                                                foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                                {
                                                    Vendorvalue = item.Id;
                                                    QBvalue = item.FullyQualifiedName;
                                                }
                                                ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = QBvalue, Value = Vendorvalue };
                                            }
                                        }
                }
                        // Class references resolve to the last matching Id, with the untrimmed
                        // name kept.
                        foreach (OnlineEntities.ClassRef ClassRef in ItemBasedExp.ClassRef)
                        {
                            string QBvalue = string.Empty;
                            if (ClassRef.Name != null)
                            {
                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                {
                                    QBvalue = item.Id;
                                }
                                ItemBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                {
                                    name = ClassRef.Name,
                                    Value = QBvalue
                                };
                            }
                        }
                        // Customer references resolve the same way, last match first.
                        foreach (OnlineEntities.CustomerRef customerRef in ItemBasedExp.CustomerRef)
                        {
                            string QBvalue = string.Empty;
                            if (customerRef.Name != null)
                            {

                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                {
                                    QBvalue = item.Id;
                                }
                                ItemBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                {
                                    name = customerRef.Name,
                                    Value = QBvalue
                                };
                            }
                        }
                        // First-line amount rules match Create: unchanged in the US or without
                        // GrossNet, rounded or reduced to net under GrossNet.
                        if (line.LineAmount != null)
                        {
                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                            {                               
                                Line.Amount = System.Convert.ToDecimal(line.LineAmount);
                                Line.AmountSpecified = true;
                            }
                            //For Country version other than US
                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                            {
                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                {
                                    string QBvalue = string.Empty;

                                    //Calculation code for Tax Exclusive
                                    if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                    {
                                        // Resetting the rate fields keeps an earlier rate from
                                        // applying when this line's codes give none.
                                        taxRateRefName = string.Empty;
                                        ratevalue = string.Empty;
                                        //For calculate with selectedTax amount type)
                                        foreach (OnlineEntities.TaxCodeRef TaxCodeRef in ItemBasedExp.TaxCodeRef)
                                        {
                                            if (TaxCodeRef.Name != null)
                                            {
                                                var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                if (TaxDetails != null && TaxDetails.Count>0)
                                                {
                                                    foreach (TaxCode item in TaxDetails)
                                                    {
                                                        foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                        {
                                                            taxRateRefName = asa.TaxRateRef.name;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                        if (TaxRateDetails != null)
                                        {
                                            foreach (TaxRate item in TaxRateDetails)
                                            {
                                                ratevalue = item.RateValue.ToString();
                                            }
                                        }
                                        if (ratevalue != string.Empty)
                                        {
                                            // Example: LineAmount 220.00 at a 10 percent rate
                                            // gives 220 / 1.10 = 200.00.
                                            Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                            Line.AmountSpecified = true;
                                        }
                                        else
                                        {
                                            Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                            Line.AmountSpecified = true;
                                        }

                                    }
                                    else
                                    {
                                        // Only rounding applies outside TaxExcluded: 9.995 becomes
                                        // 10.00.
                                        Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                        Line.AmountSpecified = true;
                                    }
                                }
                                else
                                {
                                    // Without GrossNet the input amount is sent unchanged.
                                    Line.Amount = Convert.ToDecimal(line.LineAmount);
                                    Line.AmountSpecified = true;
                                }
                            }
                        }
                        // Unit price rules match Create: seven places in the US or without
                        // GrossNet, and derived or two-place prices under GrossNet.
                        if (ItemBasedExp.UnitPrice != null)
                        {
                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                            {    
                                ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice),7);
                                ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                            }
                            //For Country version other than US
                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                            {
                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                {
                                    //Calculation code for Tax Exclusive
                                    if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                    {
                                        //For calculate with selected Tax amount type
                                        if (ItemBasedExp.Qty != null)
                                        {
                                            // Derived from the net amount computed above, so that
                                            // block must run first. Example: 200.00 over quantity
                                            // 8 gives 25.00; a zero Qty throws.
                                            ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round((Line.Amount / (Convert.ToDecimal(ItemBasedExp.Qty))), 2);
                                            ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                    //For calculate with selected Tax amount type
                                    else
                                    {
                                            // The typed price is kept but cut to two places.
                                            ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 2);
                                            ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                }
                                //For once Tax Inclusive selected, not calculate with selectedTax
                                else
                                {
                                    // Seven decimal places are kept when GrossNet is off.
                                    ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                    ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                }
                            }
                        }
                        // Quantity is copied whenever present, with QtySpecified so it is
                        // serialized.
                        if (ItemBasedExp.Qty != null)
                        {
                            ItemBasedExpenseLineDetail.Qty = System.Convert.ToDecimal(ItemBasedExp.Qty);
                            ItemBasedExpenseLineDetail.QtySpecified = true;
                        }
                        // Tax codes set TaxCodeRef and, outside the US, start or extend the
                        // running totals for the summary.
                        foreach (OnlineEntities.TaxCodeRef taxCoderef in ItemBasedExp.TaxCodeRef)
                        {
                            if (taxCoderef.Name != null)
                            {
                                string QBvalue = string.Empty;
                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                {
                                    if (taxCoderef.Name == "TAX")
                                    {
                                        QBvalue = "TAX";
                                    }
                                    else if (taxCoderef.Name == "NON")
                                    {
                                        QBvalue = "NON";
                                    }
                                }
                                //For Country version other than US
                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                {

                                    // No code recorded yet: slot 0 takes this line's net and
                                    // gross.
                                    if (array_count == 0)
                                    {
                                        Array_taxcodeName[0] = taxCoderef.Name;
                                        array_count = array_count + 1;
                                        Array_taxAmount[0] = Line.Amount;
                                        Array_AmountWithTax[0] = System.Convert.ToDecimal(line.LineAmount);
                                    }
                                    else
                                    {
                                        // After the search, i points at the matching slot whenever
                                        // taxFlag is false.
                                        int i;
                                        for (i = 0; i < array_count; i++)
                                        {
                                            if (taxCoderef.Name == Array_taxcodeName[i])
                                            {
                                                taxFlag = false;
                                                break;
                                            }
                                            else
                                            {
                                                taxFlag = true;
                                            }
                                        }
                                        // A match adds this line's amounts to that code's totals.
                                        if (!taxFlag)
                                        {
                                            if (taxCoderef.Name == Array_taxcodeName[i])
                                            {
                                                Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(line.LineAmount);
                                            }
                                        }
                                        else
                                        {
                                            // A new code appends a slot to all three arrays at
                                            // once.
                                            array_count = array_count + 1;
                                            Array.Resize(ref Array_taxcodeName, array_count);
                                            Array.Resize(ref Array_taxAmount, array_count);
                                            Array.Resize(ref Array_AmountWithTax, array_count);

                                            Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                            Array_taxAmount[array_count - 1] = Line.Amount;
                                            Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(line.LineAmount);
                                            taxFlag = false;
                                        }
                                    }
                                    // The reference Value is the Id of the last matching tax code.
                                    var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                    foreach (TaxCode item in Taxdetails_list)
                                    {
                                        QBvalue = item.Id;
                                    }
                                }
                                ItemBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                {
                                    name = taxCoderef.Name,
                                    Value = QBvalue
                                };
                            }
                        }
                        // Only an exact enum name sets a billable status.
                        if (ItemBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                        {
                            ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                            ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                        }
                        else if (ItemBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                        {
                            ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                            ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                        }
                        else if (ItemBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                        {
                            ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                            ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                        }
                        // Storing into slot linecount - 1 is safe here because this branch runs
                        // only while lines_online still has its first slot.
                        Line.AnyIntuitObject = ItemBasedExpenseLineDetail;
                        lines_online[linecount - 1] = Line;
                    }
                }
                // Account details come after item details and overwrite the Line's detail when
                // both are present.
                if (line.AccountBasedExpenseLineDetail.Count > 0)
                {
                    foreach (OnlineEntities.AccountBasedExpenseLineDetail AccountBasedExp in line.AccountBasedExpenseLineDetail)
                    {
                        if (AccountBasedExp != null)
                        {
                            Line.DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail;
                            Line.DetailTypeSpecified = true;
                        }

                                // A non-null account description replaces the item description.
                                if (AccountBasedExp.Description != null)
                                {
                                    Line.Description = AccountBasedExp.Description;
                                }
                                // Account amounts follow the item rules, using AccountAmount as
                                // the gross figure.
                                if (AccountBasedExp.AccountAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Rate fields are reset before reading this account
                                                // detail's own tax codes.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selectedTax amount type)
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in AccountBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if(TaxDetails!= null&&TaxDetails.Count>0)
                                                        {
                                                        foreach (TaxCode item in TaxDetails)
                                                        {
                                                            foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                            {
                                                                taxRateRefName = asa.TaxRateRef.name;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: 115.00 at a 15 percent rate gives 100.00
                                                    // net.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet the account amount is sent as
                                            // typed.
                                            Line.Amount = Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                // Class references for the first account line keep the last
                                // matching Id.
                                foreach (OnlineEntities.ClassRef ClassRef in AccountBasedExp.ClassRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (ClassRef.Name != null)
                                    {
                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Customer references come from the account detail's customerRef
                                // collection.
                                foreach (OnlineEntities.CustomerRef customerRef in AccountBasedExp.customerRef)
                                {
                                    string QBvalue = string.Empty;
                                    if (customerRef.Name != null)
                                    {

                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            QBvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Account names resolve through QBOGetAccountDetails; null or
                                // empty names are skipped.
                                foreach (OnlineEntities.AccountRef AccountRef in AccountBasedExp.AccountRef)
                                {
                                    if (AccountRef.Name != null && AccountRef.Name != string.Empty && AccountRef.Name != "")
                                    {
                                        ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(AccountRef.Name);
                                        AccountBasedExpenseLineDetail.AccountRef = new ReferenceType()
                                        {
                                            name = AccountRefvalue.name,
                                            Value = AccountRefvalue.Value
                                        };
                                    }
                                }
                                // Tax codes on the first account line set TaxCodeRef and feed the
                                // totals outside the US.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in AccountBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string QBvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                QBvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                QBvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {

                                            // Slot 0 starts with the net Line.Amount and the gross
                                            // AccountAmount.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            }
                                            else
                                            {
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // A matched code accumulates this account line's net
                                                // and gross.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A new code gets a new last slot in each array.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The last matching tax code Id becomes Value.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                QBvalue = item.Id;
                                            }
                                        }
                                        AccountBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = QBvalue
                                        };
                                    }
                                }
                                // Only an exact enum name sets the account billable status.
                                if (AccountBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                // The account detail and the Line go into the first slot.
                                Line.AnyIntuitObject = AccountBasedExpenseLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        (addedvendorCredit).Line = AddLine(lines_online, Line, linecount);
                    }
                    else if (flag_online == true)
                    {
                        // Fresh objects for each later line, or for every line when appending
                        // after stored lines; linecount then names the slot after the last one
                        // used.
                        Line = new Intuit.Ipp.Data.Line();
                        ItemBasedExpenseLineDetail = new Intuit.Ipp.Data.ItemBasedExpenseLineDetail();
                        AccountBasedExpenseLineDetail = new Intuit.Ipp.Data.AccountBasedExpenseLineDetail();
                        linecount = linecount + 1;

                        // Item details on a later line follow the same rules as on the first line.
                        if (line.ItemBasedExpenseLineDetail.Count > 0)
                        {
                            Line.Description = line.LineDescription;
                            foreach (OnlineEntities.ItemBasedExpenseLineDetail ItemBasedExp in line.ItemBasedExpenseLineDetail)
                            {
                                if (ItemBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                // Item references resolve by the SKULookup and newSKUItem
                                // switches, as in the first-line branch.
                                foreach (OnlineEntities.ItemRef i in ItemBasedExp.ItemRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    string QBvalue = string.Empty;
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup == false || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem == true && i.SKU!=null)
                                        {
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = i.SKU, Value = Vendorvalue };
                                        }
                                        else
                                        {
                                            if (i.Name != null)
                                            {
                                                var ItemsList = await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());
                                                foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                                {
                                                    Vendorvalue = item.Id;
                                                }
                                                ItemBasedExpenseLineDetail.ItemRef = new ReferenceType()
                                                {
                                                    name = i.Name,
                                                    Value = Vendorvalue
                                                };
                                            }
                                        }
                                    }

                                    else
                                    {
                                        if (i.SKU != null)
                                        {
                                            // The SKU lookup path sends the match's qualified name
                                            // with its Id.
                                            var ItemsList = await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Intuit.Ipp.Data.Item item in ItemsList)
                                            {
                                                Vendorvalue = item.Id;
                                                QBvalue = item.FullyQualifiedName;
                                            }
                                            ItemBasedExpenseLineDetail.ItemRef = new ReferenceType() { name = QBvalue, Value = Vendorvalue };
                                        }
                                    }
                                }
                                // Class lookup keeps the last matching Id, or empty when none
                                // match.
                                foreach (OnlineEntities.ClassRef ClassRef in ItemBasedExp.ClassRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    if (ClassRef.Name != null)
                                    {
                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Customer lookup keeps the last matching Id, or empty when none
                                // match.
                                foreach (OnlineEntities.CustomerRef customerRef in ItemBasedExp.CustomerRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    if (customerRef.Name != null)
                                    {

                                        var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        ItemBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Later-line amounts use the same region and GrossNet rules.
                                if (line.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(line.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Resetting the rate fields keeps each line's rate
                                                // independent of the lines before it.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selectedTax amount type)
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in ItemBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if(TaxDetails != null&& TaxDetails.Count>0)
                                                        {
                                                        foreach (TaxCode item in TaxDetails)
                                                        {
                                                            foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                            {
                                                                taxRateRefName = asa.TaxRateRef.name;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: 33.00 at a 10 percent rate gives 30.00
                                                    // net and 3.00 of tax.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(line.LineAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            Line.Amount = Convert.ToDecimal(line.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                // Later-line unit prices follow the same three-way rule.
                                if (ItemBasedExp.UnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                        ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                //For calculate with selected Tax amount type
                                                if (ItemBasedExp.Qty != null)
                                                {
                                                    // The price comes from the net amount over Qty.
                                                    // Example: 30.00 over 4 gives 7.50; a zero Qty
                                                    // throws.
                                                    ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round((Line.Amount / (Convert.ToDecimal(ItemBasedExp.Qty))), 2);
                                                    ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            //For calculate with selected Tax amount type
                                            else
                                            {
                                                ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 2);
                                                ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        //For once Tax Inclusive selected, not calculate with selectedTax
                                        else
                                        {
                                            ItemBasedExpenseLineDetail.AnyIntuitObject = (Decimal)decimal.Round(System.Convert.ToDecimal(ItemBasedExp.UnitPrice), 7);
                                            ItemBasedExpenseLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }
                                // The quantity is sent when present, independent of the price
                                // rule.
                                if (ItemBasedExp.Qty != null)
                                {
                                    ItemBasedExpenseLineDetail.Qty = System.Convert.ToDecimal(ItemBasedExp.Qty);
                                    ItemBasedExpenseLineDetail.QtySpecified = true;
                                }
                                // Later-line tax codes update TaxCodeRef and the running totals.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in ItemBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string Vendorvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                Vendorvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                Vendorvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {
                                            // Slot 0 is used only if no earlier line in this call
                                            // recorded a code.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(line.LineAmount);
                                            }
                                            else
                                            {
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // A match adds to the existing slot found by the
                                                // search.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(line.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A new code extends all three arrays by one.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(line.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The tax code Id comes from the last match.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                        }
                                        ItemBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // The billable status is sent only for an exact enum name.
                                if (ItemBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (ItemBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    ItemBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    ItemBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                Line.AnyIntuitObject = ItemBasedExpenseLineDetail;
                                // The array grows to this line's slot before the store; in append
                                // mode this is where the stored lines are copied forward.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Account details on a later line overwrite any item detail on the same
                        // Line.
                        if (line.AccountBasedExpenseLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.AccountBasedExpenseLineDetail AccountBasedExp in line.AccountBasedExpenseLineDetail)
                            {
                                if (AccountBasedExp != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.AccountBasedExpenseLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }

                                // A non-null account description replaces the item description.
                                if (AccountBasedExp.Description != null)
                                {
                                    Line.Description = AccountBasedExp.Description;
                                }
                                // Later account amounts use AccountAmount under the same rules.
                                if (AccountBasedExp.AccountAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    //For Country version other than US
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                                        {
                                            string QBvalue = string.Empty;

                                            //Calculation code for Tax Exclusive
                                            if (vendorCredit.GlobalTaxCalculation == GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                //For calculate with selectedTax amount type)
                                                foreach (OnlineEntities.TaxCodeRef TaxCodeRef in AccountBasedExp.TaxCodeRef)
                                                {
                                                    if (TaxCodeRef.Name != null)
                                                    {
                                                        var TaxDetails = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(TaxCodeRef.Name.Trim());
                                                        if(TaxDetails != null && TaxDetails.Count > 0)
                                                        {
                                                        foreach (TaxCode item in TaxDetails)
                                                        {
                                                            foreach (var asa in item.PurchaseTaxRateList.TaxRateDetail)
                                                            {
                                                                taxRateRefName = asa.TaxRateRef.name;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                                var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (TaxRateDetails != null)
                                                {
                                                    foreach (TaxRate item in TaxRateDetails)
                                                    {
                                                        ratevalue = item.RateValue.ToString();
                                                    }
                                                }
                                                if (ratevalue != string.Empty)
                                                {
                                                    // Example: 210.00 at a 5 percent rate gives 200.00
                                                    // net and 10.00 of tax.
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100))), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round((Convert.ToDecimal(AccountBasedExp.AccountAmount)), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet the amount is used exactly as
                                            // typed.
                                            Line.Amount = Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }
                                foreach (OnlineEntities.ClassRef ClassRef in AccountBasedExp.ClassRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    var ItemsList = await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(ClassRef.Name.Trim());

                                    if (ClassRef.Name != null)
                                    {
                                        foreach (Intuit.Ipp.Data.Class item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.ClassRef = new ReferenceType()
                                        {
                                            name = ClassRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                foreach (OnlineEntities.CustomerRef customerRef in AccountBasedExp.customerRef)
                                {
                                    string Vendorvalue = string.Empty;
                                    var ItemsList = await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim());

                                    if (customerRef.Name != null)
                                    {
                                        foreach (Intuit.Ipp.Data.Customer item in ItemsList)
                                        {
                                            Vendorvalue = item.Id;
                                        }
                                        AccountBasedExpenseLineDetail.CustomerRef = new ReferenceType()
                                        {
                                            name = customerRef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Account names go through QBOGetAccountDetails, skipping null or
                                // empty names.
                                foreach (OnlineEntities.AccountRef AccountRef in AccountBasedExp.AccountRef)
                                {
                                    if (AccountRef.Name != null && AccountRef.Name != string.Empty && AccountRef.Name != "")
                                    {
                                        ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(AccountRef.Name);
                                        AccountBasedExpenseLineDetail.AccountRef = new ReferenceType()
                                        {
                                            name = AccountRefvalue.name,
                                            Value = AccountRefvalue.Value
                                        };
                                    }
                                }
                                // Account tax codes on later lines feed TaxCodeRef and the running
                                // totals.
                                foreach (OnlineEntities.TaxCodeRef taxCoderef in AccountBasedExp.TaxCodeRef)
                                {
                                    if (taxCoderef.Name != null)
                                    {
                                        string Vendorvalue = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                Vendorvalue = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                Vendorvalue = "NON";
                                            }
                                        }
                                        //For Country version other than US
                                        else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                        {

                                            // Slot 0 takes this line's net and gross when no code
                                            // is recorded yet.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                array_count = array_count + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                            }
                                            else
                                            {
                                                int i;
                                                for (i = 0; i < array_count; i++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }
                                                // A match accumulates into the slot found by the
                                                // search.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                    {
                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // An unseen code appends a slot to each array.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = System.Convert.ToDecimal(AccountBasedExp.AccountAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // The reference Value is the last matching tax code
                                            // Id.
                                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                            foreach (TaxCode item in Taxdetails_list)
                                            {
                                                Vendorvalue = item.Id;
                                            }
                                        }
                                        AccountBasedExpenseLineDetail.TaxCodeRef = new ReferenceType()
                                        {
                                            name = taxCoderef.Name,
                                            Value = Vendorvalue
                                        };
                                    }
                                }
                                // Account billable status is sent only on an exact enum name.
                                if (AccountBasedExp.BillableStatus == BillableStatusEnum.Billable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.Billable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.NotBillable.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.NotBillable;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                else if (AccountBasedExp.BillableStatus == BillableStatusEnum.HasBeenBilled.ToString())
                                {
                                    AccountBasedExpenseLineDetail.BillableStatus = BillableStatusEnum.HasBeenBilled;
                                    AccountBasedExpenseLineDetail.BillableStatusSpecified = true;
                                }
                                Line.AnyIntuitObject = AccountBasedExpenseLineDetail;
                                // Grows lines_online to this line's slot before storing it.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        (addedvendorCredit).Line = AddLine(lines_online, Line, linecount);
                    }
                }

                // The US transaction tax code handling matches Create. In append mode it replaces
                // any TxnTaxDetail PreviousData held whenever TxnTaxCodeRef is non-null.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                {
                    if (vendorCredit.TxnTaxCodeRef != null)
                    {
                        TxnTaxDetail txnTaxDetail = new TxnTaxDetail();

                        foreach (OnlineEntities.TxnTaxCodeRef taxcoderef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).TxnTaxCodeRef)
                        {
                            Intuit.Ipp.Data.TaxCode taxCode = new Intuit.Ipp.Data.TaxCode();
                            taxCode.Name = taxcoderef.Name;
                            string Vendorvalue = string.Empty;
                            string QBName = string.Empty;
                            QBName = taxCode.Name;
                            if (taxCode.Name != null)
                            {
                                var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCode.Name.Trim());
                                if (Taxdetails_list != null)
                                {
                                    foreach (TaxCode item in Taxdetails_list)
                                    {
                                        Vendorvalue = item.Id;
                                    }
                                    txnTaxDetail.TxnTaxCodeRef = new ReferenceType()
                                    {
                                        name = QBName,
                                        Value = Vendorvalue
                                    };
                                }
                            }
                        }
                        if (txnTaxDetail != null)
                        {
                            ((Transaction)addedvendorCredit).TxnTaxDetail = txnTaxDetail;
                        }
                    }
                }
                // Vendor resolution matches Create; a null or unnamed collection keeps the base
                // object's vendor.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).VendorRef != null)
                {
                    foreach (OnlineEntities.VendorRef vendorRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).VendorRef)
                    {
                        string Vendorvalue = string.Empty;
                        if (vendorRef.Name != null)
                        {
                            var Vendors = await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(vendorRef.Name.Trim());
                            foreach (Vendor vendor in Vendors)
                            {
                                Vendorvalue = vendor.Id;
                            }
                            ((PurchaseByVendor)addedvendorCredit).VendorRef = new ReferenceType()
                            {
                                name = vendorRef.Name,
                                Value = Vendorvalue
                            };
                        }
                    }
                }
                // The AP account resolves through QBOGetAccountDetails as in Create.
                if (((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).APAccountRef != null)
                {
                    foreach (OnlineEntities.APAccountRef APAccountRef in ((OnlineDataProcessingsImportClass.OnlineVendorCreditQBEntry)(vendorCredit)).APAccountRef)
                    {
                        if (APAccountRef.Name != null && APAccountRef.Name != string.Empty && APAccountRef.Name != "")
                        {
                            ReferenceType AccountRefvalue = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(APAccountRef.Name);
                            ((PurchaseByVendor)addedvendorCredit).APAccountRef = new ReferenceType()
                            {
                                name = AccountRefvalue.name,
                                Value = AccountRefvalue.Value
                            };
                        }
                    }
                }

                //For Country version other than US
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US" && DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet == true)
                {
                    //Calculate and set master tax for vendor credit
                    if (((PurchaseByVendor)addedvendorCredit).GlobalTaxCalculation.ToString() == GlobalTaxCalculationEnum.TaxExcluded.ToString() && (vendorCredit).GlobalTaxCalculation != null)
                    {
                        // TotalTax sums unrounded differences and is rounded once at the end, as
                        // in Create.
                        Decimal TotalTax = new Decimal();
                        Intuit.Ipp.Data.Line taxLine = new Intuit.Ipp.Data.Line();
                        TxnTaxDetail txnTaxDetail = new TxnTaxDetail();
                        TaxLineDetail taxLineDetail = new TaxLineDetail();
                        // One summary line per accumulated code that the lookup finds. In append
                        // mode only the new lines' totals are included.
                        for (int i = 0; i < array_count; i++)
                        {
                            string taxcoderef = string.Empty;
                            var Taxdetails_list = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO((Array_taxcodeName[i]).ToString().Trim());
                            // Codes with no lookup match are skipped.
                            if(Taxdetails_list.Count!=0)
                            {
                            taxLine = new Intuit.Ipp.Data.Line();
                            taxLineDetail = new TaxLineDetail();

                            foreach (TaxCode item in Taxdetails_list)
                            {
                                // The rate reference and name come from the last TaxRateDetail
                                // found.
                                if (item.PurchaseTaxRateList.TaxRateDetail != null)
                                {
                                    foreach (TaxRateDetail item_list in item.PurchaseTaxRateList.TaxRateDetail)
                                    {
                                        GstRef = item_list.TaxRateRef;
                                        GSTtaxRateRefName = item_list.TaxRateRef.name;
                                    }
                                }
                            }
                            taxLine.DetailType = LineDetailTypeEnum.TaxLineDetail;
                            taxLine.DetailTypeSpecified = true;

                            // The summary line is marked as percentage-based.
                            taxLineDetail.PercentBased = true;
                            taxLineDetail.PercentBasedSpecified = true;

                            taxLineDetail.TaxRateRef = GstRef;
                            string gsttax = string.Empty;
                            // The rate percentage comes from the last matching rate.
                            var TaxRateDetails = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(GSTtaxRateRefName.Trim());
                            foreach (TaxRate item in TaxRateDetails)
                            {
                                gsttax = item.RateValue.ToString();
                            }
                            decimal gstrate = Convert.ToDecimal(gsttax);
                            decimal gstrateValue = gstrate / 100;
                            // TaxPercent holds the rate as stored, for example 15.
                            taxLineDetail.TaxPercent = gstrate;
                            taxLineDetail.TaxPercentSpecified = true;

                            // Tax amount = gross - net, rounded away from zero. Example: 345 and
                            // 300 give 45.00.
                            taxLine.Amount = Math.Round(Convert.ToDecimal(Array_AmountWithTax[i] - Array_taxAmount[i]), 2, MidpointRounding.AwayFromZero);
                            taxLine.AmountSpecified = true;

                            // The unrounded difference is added so the total is rounded only once.
                            TotalTax = TotalTax + Convert.ToDecimal(Array_AmountWithTax[i] - Array_taxAmount[i]);

                            // NetAmountTaxable carries the code's rounded net total.
                            taxLineDetail.NetAmountTaxable = Math.Round(Convert.ToDecimal(Array_taxAmount[i]), 2, MidpointRounding.AwayFromZero);
                            taxLineDetail.NetAmountTaxableSpecified = true;


                            taxLine.AnyIntuitObject = taxLineDetail;
                            // The summary array grows by one per found code, and AddLine hands it
                            // back as TaxLine.
                            linecount1 = linecount1 + 1;
                            Array.Resize(ref lines_online1, linecount1);
                            lines_online1[linecount1 - 1] = taxLine;
                            txnTaxDetail.TaxLine = AddLine(lines_online1, taxLine, linecount1);
                            }
                        }
                        // With no found codes TaxLine stays null and no TxnTaxDetail or TotalTax
                        // is sent.
                        if (txnTaxDetail.TaxLine != null)
                        {
                            txnTaxDetail.TotalTax = Math.Round(TotalTax, 2, MidpointRounding.AwayFromZero);
                            txnTaxDetail.TotalTaxSpecified = true;
                            ((Transaction)addedvendorCredit).TxnTaxDetail = txnTaxDetail;
                        }
                    }
                }
                vendorCreditAdded = new VendorCredit();
                // Update runs synchronously and returns the saved entity with its new SyncToken.
                vendorCreditAdded = dataService.Update<VendorCredit>(addedvendorCredit);
            }
                
                catch (Intuit.Ipp.Exception.IdsException ex)
                {
                    // An "Unauthorized-401" message marks the shared online-connection flag as
                    // disconnected.
                    if (ex.Message == "Unauthorized-401")
                    {
                        TransactionImporter.TransactionImporter.isOnlineConnected = false;
                    }
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                    // getError takes the first inner error's Detail when the inner exception lists
                    // any, or else the outer message.
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ((Intuit.Ipp.Exception.IdsException)ex.InnerException).InnerExceptions[0].Detail.ToString() : ex.Message;
                }
                catch (System.Net.WebException)
                {
                    // Network failures are reported with fixed text.
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
                }
            finally
            {
                // On success with an empty getError, TxnId and SyncToken are copied from the reply
                // when its domain is "QBO", ready for a later update.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (vendorCreditAdded.domain == "QBO")
                    {
                        DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = vendorCreditAdded.Id;
                        DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = vendorCreditAdded.SyncToken;
                    }
                }
            }
            // The result follows the shared getError text after the call; this method writes it
            // only in its catch blocks.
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
