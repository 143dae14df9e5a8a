/*
 * Turns one imported estimate, held as strings plus small reference collections, into an
 * Intuit.Ipp.Data.Estimate and sends it to QuickBooks Online, either as a new estimate
 * (CreateQBOEstimate) or as an update of an existing one (UpdateQBOEstimate). Both methods read
 * the public properties of an OnlineEstimateQBEntry and resolve names to online Ids through the
 * CommonUtilities lookups. They build the estimate's line array one input line at a time with
 * AddLine. For non-US companies in gross/net mode they also turn gross line amounts into net
 * amounts and add one tax line per tax code used. Settings such as CountryVersion, GrossNet,
 * SKULookup and newSKUItem are read from CommonUtilities.GetInstance(), and the outcome is written
 * back there: getError on failure, TxnId and SyncToken on success.
 */
using System;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using System.Management;
using DataProcessingBlocks;

using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Intuit.Ipp.Core;
using Intuit.Ipp.Exception;
using System.Threading.Tasks;
using System.Security.Cryptography;
using OnlineEntities;
using TransactionImporter;
using OnlineDataProcessingsImportClass;


namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds one estimate as the import step produced it. Scalar values stay strings until
    /// CreateQBOEstimate or UpdateQBOEstimate parses or matches them. Each reference is a
    /// collection of which only the Name of each entry is read. Where a collection has several
    /// entries, the methods mostly keep the last usable one, so extra entries are overwritten
    /// rather than rejected. The same instance is both the data and the object whose methods send
    /// it, but the methods read only the coll argument they are given.
    /// </summary>
    public class OnlineEstimateQBEntry
    {
        /// <summary>
        /// A null number makes CreateQBOEstimate ask QuickBooks to assign one through
        /// AutoDocNumber. UpdateQBOEstimate then simply leaves the estimate's DocNumber untouched.
        /// </summary>
        private string m_DocNumber;
        private string m_PrivateNote;
        /// <summary>
        /// Parsed with Convert.ToDateTime, like ShipDate, Expiration and AcceptedDate, so the text
        /// must match a date format of the current culture. Text that doesn't parse throws
        /// FormatException, which is not one of the exception types the methods catch.
        /// </summary>
        private string m_TxnDate;
        /// <summary>
        /// Copied to the estimate's TxnStatus as given, with no check against a list of allowed
        /// values.
        /// </summary>
        private string m_TxnStatus;
        /// <summary>
        /// Sent wrapped in a MemoRef whose Value is this text, and only when it is not null.
        /// </summary>
        private string m_CustomerMemo;
        private string m_ShipDate;
        /// <summary>
        /// Parsed with Convert.ToBoolean, which accepts "true" or "false" in any letter case with
        /// surrounding spaces. Other text such as "1" or "yes" throws FormatException.
        /// </summary>
        private string m_ApplyTaxAfterDiscount;
        /// <summary>
        /// Matched exactly and case-sensitively against the names HasAllInfo, NeedToPrint and
        /// PrintComplete. Any other text leaves PrintStatus unspecified on the outgoing estimate.
        /// </summary>
        private string m_PrintStatus;
        private string m_PrimaryPhone;
        /// <summary>
        /// Besides the three EmailStatusEnum names, the text "SendNow" or "sendnow" is accepted. It
        /// is stored as EmailSent and also makes the method email the saved estimate to BillEmail
        /// right after saving it.
        /// </summary>
        private string m_EmailStatus;
        /// <summary>
        /// Wrapped in an EmailAddress object for the estimate's BillEmail. It is also the address
        /// used when EmailStatus asks for the estimate to be sent.
        /// </summary>
        private string m_BillEmail;
        private string m_Expiration;
        private string m_AcceptedBy;
        private string m_AcceptedDate;
        /// <summary>
        /// Read only when CountryVersion is not "US". "TaxInclusive" and "TaxExcluded" map to those
        /// enum members, and any other non-null text maps to NotApplicable. "TaxExcluded" together
        /// with GrossNet also turns on the gross-to-net conversion of line amounts and the building
        /// of tax lines.
        /// </summary>
        private string m_GlobalTaxCalculation;
        /// <summary>
        /// Mapped through GetTransactionLocationValueForQBO. When that helper returns an empty
        /// string, this raw text is sent unchanged.
        /// </summary>
        private string m_TransactionLocationType;
        /// <summary>
        /// True makes the outgoing estimate sparse. In UpdateQBOEstimate it also makes the method
        /// start from the previous estimate and append the imported lines after its existing ones.
        /// </summary>
        private Boolean m_isAppend;
        private Boolean m_Sparse;
        /// <summary>
        /// Every collection starts empty rather than null, so the foreach loops in both methods
        /// simply run zero times when nothing was imported. Assigning null through a setter makes
        /// those loops throw NullReferenceException.
        /// </summary>
        private Collection<OnlineEntities.CustomField> m_CustomField = new Collection<OnlineEntities.CustomField>();
        /// <summary>
        /// Each entry becomes one estimate line, in input order. That line is built from the
        /// entry's SalesItemLineDetail entries and/or its DiscountLineDetail entries.
        /// </summary>
        private Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        /// <summary>
        /// Each named entry is looked up online. The last named entry decides the estimate's
        /// DepartmentRef.
        /// </summary>
        private Collection<DepartmentRef> m_DepartmentRef = new Collection<DepartmentRef>();
        /// <summary>
        /// Only the last entry's Name is sent, used as both name and Value and not looked up.
        /// </summary>
        private Collection<CurrencyRef> m_CurrencyRef = new Collection<CurrencyRef>();
        /// <summary>
        /// Read only for US companies. For other companies in gross/net tax-excluded mode, the tax
        /// detail is computed from the line tax codes instead.
        /// </summary>
        private Collection<OnlineEntities.TxnTaxDetail> m_TxnTaxDetail = new Collection<OnlineEntities.TxnTaxDetail>();
        /// <summary>
        /// Estimate-level class. The last named entry wins, and its Id comes from
        /// GetClassExistsInOnlineQBO.
        /// </summary>
        private Collection<ClassRef> m_ClassRef = new Collection<ClassRef>();
        /// <summary>
        /// The customer name is resolved to an Id first through the cached existingCustomerId table
        /// and then online. With several entries the last named one wins.
        /// </summary>
        private Collection<CustomerRef> m_CustomerRef = new Collection<CustomerRef>();
        /// <summary>
        /// Resolved to a term Id through GetTermDetailsExistsInOnlineQBO. The last named entry
        /// wins.
        /// </summary>
        private Collection<SalesTermRef> m_SalesTermRef = new Collection<SalesTermRef>();
        /// <summary>
        /// Only one address of each kind is sent. When several entries exist, every field of the
        /// address comes from the last entry.
        /// </summary>
        private Collection<BillAddr> m_BillAddr = new Collection<BillAddr>();
        private Collection<ShipAddr> m_ShipAddr = new Collection<ShipAddr>();
        private Collection<ShipFromAddr> m_ShipFromAddr = new Collection<ShipFromAddr>();
        /// <summary>
        /// Like CurrencyRef, only the last entry's Name is sent, as both name and Value, without
        /// any lookup.
        /// </summary>
        private Collection<ShipMethodRef> m_ShipMethodRef = new Collection<ShipMethodRef>();


        public Boolean Sparse
        {
            get { return m_Sparse; }
            set { m_Sparse = value; }
        }

        public Collection<DepartmentRef> DepartmentRef
        {
            get { return m_DepartmentRef; }
            set { m_DepartmentRef = value; }
        }


        public Collection<CurrencyRef> CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        public string DocNumber
        {
            get { return m_DocNumber; }
            set { m_DocNumber = value; }
        }


        public string GlobalTaxCalculation
        {
            get { return m_GlobalTaxCalculation; }
            set { m_GlobalTaxCalculation = value; }
        }

        public string TransactionLocationType
        {
            get { return m_TransactionLocationType; }
            set { m_TransactionLocationType = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public Collection<SalesTermRef> SalesTermRef
        {
            get { return m_SalesTermRef; }
            set { m_SalesTermRef = value; }
        }
        public string PrivateNote
        {
            get { return m_PrivateNote; }
            set { m_PrivateNote = value; }
        }

        /// <summary>
        /// Each entry is sent as a custom field whose DefinitionId is its 1-based position in this
        /// collection.
        /// </summary>
        public Collection<OnlineEntities.CustomField> CustomField
        {
            get { return m_CustomField; }
            set { m_CustomField = value; }
        }

        public string TxnStatus
        {
            get { return m_TxnStatus; }
            set { m_TxnStatus = value; }
        }
        public string CustomerMemo
        {
            get { return m_CustomerMemo; }
            set { m_CustomerMemo = value; }
        }

        public Collection<ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Collection<ShipMethodRef> ShipMethodRef
        {
            get { return m_ShipMethodRef; }
            set { m_ShipMethodRef = value; }
        }

        public string PrintStatus
        {
            get { return m_PrintStatus; }
            set { m_PrintStatus = value; }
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

        public string PrimaryPhone
        {
            get { return m_PrimaryPhone; }
            set { m_PrimaryPhone = value; }
        }

        public string ApplyTaxAfterDiscount
        {
            get { return m_ApplyTaxAfterDiscount; }
            set { m_ApplyTaxAfterDiscount = value; }
        }

        /// <summary>
        /// Replacing this collection changes which lines the methods build. A null collection makes
        /// the line loop throw.
        /// </summary>
        public Collection<OnlineEntities.Line> Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        public Collection<OnlineEntities.TxnTaxDetail> TxnTaxDetail
        {
            get { return m_TxnTaxDetail; }
            set { m_TxnTaxDetail = value; }
        }


        public Collection<CustomerRef> CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        public Collection<BillAddr> BillAddr
        {
            get { return m_BillAddr; }
            set { m_BillAddr = value; }
        }

        public Collection<ShipAddr> ShipAddr
        {
            get { return m_ShipAddr; }
            set { m_ShipAddr = value; }
        }

        public Collection<ShipFromAddr> ShipFromAddr
        {
            get { return m_ShipFromAddr; }
            set { m_ShipFromAddr = value; }
        }
        public string ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }

        public string Expiration
        {
            get { return m_Expiration; }
            set { m_Expiration = value; }
        }

        public string AcceptedBy
        {
            get { return m_AcceptedBy; }
            set { m_AcceptedBy = value; }
        }

        public string AcceptedDate
        {
            get { return m_AcceptedDate; }
            set { m_AcceptedDate = value; }
        }

        /// <summary>
        /// Read at the start of both methods. See m_isAppend for its effect.
        /// </summary>
        public Boolean isAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }

        /// <summary>
        /// Returns a copy of lines resized to exactly linecount slots, with line stored in the last
        /// slot. Callers must keep the returned array, because Array.Resize only changes the local
        /// parameter. For example, an array [a, b] with linecount 3 returns [a, b, line], while an
        /// array of length 10 with linecount 1 returns [line] and drops the other nine slots. A
        /// linecount of 0 resizes to an empty array and then throws IndexOutOfRangeException on
        /// index -1. Negative values make Array.Resize throw.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
            // Array.Resize copies the elements that still fit into a new array when the length
            // changes. Slots added at the end start as null until something is written into them.
            System.Array.Resize(ref lines, linecount);
            // The callers in this file have already stored the same line at this index before
            // calling. The write matters only when nothing was stored there, and then it fills an
            // otherwise null slot.
            lines[linecount - 1] = line;
            return lines;
        }

        /// <summary>
        /// Builds a new Estimate from coll and adds it with DataService.Add, returning true when
        /// getError is empty afterwards. The order of work is: header fields, then the lines in
        /// input order, then the tax detail, then the customer, addresses and remaining references.
        /// The line loop must run before the tax block, because the tax lines are made from
        /// per-code totals that the loop collects. getError is written only in the catch blocks, so
        /// the caller is expected to clear it first. Otherwise text left from an earlier failure
        /// makes this return false even after a successful add.
        /// </summary>
        public async Task<Boolean> CreateQBOEstimate(OnlineEstimateQBEntry coll)
        {
            // 1-based count of estimate lines built so far. The line being built is stored at
            // index linecount - 1.
            int linecount = 1;
            // Position of the next custom field, starting at 1. It doubles as that field's
            // DefinitionId.
            int customcount = 1;
            // Set by the linear search over collected tax code names. It ends true when the
            // current name was not found and false when it was.
            Boolean taxFlag = false;
            // Number of distinct tax code names collected so far. Index k in the three parallel
            // arrays below always refers to the same tax code.
            int array_count = 0;
            // taxRateRefName and ratevalue hold the rate name and rate found for the current line
            // during gross-to-net conversion.
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;
            // Count of tax lines built for TxnTaxDetail. It is separate from linecount because tax
            // lines go into their own array.
            int linecount1 = 0;
            // The arrays start with one slot, so the first tax code can be written at index 0
            // without resizing, and later codes grow all three together. Array_taxAmount sums net
            // line amounts per code, and Array_AmountWithTax sums the imported gross amounts for
            // the same code.
            string[] Array_taxcodeName = new string[1];
            decimal[] Array_taxAmount = new decimal[1];
            decimal[] Array_AmountWithTax = new decimal[1];
            Estimate estimateAdded = null;
            // GSTtaxRateRefName and GstRef are declared outside the tax-line loop. A tax code with
            // no rate details therefore reuses the rate reference and rate name of the code
            // handled before it.
            string GSTtaxRateRefName = string.Empty;
            Intuit.Ipp.Data.ReferenceType GstRef = new Intuit.Ipp.Data.ReferenceType();
            // Starts empty. Each tax line grows it by one slot.
            Intuit.Ipp.Data.Line[] lines_online1 = new Intuit.Ipp.Data.Line[linecount1];

            // Obtains the authorised service context for the connected company. Every lookup
            // helper and the final Add call work against this company.
            ServiceContext service = await CommonUtilities.GetQBOServiceContext();
            DataService dataService = new DataService(service);
            // The estimate that is filled field by field and finally sent with Add.
            Estimate addedEstimate = new Estimate();

            // The new instance is replaced at once by coll, so every read below goes to the
            // caller's object.
            OnlineEstimateQBEntry estimate = new OnlineEstimateQBEntry();
            estimate = coll;

            // These three detail objects and Line serve the first input line. Every later line
            // gets new instances, so each estimate line holds its own objects.
            Intuit.Ipp.Data.SalesItemLineDetail lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
            Intuit.Ipp.Data.DiscountLineDetail DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
            GroupLineDetail lineGroupItemLineDetail = new GroupLineDetail();

            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();

            // One slot for the first line. Every later line grows the array by one.
            Intuit.Ipp.Data.Line[] lines_online = new Intuit.Ipp.Data.Line[linecount];
            Line = new Intuit.Ipp.Data.Line();

            // Starts with one slot. With no imported custom fields it remains a one-element array
            // holding null, and it is still assigned to the estimate below.
            Intuit.Ipp.Data.CustomField[] custom_online = new Intuit.Ipp.Data.CustomField[customcount];
            // False until the first input line is handled. It selects the branch that fills slot 0
            // with the objects created above, after which every later line takes the branch that
            // creates new objects and grows the array.
            Boolean isShipping = false;

            try
            {
                // Only sparse is set here, and sparseSpecified is left unchanged.
                // UpdateQBOEstimate sets both.
                if (estimate.isAppend)
                    addedEstimate.sparse = true;


                // With a document number supplied, QuickBooks gets that number. Without one,
                // AutoDocNumber and its Specified flag ask the service to number the estimate
                // itself.
                if (estimate.DocNumber != null)
                    addedEstimate.DocNumber = estimate.DocNumber;
                else
                {
                    addedEstimate.AutoDocNumber = true;
                    addedEstimate.AutoDocNumberSpecified = true;
                }

                if (estimate.TxnDate != null)
                {
                    // The Specified flag must accompany the value. Without it the date is not sent
                    // and the service uses its own default.
                    addedEstimate.TxnDate = Convert.ToDateTime(estimate.TxnDate);
                    addedEstimate.TxnDateSpecified = true;
                }


                if (estimate.TransactionLocationType != null)
                {
                    // The helper translates the imported text into the value QuickBooks expects.
                    // An empty result means no translation is known, and the imported text is then
                    // sent as it is.
                    string TransactionLocationTypeValue = DataProcessingBlocks.CommonUtilities.GetTransactionLocationValueForQBO(estimate.TransactionLocationType);
                    if (TransactionLocationTypeValue != string.Empty)
                    {
                        addedEstimate.TransactionLocationType = TransactionLocationTypeValue;
                    }
                    else
                    {
                        addedEstimate.TransactionLocationType = estimate.TransactionLocationType;
                    }
                }

                // Each department entry with a name is looked up online, and the Id of the last
                // item returned is used. A name with no match is still sent, with an empty Value.
                // With several named entries, the last one becomes the estimate's DepartmentRef.
                foreach (DepartmentRef departmentData in estimate.DepartmentRef)
                {
                    string existingDepartmentId1 = string.Empty;

                    if (departmentData.Name != null)
                    {
                        var colDept = await CommonUtilities.GetDepartmentExistsInOnlineQBO(departmentData.Name.Trim());
                        foreach (Department item in colDept)
                        {
                            existingDepartmentId1 = item.Id;
                        }

                        addedEstimate.DepartmentRef = new ReferenceType { name = departmentData.Name, Value = existingDepartmentId1 };
                    }
                }

                // Copied even when null, so a missing note leaves the estimate's PrivateNote null.
                addedEstimate.PrivateNote = estimate.PrivateNote;

                // Every custom field is sent with type BooleanType and its imported value as the
                // payload. The first imported field gets DefinitionId "1", the second "2", and so
                // on.
                Intuit.Ipp.Data.CustomField customField = new Intuit.Ipp.Data.CustomField();
                foreach (OnlineEntities.CustomField customData in estimate.CustomField)
                {
                    customField.DefinitionId = customcount.ToString();
                    customField.Name = customData.Name;
                    customField.Type = Intuit.Ipp.Data.CustomFieldTypeEnum.BooleanType;
                    customField.AnyIntuitObject = customData.Value;
                    // Growing to exactly customcount keeps the array the same length as the number
                    // of fields copied: 1 after the first field, 2 after the second.
                    Array.Resize(ref custom_online, customcount);
                    custom_online[customcount - 1] = customField;
                    int ty = customcount;
                    customcount = ty + 1;
                    // A fresh object is needed for the next field. Otherwise the next pass would
                    // change the field already stored in the array.
                    customField = new Intuit.Ipp.Data.CustomField();
                }

                addedEstimate.CustomField = custom_online;

                // Sent as given and only when present.
                if (estimate.TxnStatus != null)
                {
                    addedEstimate.TxnStatus = estimate.TxnStatus;
                }

                // US companies skip this block, leaving GlobalTaxCalculation unspecified.
                if (estimate.GlobalTaxCalculation != null)
                {
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                    {

                        // The comparison is exact and case-sensitive against the enum member
                        // names. Any other non-null text, including "taxexcluded", is sent as
                        // NotApplicable.
                        if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive.ToString())
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                        else if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                        else
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                    }
                }

                // Scratch variable reused for looked-up Ids, names and tax rates all through the
                // method. Each use resets it before filling it.
                string name;

                // Each imported line becomes one estimate line. Within a line, every
                // SalesItemLineDetail entry and every DiscountLineDetail entry writes into the
                // same Line object, so values from a later entry replace those of an earlier one.
                foreach (OnlineEntities.Line l in estimate.Line)
                {
                    OnlineEntities.SalesItemLineDetail SalesItemLine;
                    OnlineEntities.ItemRef i;
                    OnlineEntities.TaxCodeRef taxCoderef;

                    // First input line: it reuses the objects created before the loop and fills
                    // slot 0 of lines_online.
                    if (!(isShipping))
                    {
                        isShipping = true;
                        // A line without sales detail goes straight to the discount part. If it
                        // has neither, it becomes an empty Line.
                        if (l.SalesItemLineDetail.Count > 0)
                        {
                            Line.Description = l.LineDescription;

                            foreach (OnlineEntities.SalesItemLineDetail sa in l.SalesItemLineDetail)
                            {
                                SalesItemLine = sa;

                                // DetailType starts as SalesItemLineDetail. An item lookup below
                                // can switch it to GroupLineDetail.
                                if (SalesItemLine != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                // Each item reference is resolved in one of three ways, chosen by
                                // SKULookup and newSKUItem from GetInstance(). When several
                                // references are resolved, the last one sets the reference on the
                                // line.
                                foreach (OnlineEntities.ItemRef itemdetails in SalesItemLine.ItemRef)
                                {
                                    i = itemdetails;
                                    string existingItemId1 = string.Empty;
                                    name = string.Empty;
                                    // With SKULookup off there are two paths. If newSKUItem is on
                                    // and a SKU is given, the SKU text is searched with the
                                    // general item lookup. Otherwise the item name is searched,
                                    // except for the literal SHIPPING_ITEM_ID.
                                    if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                        {
                                            // The Id of the last item returned is used. If nothing
                                            // matches, the reference carries the SKU text with an
                                            // empty Value.
                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Item item in col)
                                            {
                                                existingItemId1 = item.Id;

                                                // A group item switches the line to GroupLineDetail.
                                                // From then on the item reference, quantity and
                                                // service date go to the group detail instead of the
                                                // sales detail.
                                                if (item.Type == ItemTypeEnum.Group)
                                                {
                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                }

                                            }

                                            // The group or sales detail chosen here is also the
                                            // one attached to Line further down.
                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.SKU, Value = existingItemId1 };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.SKU, Value = existingItemId1 };
                                            }

                                        }
                                        else if (i.Name != null && i.Name != "SHIPPING_ITEM_ID")
                                        {
                                            existingItemId1 = string.Empty;
                                            // existingItemId maps Ids (keys) to item names
                                            // (values), so a cached match yields the Id. The
                                            // online lookup just after runs anyway and replaces
                                            // that Id whenever it finds an item. The cache
                                            // therefore decides the Id only when the online search
                                            // returns nothing.
                                            foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                            {
                                                if (i.Name.Trim() == de.Value.ToString())
                                                {
                                                    existingItemId1 = de.Key.ToString();
                                                }
                                            }

                                            // The trimmed name is used for the search, while the
                                            // untrimmed imported name goes into the reference
                                            // below.
                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());
                                            foreach (Item item in col)
                                            {
                                                existingItemId1 = item.Id;

                                                if (item.Type == ItemTypeEnum.Group)
                                                {
                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                }

                                            }

                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.Name, Value = existingItemId1 };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.Name, Value = existingItemId1 };
                                            }


                                        }
                                        else if (i.Name != null && i.Name == "SHIPPING_ITEM_ID")
                                        {
                                            // The literal SHIPPING_ITEM_ID is passed straight
                                            // through as the reference Value, with no name and no
                                            // lookup.
                                            lineSalesItemLineDetail.ItemRef = new ReferenceType { Value = "SHIPPING_ITEM_ID" };
                                        }
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        // This inner loop walks the line's whole ItemRef
                                        // collection again, inside the outer loop over that same
                                        // collection. With several item references, the last one
                                        // with a matching SKU sets the reference, and the same
                                        // work repeats once per outer pass.
                                        foreach (ItemRef itemRef123 in SalesItemLine.ItemRef)
                                        {
                                            if (itemRef123.SKU != null)
                                            {
                                                // Searched with the SKU lookup rather than the name
                                                // lookup. A SKU that matches nothing leaves the Id
                                                // and name empty.
                                                var col = await CommonUtilities.GetSKUItemExistsInOnlineQBO(itemRef123.SKU.Trim());

                                                foreach (Item item in col)
                                                {
                                                    existingItemId1 = item.Id;
                                                    // The item's fully qualified name replaces the
                                                    // imported name in the reference. This path
                                                    // therefore sends the name QuickBooks holds, not the
                                                    // text from the import.
                                                    name = item.FullyQualifiedName;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                    }

                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = name, Value = existingItemId1 };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = name, Value = existingItemId1 };
                                                }

                                            }
                                        }
                                    }
                                }
                                // The line-level class is resolved by name, with the Id of the
                                // last item returned. An unknown class is still sent, with an
                                // empty Value.
                                foreach (OnlineEntities.ClassRef classRef1 in SalesItemLine.ClassRef)
                                {
                                    OnlineEntities.ClassRef s = classRef1;
                                    name = string.Empty;

                                    if (s.Name != null)
                                    {
                                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                                        foreach (Class customer in col)
                                        {
                                            name = customer.Id;

                                        }
                                        lineSalesItemLineDetail.ClassRef = new ReferenceType { name = s.Name, Value = name };
                                    }
                                }



                                // How the line amount is derived depends on CountryVersion and
                                // GrossNet. When LineAmount is null, Line.Amount keeps its default
                                // of 0.
                                if (l.LineAmount != null)
                                {
                                    // US companies get the imported amount unchanged, without
                                    // rounding.
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = Convert.ToDecimal(l.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    else
                                    {
                                        // GrossNet means imported amounts include tax. They are
                                        // turned into net amounts only when the estimate is marked
                                        // TaxExcluded.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {
                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                // Finds the rate behind the line's tax code. Every
                                                // TaxRateDetail of every matching tax code is
                                                // visited and the last TaxRateRef name is kept, so a
                                                // code with several rates is converted using only
                                                // its last one.
                                                foreach (TaxCodeRef taxRefCode in SalesItemLine.TaxCodeRef)
                                                {
                                                    if (taxRefCode.Name != null)
                                                    {
                                                        var col1 = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxRefCode.Name.Trim());

                                                        if (col1 != null && col1.Count > 0)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col1)
                                                            {

                                                                foreach (TaxRateDetail taxRateDetail in taxCode.SalesTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = taxRateDetail.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // taxRateRefName and ratevalue are cleared for each
                                                // line, so a line with no known tax code is not
                                                // converted with an earlier line's rate.
                                                var col2 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                // The RateValue of the last rate returned is kept as
                                                // text. When no rate comes back, ratevalue stays
                                                // empty and the amount is only rounded.
                                                if (col2 != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate taxRate in col2)
                                                    {
                                                        ratevalue = taxRate.RateValue.ToString();
                                                    }
                                                }

                                                if (ratevalue != string.Empty)
                                                {
                                                    // Divides the gross amount by 1 + rate / 100 and
                                                    // rounds half away from zero to 2 places. For
                                                    // example, 115.00 at rate 15 gives 115 / 1.15 =
                                                    // 100.00, and 99.99 at rate 20 gives 83.325, which
                                                    // rounds to 83.33.
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    // No usable rate was found, so the gross amount is
                                                    // kept and only rounded half away from zero to
                                                    // cents.
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                // Tax-inclusive or NotApplicable lines keep the
                                                // imported amount, rounded half away from zero to 2
                                                // places. For example, 10.005 becomes 10.01.
                                                Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;

                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet, non-US amounts pass through
                                            // unrounded, the same as for US companies.
                                            Line.Amount = Convert.ToDecimal(l.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }


                                // The unit price goes into the AnyIntuitObject choice slot.
                                // ItemElementName = UnitPrice tells the serializer which element
                                // that value stands for.
                                if (SalesItemLine.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        // Decimal.Round without a mode rounds half to even. For
                                        // example, 1.23456785 becomes 1.2345678 at 7 places.
                                        lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {

                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (SalesItemLine.LineQty != null)
                                                {
                                                    // In gross/net tax-excluded mode the unit price is
                                                    // recomputed from the net amount, and the imported
                                                    // price is ignored. A net 100.00 with quantity 3
                                                    // gives 33.333..., rounded to 33.33. This reads
                                                    // Line.Amount, so the amount block above must run
                                                    // first. A quantity that converts to zero makes the
                                                    // division throw DivideByZeroException.
                                                    lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round((Line.Amount / (Convert.ToDecimal(SalesItemLine.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                // Other gross/net modes send the imported unit price
                                                // rounded to 2 places, half to even, so 2.345
                                                // becomes 2.34.
                                                lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet, non-US prices keep 7 decimal
                                            // places, the same as the US path.
                                            lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }



                                // The quantity goes to whichever detail the item lookup chose, so
                                // it must be set after the item references have been resolved.
                                if (SalesItemLine.LineQty != null)
                                {

                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.Quantity = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineGroupItemLineDetail.QuantitySpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineSalesItemLineDetail.QtySpecified = true;
                                    }

                                }
                                // Like the quantity, the service date follows the group or sales
                                // choice made during the item lookup.
                                if (SalesItemLine.ServiceDate != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineGroupItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                }


                                // Each named tax code sets the line's TaxCodeRef. Outside the US
                                // it also adds this line to the per-code totals used for the tax
                                // lines.
                                foreach (OnlineEntities.TaxCodeRef itemdetails in SalesItemLine.TaxCodeRef)
                                {
                                    taxCoderef = itemdetails;
                                    if (taxCoderef.Name != null)
                                    {
                                        name = string.Empty;
                                        // US companies pass only the exact names TAX and NON as
                                        // Values, without a lookup. Any other name is sent with an
                                        // empty Value.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")

                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                name = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                name = "NON";
                                            }

                                        }
                                        else
                                        {
                                            // The first tax code seen in the whole estimate fills
                                            // index 0 of the starting one-slot arrays. It records
                                            // this line's net amount (Line.Amount, already
                                            // converted above) and its imported gross LineAmount.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                int tyg = array_count;
                                                array_count = tyg + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);
                                            }
                                            else
                                            {
                                                int acount;
                                                // Linear search over the names collected so far. If
                                                // the name is found, the loop breaks with taxFlag
                                                // false and acount on the match. If it isn't,
                                                // taxFlag ends true and acount equals array_count.
                                                // taxFlag is reassigned on every pass, so a value
                                                // left from an earlier line has no effect.
                                                for (acount = 0; acount < array_count; acount++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[acount])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }

                                                if (!taxFlag)
                                                {
                                                    // A match adds this line to that code's totals. For
                                                    // example, lines of 110 and 55 under one 10% code
                                                    // accumulate net 150.00 and gross 165.
                                                    if (taxCoderef.Name == Array_taxcodeName[acount])
                                                    {
                                                        Array_taxAmount[acount] = Array_taxAmount[acount] + Line.Amount;
                                                        Array_AmountWithTax[acount] = Array_AmountWithTax[acount] + Convert.ToDecimal(l.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A new name grows all three arrays by one slot
                                                    // together and fills the new last index, which keeps
                                                    // the arrays aligned by index.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);
                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }

                                            // The same name is looked up online to get the Id for
                                            // the line's TaxCodeRef. The last match wins, and a
                                            // missing code leaves Value empty.
                                            var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());

                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                            {
                                                name = taxCode.Id;
                                            }
                                        }

                                        {
                                            // A line with several TaxCodeRef entries adds to
                                            // several totals, but only the last entry stays on the
                                            // line.
                                            lineSalesItemLineDetail.TaxCodeRef = new ReferenceType { name = taxCoderef.Name, Value = name };
                                        }

                                    }
                                }
                                // Attaches whichever detail object matches the final DetailType.
                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                {
                                    Line.AnyIntuitObject = lineGroupItemLineDetail;
                                }
                                else
                                {
                                    Line.AnyIntuitObject = lineSalesItemLineDetail;
                                }

                                // Stores the first line in slot 0, the slot created when
                                // lines_online was declared.
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Each discount entry switches the same Line to DiscountLineDetail and
                        // fills the shared DiscountLineDetail object.
                        if (l.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail discountItem in l.DiscountLineDetail)
                            {
                                if (discountItem.LineDiscountAmount != null)
                                {
                                    // The discount amount is taken as given, without conversion or
                                    // rounding.
                                    Line.Amount = Convert.ToDecimal(discountItem.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }

                                if (discountItem != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (discountItem.PercentBased != null)
                                {
                                    // Convert.ToBoolean on text accepts only true or false in any
                                    // letter case.
                                    DiscountLineDetail.PercentBased = Convert.ToBoolean(discountItem.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (discountItem.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = Convert.ToDecimal(discountItem.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                // Each named discount account is resolved by QBOGetAccountDetails.
                                // Its name and Value are copied into a new reference, and the last
                                // named account wins.
                                foreach (DiscountAccountRef account in discountItem.DiscountAccountRef)
                                {

                                    // Skips null and empty names. The comparisons with
                                    // string.Empty and "" test the same value.
                                    if (account.Name != null && account.Name != string.Empty && account.Name != "")
                                    {
                                        ReferenceType mem = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name);
                                        DiscountLineDetail.DiscountAccountRef = new ReferenceType { name = mem.name, Value = mem.Value };
                                    }
                                }
                                // The discount detail replaces whatever detail object Line held
                                // before.
                                Line.AnyIntuitObject = DiscountLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // AddLine stores Line at the last slot again. For a line with neither
                        // sales nor discount entries, this is what fills slot 0.
                        addedEstimate.Line = AddLine(lines_online, Line, linecount);

                    }
                    else
                    {

                        // Every line after the first gets new Line and detail objects, so it does
                        // not share state with lines already stored.
                        Line = new Intuit.Ipp.Data.Line();
                        lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                        lineGroupItemLineDetail = new GroupLineDetail();
                        DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();

                        // Counting up before building the line puts it at index linecount - 1: the
                        // second input line goes to slot 1, the third to slot 2.
                        int ty = linecount;
                        linecount = ty + 1;
                        // Sales detail for a later line, handled the same way as for the first
                        // line.
                        if (l.SalesItemLineDetail.Count > 0)
                        {
                            Line.Description = l.LineDescription;

                            foreach (OnlineEntities.SalesItemLineDetail sa in l.SalesItemLineDetail)
                            {
                                SalesItemLine = sa;

                                if (SalesItemLine != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                foreach (OnlineEntities.ItemRef itemdetails in SalesItemLine.ItemRef)
                                {
                                    i = itemdetails;
                                    name = string.Empty;
                                    string existingItemId1 = string.Empty;

                                    if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        // Here name collects the item Id, where the first-line
                                        // branch uses existingItemId1. The resulting reference is
                                        // the same.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                        {
                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());

                                            foreach (Item item in col)
                                            {
                                                name = item.Id;

                                                if (item.Type == ItemTypeEnum.Group)
                                                {
                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                }


                                            }

                                            // The SKU text becomes the reference name, and the
                                            // looked-up Id, or an empty string, becomes its Value.
                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.SKU, Value = name };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.SKU, Value = name };

                                            }


                                        }
                                        else if (i.Name != null && i.Name != "SHIPPING_ITEM_ID")
                                        {
                                            name = string.Empty;
                                            existingItemId1 = string.Empty;

                                            // The cache lookup fills name only until the online
                                            // search below overwrites it with any Id it returns.
                                            foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                            {
                                                if (i.Name.Trim() == de.Value.ToString())
                                                {
                                                    name = de.Key.ToString();
                                                }
                                            }

                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());

                                            foreach (Item item in col)
                                            {
                                                name = item.Id;

                                                if (item.Type == ItemTypeEnum.Group)
                                                {
                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                }

                                            }

                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.Name, Value = name };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.Name, Value = name };
                                            }


                                        }
                                        else if (i.Name != null && i.Name == "SHIPPING_ITEM_ID")
                                        {
                                            // Same pass-through of the SHIPPING_ITEM_ID literal as
                                            // for the first line.
                                            lineSalesItemLineDetail.ItemRef = new ReferenceType { Value = "SHIPPING_ITEM_ID" };
                                        }
                                    }
                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        // In this branch name holds the Id and existingItemId1
                                        // holds the fully qualified name, the reverse of the
                                        // first-line branch. The reference still gets the fully
                                        // qualified name as name and the Id as Value.
                                        foreach (ItemRef itemRef123 in SalesItemLine.ItemRef)
                                        {
                                            if (itemRef123.SKU != null)
                                            {
                                                var col = await CommonUtilities.GetSKUItemExistsInOnlineQBO(itemRef123.SKU.Trim());

                                                foreach (Item item in col)
                                                {
                                                    name = item.Id;
                                                    existingItemId1 = item.FullyQualifiedName;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                    }

                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = existingItemId1, Value = name };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = existingItemId1, Value = name };
                                                }

                                            }
                                        }
                                    }
                                }
                                // Line-level class for later lines, resolved the same way as for
                                // the first line.
                                foreach (OnlineEntities.ClassRef classRef1 in SalesItemLine.ClassRef)
                                {
                                    OnlineEntities.ClassRef s = classRef1;
                                    name = string.Empty;
                                    if (s.Name != null)
                                    {
                                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                                        foreach (Class classitem in col)
                                        {
                                            name = classitem.Id;

                                        }
                                        lineSalesItemLineDetail.ClassRef = new ReferenceType { name = s.Name, Value = name };
                                    }
                                }
                                // Amount rules as for the first line: raw for US, converted or
                                // rounded for non-US depending on GrossNet and TaxExcluded.
                                if (l.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = Convert.ToDecimal(l.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {
                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Cleared for this line, so a line whose tax code
                                                // has no rate falls back to rounding instead of
                                                // reusing the previous line's rate.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                foreach (TaxCodeRef taxCodeRef1 in SalesItemLine.TaxCodeRef)
                                                {
                                                    if (taxCodeRef1.Name != null)
                                                    {
                                                        var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCodeRef1.Name.Trim());

                                                        if (col != null && col.Count > 0)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxCode taxCode1 in col)
                                                            {

                                                                foreach (TaxRateDetail taxRateDetail in taxCode1.SalesTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = taxRateDetail.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The rate lookup uses the rate name found for this
                                                // line's tax code.
                                                var col1 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (col1 != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate taxRate in col1)
                                                    {
                                                        ratevalue = taxRate.RateValue.ToString();
                                                    }
                                                }

                                                if (ratevalue != string.Empty)
                                                {
                                                    // Gross-to-net conversion. For example, 56.25 at
                                                    // rate 12.5 gives 56.25 / 1.125 = 50.00.
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;

                                            }
                                        }
                                        else
                                        {
                                            Line.Amount = Convert.ToDecimal(l.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }



                                // Unit price rules as for the first line: 7 places for US and
                                // non-GrossNet, 2 places in other gross/net modes.
                                if (SalesItemLine.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {

                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (SalesItemLine.LineQty != null)
                                                {
                                                    // Recomputed from the converted amount. A net 50.00
                                                    // for quantity 4 gives 12.50.
                                                    lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round((Line.Amount / (Convert.ToDecimal(SalesItemLine.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }



                                // Quantity goes to the group detail when the item lookup found a
                                // group.
                                if (SalesItemLine.LineQty != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.Quantity = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineGroupItemLineDetail.QuantitySpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineSalesItemLineDetail.QtySpecified = true;
                                    }

                                }
                                // The service date is placed on the group or the sales detail,
                                // following the same choice.
                                if (SalesItemLine.ServiceDate != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineGroupItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                }

                                // array_count and the three arrays persist across all lines. A
                                // code used on the first line and on a later line therefore ends
                                // up in one shared total.
                                foreach (OnlineEntities.TaxCodeRef itemdetails in SalesItemLine.TaxCodeRef)
                                {
                                    taxCoderef = itemdetails;
                                    if (taxCoderef.Name != null)
                                    {
                                        name = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")

                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                name = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                name = "NON";
                                            }
                                        }
                                        else
                                        {
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                int tyg = array_count;
                                                array_count = tyg + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);
                                            }
                                            else
                                            {
                                                int acount;
                                                // Same search as for the first line. acount is
                                                // declared outside the for loop, so the index
                                                // survives the break.
                                                for (acount = 0; acount < array_count; acount++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[acount])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }

                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[acount])
                                                    {
                                                        Array_taxAmount[acount] = Array_taxAmount[acount] + Line.Amount;
                                                        Array_AmountWithTax[acount] = Array_AmountWithTax[acount] + Convert.ToDecimal(l.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A tax code not seen before adds a slot to each
                                                    // parallel array.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);
                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }

                                            // Gets the tax code Id for the line reference. With
                                            // several matches the last Id is kept.
                                            var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());

                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                            {
                                                name = taxCode.Id;
                                            }
                                        }

                                        {
                                            lineSalesItemLineDetail.TaxCodeRef = new ReferenceType { name = taxCoderef.Name, Value = name };
                                        }

                                    }
                                }
                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                {
                                    Line.AnyIntuitObject = lineGroupItemLineDetail;
                                }
                                else
                                {
                                    Line.AnyIntuitObject = lineSalesItemLineDetail;


                                }
                                // The array grows to the new linecount before the line is stored.
                                // The discount part resizes to the same length, so a line with
                                // both kinds of entry still takes one slot.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Discount entries of a later line fill the fresh DiscountLineDetail made
                        // for this line.
                        if (l.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail discountItem in l.DiscountLineDetail)
                            {
                                if (discountItem.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(discountItem.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }

                                if (discountItem != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (discountItem.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = Convert.ToBoolean(discountItem.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (discountItem.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = Convert.ToDecimal(discountItem.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (DiscountAccountRef account in discountItem.DiscountAccountRef)
                                {
                                    if (account.Name != null && account.Name != string.Empty && account.Name != "")
                                    {
                                        // The account name is passed untrimmed to the lookup.
                                        ReferenceType mem = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name);
                                        DiscountLineDetail.DiscountAccountRef = new ReferenceType { name = mem.name, Value = mem.Value };
                                    }
                                }
                                Line.AnyIntuitObject = DiscountLineDetail;
                                // Resizing to the current linecount does nothing when the sales
                                // part already grew the array. It is needed when the line has
                                // discount entries only.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Assigned again after every line, so addedEstimate.Line always holds
                        // every line built so far.
                        addedEstimate.Line = AddLine(lines_online, Line, linecount);

                    }
                }

                // US tax detail comes straight from the imported TxnTaxDetail entries rather than
                // from line totals.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                {
                    foreach (OnlineEntities.TxnTaxDetail taxcodeName in estimate.TxnTaxDetail)
                    {
                        // A new detail object for each entry. Only the code reference is filled,
                        // with no tax lines or total.
                        Intuit.Ipp.Data.TxnTaxDetail addedtxnTaxDetail1 = new Intuit.Ipp.Data.TxnTaxDetail();
                        if (taxcodeName.TxnTaxCodeRef != null)
                        {
                            foreach (TxnTaxCodeRef taxCodeName in taxcodeName.TxnTaxCodeRef)
                            {
                                Intuit.Ipp.Data.TaxCode taxcode = new Intuit.Ipp.Data.TaxCode();
                                taxcode.Name = taxCodeName.Name;
                                string existingTaxCodeId1 = string.Empty; ;
                                name = string.Empty;
                                // The imported code name is kept as the reference name, and only
                                // the Id comes from the lookup.
                                name = taxcode.Name;
                                if (taxcode.Name != null)
                                {
                                    var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxcode.Name.Trim());

                                    if (col != null)
                                    {
                                        foreach (Intuit.Ipp.Data.TaxCode colTaxcode in col)
                                        {
                                            existingTaxCodeId1 = colTaxcode.Id;
                                        }
                                        // The reference is set whenever the lookup returns a
                                        // collection, even an empty one. In that case Value is an
                                        // empty string.
                                        addedtxnTaxDetail1.TxnTaxCodeRef = new ReferenceType { name = name, Value = existingTaxCodeId1 };
                                    }
                                }
                            }
                        }

                        // addedtxnTaxDetail1 is never null here. Each imported entry replaces the
                        // estimate's TxnTaxDetail, so the last entry wins, even one whose code was
                        // not resolved.
                        if (addedtxnTaxDetail1 != null)
                        {
                            addedEstimate.TxnTaxDetail = addedtxnTaxDetail1;
                        }
                    }
                }



                // Non-US gross/net tax-excluded estimates get one tax line per collected tax code,
                // built from the totals the line loop gathered.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                {

                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                    {
                        // Reads the enum set from GlobalTaxCalculation earlier in this method. The
                        // check on the imported text below additionally requires that a value was
                        // supplied.
                        if (addedEstimate.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            if (estimate.GlobalTaxCalculation != null)
                            {
                                // Accumulates the unrounded tax of every code found online. It is
                                // rounded only once, at the end.
                                decimal TotalTax;
                                TotalTax = 0;
                                Intuit.Ipp.Data.Line taxLine = new Intuit.Ipp.Data.Line();
                                Intuit.Ipp.Data.TxnTaxDetail txnTaxDetail = new Intuit.Ipp.Data.TxnTaxDetail();
                                Intuit.Ipp.Data.TaxLineDetail taxLineDetail = new Intuit.Ipp.Data.TaxLineDetail();
                                // Visits the collected codes in the order they first appeared on
                                // the lines.
                                for (int taxCodeRowcount = 0; taxCodeRowcount < array_count; taxCodeRowcount++)
                                {
                                    var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(Array_taxcodeName[taxCodeRowcount].ToString().Trim());
                                    // A code not found online produces no tax line, and its
                                    // amounts are left out of TotalTax.
                                    if (col.Count != 0)
                                    {
                                        taxLine = new Intuit.Ipp.Data.Line();
                                        taxLineDetail = new Intuit.Ipp.Data.TaxLineDetail();
                                        foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                        {
                                            // When a code has several rate details, the last one
                                            // supplies the rate reference and rate name.
                                            if (taxCode.SalesTaxRateList.TaxRateDetail != null)
                                            {
                                                foreach (Intuit.Ipp.Data.TaxRateDetail taxRateDetail in taxCode.SalesTaxRateList.TaxRateDetail)
                                                {
                                                    GstRef = taxRateDetail.TaxRateRef;
                                                    GSTtaxRateRefName = taxRateDetail.TaxRateRef.name;
                                                }
                                            }
                                        }

                                        taxLine.DetailType = LineDetailTypeEnum.TaxLineDetail;
                                        taxLine.DetailTypeSpecified = true;
                                        // Marks the tax line as percentage-based. TaxPercent is
                                        // filled from the looked-up rate below.
                                        taxLineDetail.PercentBased = true;
                                        taxLineDetail.PercentBasedSpecified = true;
                                        taxLineDetail.TaxRateRef = GstRef;
                                        name = string.Empty;
                                        var col1 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(GSTtaxRateRefName.Trim());

                                        foreach (Intuit.Ipp.Data.TaxRate TaxRateItem in col1)
                                        {
                                            name = TaxRateItem.RateValue.ToString();
                                        }
                                        // When no rate is found, name stays empty and
                                        // Convert.ToDecimal throws FormatException, which neither
                                        // catch block handles.
                                        decimal taxrate = Convert.ToDecimal(name);
                                        taxLineDetail.TaxPercent = (taxrate);
                                        taxLineDetail.TaxPercentSpecified = true;

                                        // The tax for a code is its gross total minus its net
                                        // total, rounded half away from zero to cents. For
                                        // example, gross 165 and net 150.00 give a tax line of
                                        // 15.00.
                                        taxLine.Amount = Math.Round(Convert.ToDecimal(Array_AmountWithTax[taxCodeRowcount] - (Array_taxAmount[taxCodeRowcount])), 2, MidpointRounding.AwayFromZero);
                                        taxLine.AmountSpecified = true;
                                        // Per-code differences are added before any rounding, so
                                        // TotalTax can differ from the sum of the rounded tax
                                        // lines. Two differences of 0.005 each round to 0.01
                                        // apiece, yet their total of 0.010 rounds to 0.01.
                                        TotalTax = TotalTax + Convert.ToDecimal(Array_AmountWithTax[taxCodeRowcount] - (Array_taxAmount[taxCodeRowcount]));
                                        // NetAmountTaxable carries the net total for the code,
                                        // rounded to cents.
                                        taxLineDetail.NetAmountTaxable = Math.Round((Convert.ToDecimal(Array_taxAmount[taxCodeRowcount])), 2, MidpointRounding.AwayFromZero);
                                        taxLineDetail.NetAmountTaxableSpecified = true;
                                        taxLine.AnyIntuitObject = taxLineDetail;
                                        linecount1 = linecount1 + 1;
                                        Array.Resize(ref lines_online1, linecount1);
                                        lines_online1[linecount1 - 1] = taxLine;
                                        // TaxLine is replaced by the grown array on each pass, so
                                        // after the loop it holds every tax line built.
                                        txnTaxDetail.TaxLine = AddLine(lines_online1, taxLine, linecount1);

                                    }
                                }
                                // TaxLine stays null when none of the collected codes was found
                                // online. In that case this block gives the estimate no
                                // TxnTaxDetail.
                                if (txnTaxDetail.TaxLine != null)
                                {
                                    txnTaxDetail.TotalTax = (Math.Round(TotalTax, 2, MidpointRounding.AwayFromZero));
                                    txnTaxDetail.TotalTaxSpecified = true;
                                    addedEstimate.TxnTaxDetail = txnTaxDetail;
                                }
                            }
                        }
                    }
                }

                // Customer Ids come from the existingCustomerId cache first, whose keys are Ids
                // and values are names. The online lookup runs only when the cache has no match,
                // the reverse of item handling, where the online result takes priority. The cache
                // comparison uses the trimmed name.
                foreach (CustomerRef customerRef2 in estimate.CustomerRef)
                {
                    OnlineEntities.CustomerRef customerRef = customerRef2;
                    name = string.Empty;

                    if (customerRef.Name != null)
                    {
                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingCustomerId)
                        {
                            if (customerRef.Name.Trim() == de.Value.ToString())
                            {
                                name = de.Key.ToString();
                            }
                        }

                        if (name == string.Empty)
                        {
                            var col = await CommonUtilities.GetCustomerExistsInQBOnline(customerRef.Name.Trim());

                            foreach (Customer customer in col)
                            {
                                name = customer.Id;

                            }
                        }
                        // An unresolved customer is still sent by name with an empty Value. With
                        // several named entries the last one wins.
                        addedEstimate.CustomerRef = new ReferenceType { name = customerRef.Name, Value = name };
                    }
                }
                if (estimate.CustomerMemo != null)
                {
                    // Only set when a memo was imported.
                    addedEstimate.CustomerMemo = new MemoRef { Value = estimate.CustomerMemo };
                }

                // Only one billing address can be sent. With several entries every field comes
                // from the last one, and the address is assigned only when at least one entry
                // exists.
                Intuit.Ipp.Data.PhysicalAddress addBillAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.BillAddr.Count > 0)
                {

                    foreach (BillAddr billAddr in estimate.BillAddr)
                    {
                        addBillAddr.Line1 = billAddr.BillLine1;
                        addBillAddr.Line2 = billAddr.BillLine2;
                        addBillAddr.Line3 = billAddr.BillLine3;
                        addBillAddr.City = billAddr.BillCity;
                        addBillAddr.Country = billAddr.BillCountry;
                        addBillAddr.CountrySubDivisionCode = billAddr.BillCountrySubDivisionCode;
                        addBillAddr.PostalCode = billAddr.BillPostalCode;
                        addBillAddr.Note = billAddr.BillNote;
                        addBillAddr.Line4 = billAddr.BillLine4;
                        addBillAddr.Line5 = billAddr.BillLine5;
                        addBillAddr.Lat = billAddr.BillAddrLat;
                        addBillAddr.Long = billAddr.BillAddrLong;
                    }

                    addedEstimate.BillAddr = addBillAddr;
                }

                // Shipping address, filled the same way: the last entry wins, and nothing is sent
                // for an empty collection.
                Intuit.Ipp.Data.PhysicalAddress addShipAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.ShipAddr.Count > 0)
                {
                    foreach (ShipAddr shipAddr in estimate.ShipAddr)
                    {
                        addShipAddr.Line1 = shipAddr.ShipLine1;
                        addShipAddr.Line2 = shipAddr.ShipLine2;
                        addShipAddr.Line3 = shipAddr.ShipLine3;
                        addShipAddr.City = shipAddr.ShipCity;
                        addShipAddr.Country = shipAddr.ShipCountry;
                        addShipAddr.CountrySubDivisionCode = shipAddr.ShipCountrySubDivisionCode;
                        addShipAddr.PostalCode = shipAddr.ShipPostalCode;
                        addShipAddr.Note = shipAddr.ShipNote;
                        addShipAddr.Line4 = shipAddr.ShipLine4;
                        addShipAddr.Line5 = shipAddr.ShipLine5;
                        addShipAddr.Lat = shipAddr.ShipAddrLat;
                        addShipAddr.Long = shipAddr.ShipAddrLong;
                    }
                    addedEstimate.ShipAddr = addShipAddr;
                }

                // Ship-from address, handled like the other two: the last entry wins, and nothing
                // is sent when the collection is empty.
                Intuit.Ipp.Data.PhysicalAddress addShipFromAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.ShipFromAddr.Count > 0)
                {
                    foreach (ShipFromAddr shipFromAddr in estimate.ShipFromAddr)
                    {
                        addShipFromAddr.Line1 = shipFromAddr.ShipLine1;
                        addShipFromAddr.Line2 = shipFromAddr.ShipLine2;
                        addShipFromAddr.Line3 = shipFromAddr.ShipLine3;
                        addShipFromAddr.City = shipFromAddr.ShipCity;
                        addShipFromAddr.Country = shipFromAddr.ShipCountry;
                        addShipFromAddr.CountrySubDivisionCode = shipFromAddr.ShipCountrySubDivisionCode;
                        addShipFromAddr.PostalCode = shipFromAddr.ShipPostalCode;
                        addShipFromAddr.Note = shipFromAddr.ShipNote;
                        addShipFromAddr.Line4 = shipFromAddr.ShipLine4;
                        addShipFromAddr.Line5 = shipFromAddr.ShipLine5;
                        addShipFromAddr.Lat = shipFromAddr.ShipAddrLat;
                        addShipFromAddr.Long = shipFromAddr.ShipAddrLong;
                    }
                    addedEstimate.ShipFromAddr = addShipFromAddr;
                }
                // Estimate-level class. A name with no online match is sent with an empty Value,
                // and the last named entry wins.
                foreach (OnlineEntities.ClassRef classRef1 in estimate.ClassRef)
                {
                    OnlineEntities.ClassRef s = classRef1;
                    name = string.Empty;
                    if (s.Name != null)
                    {
                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                        foreach (Class classitem in col)
                        {
                            name = classitem.Id;

                        }
                        addedEstimate.ClassRef = new ReferenceType { name = s.Name, Value = name };
                    }
                }

                // Sales terms are looked up by trimmed name, and the last matching term's Id is
                // used.
                foreach (SalesTermRef salesTermRef in estimate.SalesTermRef)
                {
                    name = string.Empty;

                    if (salesTermRef.Name != null)
                    {
                        var col = await CommonUtilities.GetTermDetailsExistsInOnlineQBO(salesTermRef.Name.Trim());

                        foreach (Term item in col)
                        {
                            name = item.Id;
                        }

                        addedEstimate.SalesTermRef = new ReferenceType { name = salesTermRef.Name, Value = name };
                    }
                }


                // The ship method is sent by name only, with the name repeated as Value and no
                // lookup.
                if (estimate.ShipMethodRef.Count > 0)
                {
                    string shipMethRef = string.Empty;
                    foreach (ShipMethodRef shipMethRefList in estimate.ShipMethodRef)
                    {
                        shipMethRef = shipMethRefList.Name;
                    }
                    addedEstimate.ShipMethodRef = new ReferenceType { name = shipMethRef, Value = shipMethRef };
                }

                // Ship date parsed with the current culture, sent only when present.
                if (estimate.ShipDate != null)
                {
                    addedEstimate.ShipDate = Convert.ToDateTime(estimate.ShipDate);
                    addedEstimate.ShipDateSpecified = true;
                }

                // Text that matches none of the three names leaves PrintStatus unspecified, so the
                // service keeps its own default.
                if (estimate.PrintStatus != null)
                {
                    if (estimate.PrintStatus == PrintStatusEnum.HasAllInfo.ToString())
                    {
                        addedEstimate.PrintStatus = PrintStatusEnum.HasAllInfo;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                    else if (estimate.PrintStatus == PrintStatusEnum.NeedToPrint.ToString())
                    {
                        addedEstimate.PrintStatus = PrintStatusEnum.NeedToPrint;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                    else if (estimate.PrintStatus == PrintStatusEnum.PrintComplete.ToString())
                    {

                        addedEstimate.PrintStatus = PrintStatusEnum.PrintComplete;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                }
                // Exact-name matching. "SendNow" and "sendnow" are the only spellings of the send
                // request that are recognised.
                if (estimate.EmailStatus != null)
                {
                    if (estimate.EmailStatus == EmailStatusEnum.NotSet.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.NotSet;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == EmailStatusEnum.EmailSent.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.EmailSent;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == EmailStatusEnum.NeedToSend.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.NeedToSend;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == "SendNow" || estimate.EmailStatus == "sendnow")
                    {
                        // SendNow is not an EmailStatusEnum member. The estimate is stored as
                        // EmailSent, and SendNow also triggers the send after the add below.
                        addedEstimate.EmailStatus = EmailStatusEnum.EmailSent;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                }


                // The address object is created only when an email is given. The send step below
                // depends on it being set.
                if (estimate.BillEmail != null)
                {
                    Intuit.Ipp.Data.EmailAddress emailAddr = new Intuit.Ipp.Data.EmailAddress();
                    emailAddr.Address = estimate.BillEmail;
                    addedEstimate.BillEmail = emailAddr;
                }

                if (estimate.ApplyTaxAfterDiscount != null)
                {
                    addedEstimate.ApplyTaxAfterDiscount = Convert.ToBoolean(estimate.ApplyTaxAfterDiscount);
                    addedEstimate.ApplyTaxAfterDiscountSpecified = true;
                }
                // The imported Expiration text fills the estimate's ExpirationDate.
                if (estimate.Expiration != null)
                {
                    addedEstimate.ExpirationDate = Convert.ToDateTime(estimate.Expiration);
                    addedEstimate.ExpirationDateSpecified = true;
                }
                if (estimate.AcceptedBy != null)
                {
                    addedEstimate.AcceptedBy = estimate.AcceptedBy;
                }
                if (estimate.AcceptedDate != null)
                {
                    addedEstimate.AcceptedDate = Convert.ToDateTime(estimate.AcceptedDate);
                    addedEstimate.AcceptedDateSpecified = true;
                }


                // The currency is sent by name only, with the last entry's Name used as both name
                // and Value.
                if (estimate.CurrencyRef.Count > 0)
                {
                    string currencyRef = string.Empty;
                    foreach (CurrencyRef currency in estimate.CurrencyRef)
                    {
                        currencyRef = currency.Name;
                    }
                    addedEstimate.CurrencyRef = new ReferenceType { name = currencyRef, Value = currencyRef };
                }



                // newSKUItem is cleared before the add, whether or not the add then succeeds. The
                // SKU-first item lookup therefore has to be switched on again for a later estimate
                // that needs it.
                DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem = false;

                estimateAdded = new Estimate();
                // Sends the estimate and returns the saved copy, which carries the Id and
                // SyncToken. Failures of type IdsException or WebException become getError text
                // below, and other exception types leave this method.
                estimateAdded = dataService.Add<Estimate>(addedEstimate);

                if (estimateAdded != null)
                {
                    // Sending is attempted only for the SendNow request, and only when a billing
                    // email was set.
                    if (estimate.EmailStatus == "SendNow" || estimate.EmailStatus == "sendnow")
                    {
                        if (estimate.BillEmail != null)
                        {
                            try
                            {
                                // Send errors are ignored, so an estimate that was saved still
                                // counts as a success even when the email could not be sent.
                                dataService.SendEmail<Estimate>(estimateAdded, addedEstimate.BillEmail.Address);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            catch (IdsException ex)
            {
                // Clearing first means getError holds only this failure's text, even when building
                // the text below reads nothing.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                // When the inner exception holds a list of inner errors, the Detail of the first
                // one becomes the error text. Otherwise the exception's own Message is used.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ((IdsException)ex.InnerException).InnerExceptions[0].Detail.ToString() : ex.Message;

            }
            catch (System.Net.WebException Webex)
            {

                // Connection failures are reported with this fixed text instead of the exception's
                // message.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }
            finally
            {
                // After a successful save, the returned estimate's Id and SyncToken are stored on
                // GetInstance() for the caller. They are stored only when getError is empty and
                // the estimate's domain is "QBO".
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && estimateAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = estimateAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = estimateAdded.SyncToken;
                }
            }

            // The result depends only on getError, not on whether estimateAdded was returned.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }

            return true;
        }

        //Function used to Update Estimate TO QuickBooks online
        public async Task<Boolean> UpdateQBOEstimate(OnlineEstimateQBEntry coll, string estimateid, string syncToken, Intuit.Ipp.Data.Estimate PreviousData = null)
        {
            // Builds the estimate much as CreateQBOEstimate does, but sends it with
            // DataService.Update under estimateid and syncToken. With isAppend, PreviousData must
            // be given. It becomes the estimate that is changed and sent, so its existing lines
            // are kept and the imported lines are added after them. Group items are also expanded
            // here into their component lines. SKUFlag plays the part that isShipping plays in
            // CreateQBOEstimate: while it is false, the next line fills slot 0.
            bool SKUFlag = false;
            // 1-based count of lines in lines_online. In append mode it starts at the number of
            // existing lines.
            int linecount = 1;
            // The same authorised service context CreateQBOEstimate uses; every lookup and the
            // Update call go through it.
            ServiceContext service = await CommonUtilities.GetQBOServiceContext();
            DataService dataService = new DataService(service);

            Estimate estimateAdded = null;
            Estimate addedEstimate = new Estimate();

            // Replaced at once by coll, so all reads go to the caller's object.
            OnlineEstimateQBEntry estimate = new OnlineEstimateQBEntry();
            estimate = coll;



            // Objects for the first line built in non-append mode. Later lines get new instances.
            Intuit.Ipp.Data.SalesItemLineDetail lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
            Intuit.Ipp.Data.DiscountLineDetail DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
            GroupLineDetail lineGroupItemLineDetail = new GroupLineDetail();
            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();

            // One slot for the first line. In append mode it is replaced by the existing line
            // array.
            Intuit.Ipp.Data.Line[] lines_online = new Intuit.Ipp.Data.Line[linecount];
            int customcount = 1;
            Intuit.Ipp.Data.CustomField[] custom_online = new Intuit.Ipp.Data.CustomField[customcount];
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;
            Boolean taxFlag = false;
            int array_count = 0;
            // Parallel per-tax-code arrays, kept aligned by index exactly as in CreateQBOEstimate.
            string[] Array_taxcodeName = new string[1];
            decimal[] Array_taxAmount = new decimal[1];
            decimal[] Array_AmountWithTax = new decimal[1];
            string GSTtaxRateRefName = string.Empty;
            Intuit.Ipp.Data.ReferenceType GstRef = new Intuit.Ipp.Data.ReferenceType();
            int linecount1 = 0;
            // Holds tax lines for the non-US gross/net tax-excluded case.
            Intuit.Ipp.Data.Line[] lines_online1 = new Intuit.Ipp.Data.Line[linecount1];

            try
            {
                // Append mode works on the previous estimate instead of a new one.
                if (estimate.isAppend)
                {

                    // The caller's PreviousData object itself is modified and sent, not a copy of
                    // it.
                    addedEstimate = PreviousData;

                    // When lines exist, SKUFlag is set so every imported line takes the appending
                    // branch, and linecount starts at the existing count. With 3 lines already
                    // present, the first imported line is stored at index 3 as the fourth line.
                    if (addedEstimate.Line.Length > 0)
                    {
                        SKUFlag = true;
                        linecount = addedEstimate.Line.Length;
                        lines_online = addedEstimate.Line;
                        Array.Resize(ref lines_online, linecount);

                    }
                    // Both sparse and its Specified flag are set, so the update is sent as sparse.
                    addedEstimate.sparse = true;
                    addedEstimate.sparseSpecified = true;

                }

                // These identify the estimate and version being updated. In append mode they
                // overwrite the values carried by PreviousData.
                addedEstimate.Id = estimateid;
                addedEstimate.SyncToken = syncToken;

                // Without a document number the existing one is kept. Unlike CreateQBOEstimate,
                // AutoDocNumber is not requested.
                if (estimate.DocNumber != null)
                    addedEstimate.DocNumber = estimate.DocNumber;

                // Parsed with the current culture and sent only when present.
                if (estimate.TxnDate != null)
                {
                    addedEstimate.TxnDate = Convert.ToDateTime(estimate.TxnDate);
                    addedEstimate.TxnDateSpecified = true;
                }


                // Mapped the same way as on create, falling back to the raw text when the helper
                // returns empty.
                if (estimate.TransactionLocationType != null)
                {
                    string TransactionLocationTypeValue = DataProcessingBlocks.CommonUtilities.GetTransactionLocationValueForQBO(estimate.TransactionLocationType);
                    if (TransactionLocationTypeValue != string.Empty)
                    {
                        addedEstimate.TransactionLocationType = TransactionLocationTypeValue;
                    }
                    else
                    {
                        addedEstimate.TransactionLocationType = estimate.TransactionLocationType;
                    }
                }

                // The last named department wins, and an unknown name gets an empty Value.
                foreach (DepartmentRef departmentData in estimate.DepartmentRef)
                {
                    string existingDepartmentId1 = string.Empty;

                    if (departmentData.Name != null)
                    {
                        var col = await CommonUtilities.GetDepartmentExistsInOnlineQBO(departmentData.Name.Trim());
                        foreach (Department item in col)
                        {
                            existingDepartmentId1 = item.Id;
                        }

                        addedEstimate.DepartmentRef = new ReferenceType { name = departmentData.Name, Value = existingDepartmentId1 };
                    }
                }

                // Always assigned. A null note in the import clears PrivateNote on the estimate
                // sent, including in append mode.
                addedEstimate.PrivateNote = estimate.PrivateNote;

                // Custom fields are rebuilt from the import with 1-based DefinitionIds. They
                // replace any fields carried by PreviousData.
                Intuit.Ipp.Data.CustomField customField = new Intuit.Ipp.Data.CustomField();
                foreach (OnlineEntities.CustomField customData in estimate.CustomField)
                {
                    customField.DefinitionId = customcount.ToString();
                    customField.Name = customData.Name;
                    customField.Type = Intuit.Ipp.Data.CustomFieldTypeEnum.BooleanType;
                    customField.AnyIntuitObject = customData.Value;
                    Array.Resize(ref custom_online, customcount);
                    custom_online[customcount - 1] = customField;
                    int ty = customcount;
                    customcount = ty + 1;
                    customField = new Intuit.Ipp.Data.CustomField();
                }

                // Assigned even with no imported fields. The array then holds a single null entry.
                addedEstimate.CustomField = custom_online;

                if (estimate.TxnStatus != null)
                {
                    addedEstimate.TxnStatus = estimate.TxnStatus;
                }

                // Same mapping as on create: the two enum names are matched exactly, and any other
                // non-null text becomes NotApplicable.
                if (estimate.GlobalTaxCalculation != null)
                {
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                    {

                        if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive.ToString())
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxInclusive;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                        else if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                        else
                        {
                            addedEstimate.GlobalTaxCalculation = Intuit.Ipp.Data.GlobalTaxCalculationEnum.NotApplicable;
                            addedEstimate.GlobalTaxCalculationSpecified = true;
                        }
                    }
                }

                // name is scratch for Ids and names. linecount_Group and LineGroup are used only
                // while building tax lines.
                string name;
                int linecount_Group;
                Intuit.Ipp.Data.Line LineGroup;

                foreach (OnlineEntities.Line l in estimate.Line)
                {
                    OnlineEntities.SalesItemLineDetail SalesItemLine;
                    OnlineEntities.ItemRef i;
                    OnlineEntities.TaxCodeRef taxCoderef;
                    // Taken only by the first imported line, and only when PreviousData supplied
                    // no lines.
                    if (!(SKUFlag))
                    {
                        SKUFlag = true;
                        if (l.SalesItemLineDetail.Count > 0)
                        {
                            // Only the line built in this branch gets the Id "1". Lines built in
                            // the appending branch carry no Id.
                            Line.Id = "1";
                            Line.Description = l.LineDescription;
                            foreach (OnlineEntities.SalesItemLineDetail sa in l.SalesItemLineDetail)
                            {
                                SalesItemLine = sa;
                                if (SalesItemLine != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                foreach (OnlineEntities.ItemRef itemdetails in SalesItemLine.ItemRef)
                                {
                                    i = itemdetails;
                                    string existingItemId1 = string.Empty;
                                    name = string.Empty;
                                    if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                        {
                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());
                                            foreach (Item item in col)
                                            {
                                                existingItemId1 = item.Id;

                                                // A group item found here is expanded, unlike in
                                                // CreateQBOEstimate. Each component in
                                                // item.ItemGroupDetail becomes a SalesItemLineDetail
                                                // line inside lineGroupItemLineDetail.Line, with the
                                                // component's ItemRef and Qty.
                                                if (item.Type == ItemTypeEnum.Group)
                                                {

                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                    int linecount_g = 1;
                                                    // The first AddLine call cuts this ten-slot array
                                                    // down to one slot. After n components the array
                                                    // holds exactly n lines.
                                                    Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                    foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                    {
                                                        // A failure for one component is caught and ignored.
                                                        // If it happens before AddLine, that component is
                                                        // left out.
                                                        try
                                                        {
                                                            Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                            Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                            lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                            lineGroups_g.Qty = groupItemRow.Qty;
                                                            lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                            // The component is looked up by the trimmed name of
                                                            // its ItemRef, using the lookup meant for bundles.
                                                            var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                            foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                            {
                                                                lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                // The line Id is set to the component item's Id, and
                                                                // the item's income account becomes ItemAccountRef.
                                                                lineGroup_g.Id = item12.Id;
                                                                lineGroup_g.DetailTypeSpecified = true;
                                                                lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                try
                                                                {
                                                                    // The amount is the quantity times the item's unit
                                                                    // price rounded half to even to 2 places. For
                                                                    // example, quantity 3 and unit price 4.125 give 4.12
                                                                    // and an amount of 12.36. A failure here skips only
                                                                    // the amount and the unit price.
                                                                    lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                    lineGroup_g.AmountSpecified = true;

                                                                    lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                    lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                }
                                                                catch
                                                                {

                                                                }

                                                                lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                            }

                                                            lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                            // Reassigned after each component, because AddLine
                                                            // returns a new array each time.
                                                            lineGroupItemLineDetail.Line = lines_online_g;
                                                            int tyg = linecount_g;
                                                            linecount_g = tyg + 1;

                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }
                                                }

                                            }

                                            // The imported SKU text becomes the reference name,
                                            // and the looked-up Id its Value.
                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.SKU, Value = existingItemId1 };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.SKU, Value = existingItemId1 };
                                            }

                                        }
                                        else if (i.Name != null)
                                        {
                                            // Every name except the SHIPPING_ITEM_ID literal goes
                                            // through the cache and the online lookup.
                                            if (i.Name != "SHIPPING_ITEM_ID")
                                            {
                                                existingItemId1 = string.Empty;

                                                // The cache maps Ids to names, and a match is
                                                // overridden whenever the online search finds an
                                                // item.
                                                foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                {
                                                    if (i.Name.Trim() == de.Value.ToString())
                                                    {
                                                        existingItemId1 = de.Key.ToString();
                                                    }
                                                }

                                                var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());

                                                foreach (Item item in col)
                                                {
                                                    existingItemId1 = item.Id;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {

                                                        // Same expansion of group components as in the SKU
                                                        // path.
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                        int linecount_g = 1;
                                                        // Cut to one slot by the first AddLine, as in the
                                                        // SKU path.
                                                        Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                        foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                        {
                                                            try
                                                            {
                                                                Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                                Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                                lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                                lineGroups_g.Qty = groupItemRow.Qty;
                                                                lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                                var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                                foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                                {
                                                                    lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                    lineGroup_g.Id = item12.Id;
                                                                    lineGroup_g.DetailTypeSpecified = true;
                                                                    lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                    try
                                                                    {
                                                                        // Quantity times the unit price rounded to 2 places,
                                                                        // half to even. For example, 2 × 10.50 gives 21.00.
                                                                        lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                        lineGroup_g.AmountSpecified = true;

                                                                        lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                        lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                                }

                                                                lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                                lineGroupItemLineDetail.Line = lines_online_g;
                                                                int tyg = linecount_g;
                                                                linecount_g = tyg + 1;

                                                            }
                                                            catch (Exception ex)
                                                            {

                                                            }
                                                        }
                                                    }

                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.Name, Value = existingItemId1 };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.Name, Value = existingItemId1 };
                                                }


                                            }
                                            else if (i.Name == "SHIPPING_ITEM_ID")
                                            {
                                                // The literal is passed through as the reference
                                                // Value, with no name.
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { Value = "SHIPPING_ITEM_ID" };
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // With SKULookup on, the line's ItemRef collection is
                                        // walked again inside the outer loop, and the last SKU
                                        // match decides the reference.
                                        foreach (OnlineEntities.ItemRef sku in SalesItemLine.ItemRef)
                                        {
                                            if (sku.SKU != null)
                                            {
                                                var col = await CommonUtilities.GetSKUItemExistsInOnlineQBO(sku.SKU.Trim());

                                                foreach (Item item in col)
                                                {
                                                    existingItemId1 = item.Id;
                                                    // The fully qualified name from QuickBooks replaces
                                                    // the imported name.
                                                    name = item.FullyQualifiedName;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {

                                                        // Group items found through the SKU lookup are
                                                        // expanded the same way.
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                        int linecount_g = 1;
                                                        Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                        foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                        {
                                                            try
                                                            {
                                                                Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                                Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                                lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                                lineGroups_g.Qty = groupItemRow.Qty;
                                                                lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                                var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                                foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                                {
                                                                    lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                    lineGroup_g.Id = item12.Id;
                                                                    lineGroup_g.DetailTypeSpecified = true;
                                                                    lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                    try
                                                                    {
                                                                        // The component amount comes from the item's stored
                                                                        // price, not from the import.
                                                                        lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                        lineGroup_g.AmountSpecified = true;

                                                                        lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                        lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                                }

                                                                lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                                lineGroupItemLineDetail.Line = lines_online_g;
                                                                int tyg = linecount_g;
                                                                linecount_g = tyg + 1;

                                                            }
                                                            catch (Exception ex)
                                                            {

                                                            }
                                                        }
                                                    }

                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    // Group items carry the reference on GroupItemRef;
                                                    // other items carry it on ItemRef.
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = name, Value = existingItemId1 };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = name, Value = existingItemId1 };
                                                }
                                            }
                                        }
                                    }
                                }
                                // The line-level class is looked up by trimmed name, and the last
                                // Id is kept.
                                foreach (OnlineEntities.ClassRef classRef1 in SalesItemLine.ClassRef)
                                {
                                    OnlineEntities.ClassRef s = classRef1;
                                    name = string.Empty;
                                    if (s.Name != null)
                                    {
                                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                                        foreach (Class classitem in col)
                                        {
                                            name = classitem.Id;

                                        }
                                        lineSalesItemLineDetail.ClassRef = new ReferenceType { name = s.Name, Value = name };
                                    }
                                }
                                // Amount rules as in CreateQBOEstimate: unchanged for US,
                                // converted or rounded for non-US according to GrossNet and
                                // TaxExcluded.
                                if (l.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = Convert.ToDecimal(l.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {
                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Cleared per line, so a line whose tax code has no
                                                // rate is only rounded.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                // The last TaxRateRef name of the matching tax codes
                                                // decides the rate used.
                                                foreach (TaxCodeRef taxRefCode in SalesItemLine.TaxCodeRef)
                                                {
                                                    if (taxRefCode.Name != null)
                                                    {
                                                        var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxRefCode.Name.Trim());

                                                        if (col != null && col.Count > 0)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                                            {

                                                                foreach (TaxRateDetail taxRateDetail in taxCode.SalesTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = taxRateDetail.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                var col1 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (col1 != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate taxRate in col1)
                                                    {
                                                        ratevalue = taxRate.RateValue.ToString();
                                                    }
                                                }

                                                if (ratevalue != string.Empty)
                                                {
                                                    // Net = gross / (1 + rate / 100), rounded half away
                                                    // from zero. For example, 230 at rate 15 gives
                                                    // 200.00.
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                // Tax-inclusive and NotApplicable estimates keep the
                                                // gross amount, rounded to cents.
                                                Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;

                                            }
                                        }
                                        else
                                        {
                                            // Without GrossNet, non-US amounts pass through
                                            // unchanged.
                                            Line.Amount = Convert.ToDecimal(l.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }


                                // Unit price precision: 7 places for US and for non-GrossNet, 2
                                // places in the other gross/net modes.
                                if (SalesItemLine.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {

                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (SalesItemLine.LineQty != null)
                                                {
                                                    // Derived from the net Line.Amount set above, so it
                                                    // depends on that block running first. A net 80.00
                                                    // for quantity 3 gives 26.666..., which rounds to
                                                    // 26.67.
                                                    lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round((Line.Amount / (Convert.ToDecimal(SalesItemLine.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice),7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }



                                // Quantity is routed to the group or the sales detail according to
                                // DetailType.
                                if (SalesItemLine.LineQty != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.Quantity = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineGroupItemLineDetail.QuantitySpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineSalesItemLineDetail.QtySpecified = true;
                                    }

                                }
                                // The service date follows the same group or sales routing.
                                if (SalesItemLine.ServiceDate != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineGroupItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;

                                    }
                                }


                                // For non-US companies, tax codes feed the per-code totals used
                                // for the tax lines after the loop.
                                foreach (OnlineEntities.TaxCodeRef itemdetails in SalesItemLine.TaxCodeRef)
                                {
                                    taxCoderef = itemdetails;
                                    if (taxCoderef.Name != null)
                                    {
                                        name = string.Empty;
                                        // US names other than TAX and NON get an empty Value.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")

                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                name = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                name = "NON";
                                            }
                                        }
                                        else
                                        {
                                            // The first code of the estimate fills index 0 of the
                                            // starting arrays.
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                int tyg = array_count;
                                                array_count = tyg + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);
                                            }
                                            else
                                            {
                                                int accountRow;
                                                // accountRow is declared outside the loop, so it
                                                // keeps the matching index after the break, or
                                                // array_count when there is no match.
                                                for (accountRow = 0; accountRow < array_count; accountRow++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[accountRow])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }

                                                if (!taxFlag)
                                                {
                                                    // Adds this line's net and gross amounts to the
                                                    // matching code's totals.
                                                    if (taxCoderef.Name == Array_taxcodeName[accountRow])
                                                    {
                                                        Array_taxAmount[accountRow] = Array_taxAmount[accountRow] + Line.Amount;
                                                        Array_AmountWithTax[accountRow] = Array_AmountWithTax[accountRow] + Convert.ToDecimal(l.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A code not yet seen grows all three arrays in
                                                    // step.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);
                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }
                                            // Gets the tax code Id for the line reference, and the
                                            // last match wins.
                                            var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());

                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                            {
                                                name = taxCode.Id;
                                            }
                                        }

                                        {
                                            lineSalesItemLineDetail.TaxCodeRef = new ReferenceType { name = taxCoderef.Name, Value = name };
                                        }

                                    }
                                }
                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                {
                                    Line.AnyIntuitObject = lineGroupItemLineDetail;
                                }
                                else
                                {
                                    Line.AnyIntuitObject = lineSalesItemLineDetail;
                                }

                                // Stores the first line in slot 0, the slot created at
                                // declaration.
                                lines_online[linecount - 1] = Line;
                            }
                        }
                        // Discount entries switch the same Line to DiscountLineDetail.
                        if (l.DiscountLineDetail.Count > 0)
                        {
                            foreach (OnlineEntities.DiscountLineDetail discountItem in l.DiscountLineDetail)
                            {
                                if (discountItem.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(discountItem.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }

                                if (discountItem != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (discountItem.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = Convert.ToBoolean(discountItem.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (discountItem.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = Convert.ToDecimal(discountItem.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (DiscountAccountRef account in discountItem.DiscountAccountRef)
                                {

                                    if (account.Name != null && account.Name != string.Empty && account.Name != "")
                                    {
                                        // The account reference comes from QBOGetAccountDetails,
                                        // and the last named account wins.
                                        ReferenceType mem = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name);
                                        DiscountLineDetail.DiscountAccountRef = new ReferenceType { name = mem.name, Value = mem.Value };
                                    }
                                }
                                Line.AnyIntuitObject = DiscountLineDetail;
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Sets the estimate's lines to the array that now holds this first line.
                        addedEstimate.Line = AddLine(lines_online, Line, linecount);

                    }
                    else if (SKUFlag)
                    {

                        // Handles every line after the first. In append mode it handles every
                        // imported line, placing each one after the lines of PreviousData.
                        Line = new Intuit.Ipp.Data.Line();
                        lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                        lineGroupItemLineDetail = new GroupLineDetail();
                        DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();

                        int ty = linecount;
                        // Incremented before building, so the new line lands at index linecount -
                        // 1, just after the last one stored.
                        linecount = ty + 1;
                        if (l.SalesItemLineDetail.Count > 0)
                        {
                            Line.Description = l.LineDescription;
                            foreach (OnlineEntities.SalesItemLineDetail sa in l.SalesItemLineDetail)
                            {
                                SalesItemLine = sa;
                                if (SalesItemLine != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                foreach (OnlineEntities.ItemRef itemdetails in SalesItemLine.ItemRef)
                                {
                                    i = itemdetails;
                                    name = string.Empty;
                                    string existingItemId1 = string.Empty;

                                    if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup)
                                    {
                                        // The SKU-first search happens only when newSKUItem is set
                                        // on GetInstance(). It is not cleared by this method.
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                        {
                                            var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim());

                                            foreach (Item item in col)
                                            {
                                                name = item.Id;

                                                if (item.Type == ItemTypeEnum.Group)
                                                {

                                                    Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                    int linecount_g = 1;
                                                    // Shrunk to one slot by the first AddLine and then
                                                    // grown one slot per component.
                                                    Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                    foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                    {
                                                        try
                                                        {
                                                            Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                            Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                            lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                            lineGroups_g.Qty = groupItemRow.Qty;
                                                            lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                            // Each component is looked up by its ItemRef name
                                                            // for its Id, income account and unit price.
                                                            var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                            foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                            {
                                                                lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                lineGroup_g.Id = item12.Id;
                                                                lineGroup_g.DetailTypeSpecified = true;
                                                                lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                try
                                                                {
                                                                    // Component amount = Qty × unit price rounded to 2
                                                                    // places. Qty 5 at 1.999 gives 2.00 and an amount of
                                                                    // 10.00.
                                                                    lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                    lineGroup_g.AmountSpecified = true;

                                                                    lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                    lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                }
                                                                catch
                                                                {

                                                                }

                                                                lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                            }

                                                            // The group detail is pointed at the newest array
                                                            // after every component.
                                                            lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                            lineGroupItemLineDetail.Line = lines_online_g;
                                                            int tyg = linecount_g;
                                                            linecount_g = tyg + 1;

                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }
                                                }

                                            }

                                            // The SKU text becomes the name and the looked-up Id
                                            // the Value.
                                            if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                            {
                                                lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.SKU, Value = name };
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.SKU, Value = name };

                                            }



                                        }
                                        else if (i.Name != null)
                                        {
                                            // Names other than the SHIPPING_ITEM_ID literal are
                                            // resolved through the cache and then online.
                                            if (i.Name != "SHIPPING_ITEM_ID")
                                            {
                                                name = string.Empty;

                                                // A cached Id is kept only when the online search
                                                // returns no item.
                                                foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                {
                                                    if (i.Name.Trim() == de.Value.ToString())
                                                    {
                                                        name = de.Key.ToString();
                                                    }
                                                }


                                                // The online search overrides the cached Id with the
                                                // last item it returns.
                                                var col = await CommonUtilities.GetItemExistsInOnlineQBO(i.Name.Trim());

                                                foreach (Item item in col)
                                                {
                                                    name = item.Id;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {

                                                        // Group expansion, as on the other paths.
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                        int linecount_g = 1;
                                                        Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                        foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                        {
                                                            try
                                                            {
                                                                Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                                Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                                lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                                lineGroups_g.Qty = groupItemRow.Qty;
                                                                lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                                var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                                foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                                {
                                                                    lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                    lineGroup_g.Id = item12.Id;
                                                                    lineGroup_g.DetailTypeSpecified = true;
                                                                    lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                    try
                                                                    {
                                                                        // Amount from the component's stored unit price,
                                                                        // rounded half to even to cents.
                                                                        lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                        lineGroup_g.AmountSpecified = true;

                                                                        lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                        lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                                }

                                                                lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                                lineGroupItemLineDetail.Line = lines_online_g;
                                                                int tyg = linecount_g;
                                                                linecount_g = tyg + 1;

                                                            }
                                                            catch (Exception ex)
                                                            {

                                                            }
                                                        }
                                                    }


                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = i.Name, Value = name };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = i.Name, Value = name };
                                                }

                                            }
                                            else if (i.Name == "SHIPPING_ITEM_ID")
                                            {
                                                // Pass-through of the SHIPPING_ITEM_ID literal as
                                                // the Value.
                                                lineSalesItemLineDetail.ItemRef = new ReferenceType { Value = "SHIPPING_ITEM_ID" };
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // SKU-based lookup that walks the whole ItemRef collection
                                        // again, and the last match wins.
                                        foreach (OnlineEntities.ItemRef sku in SalesItemLine.ItemRef)
                                        {
                                            if (sku.SKU != null)
                                            {
                                                var col = await CommonUtilities.GetSKUItemExistsInOnlineQBO(sku.SKU.Trim());

                                                foreach (Item item in col)
                                                {
                                                    name = item.Id;
                                                    // name holds the Id and existingItemId1 the fully
                                                    // qualified name, so the reference below uses them
                                                    // the other way round.
                                                    existingItemId1 = item.FullyQualifiedName;

                                                    if (item.Type == ItemTypeEnum.Group)
                                                    {

                                                        // Group items are expanded here too.
                                                        Line.DetailType = LineDetailTypeEnum.GroupLineDetail;
                                                        int linecount_g = 1;
                                                        Intuit.Ipp.Data.Line[] lines_online_g = new Intuit.Ipp.Data.Line[10];

                                                        foreach (ItemComponentLine groupItemRow in item.ItemGroupDetail)
                                                        {
                                                            try
                                                            {
                                                                Intuit.Ipp.Data.Line lineGroup_g = new Intuit.Ipp.Data.Line();
                                                                Intuit.Ipp.Data.SalesItemLineDetail lineGroups_g = new Intuit.Ipp.Data.SalesItemLineDetail();

                                                                lineGroups_g.ItemRef = groupItemRow.ItemRef;
                                                                lineGroups_g.Qty = groupItemRow.Qty;
                                                                lineGroups_g.QtySpecified = groupItemRow.QtySpecified;


                                                                var item1 = await CommonUtilities.GetItemExistsInOnlineQBOForBundling(groupItemRow.ItemRef.name.Trim());

                                                                foreach (Intuit.Ipp.Data.Item item12 in item1)
                                                                {
                                                                    lineGroup_g.DetailType = LineDetailTypeEnum.SalesItemLineDetail;
                                                                    lineGroup_g.Id = item12.Id;
                                                                    lineGroup_g.DetailTypeSpecified = true;
                                                                    lineGroups_g.ItemAccountRef = item12.IncomeAccountRef;

                                                                    try
                                                                    {
                                                                        // Amount = component Qty × the item's unit price
                                                                        // rounded to 2 places.
                                                                        lineGroup_g.Amount = (lineGroups_g.Qty) * (Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2));
                                                                        lineGroup_g.AmountSpecified = true;

                                                                        lineGroups_g.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(item12.UnitPrice), 2);
                                                                        lineGroups_g.ItemElementName = ItemChoiceType.UnitPrice;

                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                    lineGroup_g.AnyIntuitObject = lineGroups_g;
                                                                }

                                                                // AddLine returns a new array, which replaces the
                                                                // group detail's Line array.
                                                                lines_online_g = AddLine(lines_online_g, lineGroup_g, linecount_g);
                                                                lineGroupItemLineDetail.Line = lines_online_g;
                                                                int tyg = linecount_g;
                                                                linecount_g = tyg + 1;

                                                            }
                                                            catch (Exception ex)
                                                            {

                                                            }

                                                        }
                                                    }

                                                }

                                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                                {
                                                    // The fully qualified name becomes the reference
                                                    // name, and the Id its Value.
                                                    lineGroupItemLineDetail.GroupItemRef = new ReferenceType { name = existingItemId1, Value = name };
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.ItemRef = new ReferenceType { name = existingItemId1, Value = name };
                                                }
                                            }
                                        }
                                    }
                                }
                                // Uses its own Id variable instead of name. An unknown class is
                                // sent with an empty Value.
                                foreach (OnlineEntities.ClassRef classRef1 in SalesItemLine.ClassRef)
                                {
                                    OnlineEntities.ClassRef s = classRef1;
                                    string existingClassId1 = string.Empty; ;
                                    if (s.Name != null)
                                    {
                                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                                        foreach (Class classitem in col)
                                        {
                                            existingClassId1 = classitem.Id;

                                        }
                                        lineSalesItemLineDetail.ClassRef = new ReferenceType { name = s.Name, Value = existingClassId1 };
                                    }
                                }
                                // Amount rules as for the first line.
                                if (l.LineAmount != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        Line.Amount = Convert.ToDecimal(l.LineAmount);
                                        Line.AmountSpecified = true;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {
                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                // Cleared per line, so the rate of an earlier line
                                                // is not reused.
                                                taxRateRefName = string.Empty;
                                                ratevalue = string.Empty;
                                                foreach (TaxCodeRef taxRefCode in SalesItemLine.TaxCodeRef)
                                                {
                                                    if (taxRefCode.Name != null)
                                                    {
                                                        var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxRefCode.Name.Trim());

                                                        if (col != null && col.Count > 0)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                                            {

                                                                foreach (TaxRateDetail taxRateDetail in taxCode.SalesTaxRateList.TaxRateDetail)
                                                                {
                                                                    taxRateRefName = taxRateDetail.TaxRateRef.name;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Looks up the rate named by this line's tax code.
                                                var col1 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                if (col1 != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.TaxRate taxRate in col1)
                                                    {
                                                        ratevalue = taxRate.RateValue.ToString();
                                                    }
                                                }

                                                if (ratevalue != string.Empty)
                                                {
                                                    // Net conversion. For example, 11.00 at rate 10
                                                    // gives 10.00.
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                                else
                                                {
                                                    Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                            else
                                            {
                                                Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                Line.AmountSpecified = true;

                                            }
                                        }
                                        else
                                        {
                                            Line.Amount = Convert.ToDecimal(l.LineAmount);
                                            Line.AmountSpecified = true;
                                        }
                                    }
                                }

                                // Unit price rules as for the first line.
                                if (SalesItemLine.LineUnitPrice != null)
                                {
                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                    {
                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                        lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                    }
                                    else
                                    {
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                        {

                                            if (estimate.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                            {
                                                if (SalesItemLine.LineQty != null)
                                                {
                                                    // Recomputed from the net amount divided by the
                                                    // quantity.
                                                    lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round((Line.Amount / (Convert.ToDecimal(SalesItemLine.LineQty))), 2);
                                                    lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                                }
                                            }
                                            else
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = Decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                            }
                                        }
                                        else
                                        {
                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                            lineSalesItemLineDetail.ItemElementName = ItemChoiceType.UnitPrice;
                                        }
                                    }
                                }



                                // The quantity follows the group or sales choice made during the
                                // item lookup.
                                if (SalesItemLine.LineQty != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.Quantity = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineGroupItemLineDetail.QuantitySpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                        lineSalesItemLineDetail.QtySpecified = true;
                                    }

                                }
                                // The service date follows the same choice.
                                if (SalesItemLine.ServiceDate != null)
                                {
                                    if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                    {
                                        lineGroupItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineGroupItemLineDetail.ServiceDateSpecified = true;
                                    }
                                    else
                                    {
                                        lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                        lineSalesItemLineDetail.ServiceDateSpecified = true;
                                    }
                                }

                                // Adds this line to the per-code totals collected across the whole
                                // estimate.
                                foreach (OnlineEntities.TaxCodeRef itemdetails in SalesItemLine.TaxCodeRef)
                                {
                                    taxCoderef = itemdetails;
                                    if (taxCoderef.Name != null)
                                    {
                                        name = string.Empty;
                                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")

                                        {
                                            if (taxCoderef.Name == "TAX")
                                            {
                                                name = "TAX";
                                            }
                                            else if (taxCoderef.Name == "NON")
                                            {
                                                name = "NON";
                                            }
                                        }
                                        else
                                        {
                                            if (array_count == 0)
                                            {
                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                int tyg = array_count;
                                                array_count = tyg + 1;
                                                Array_taxAmount[0] = Line.Amount;
                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);
                                            }
                                            else
                                            {
                                                int accountRow;
                                                // Linear search for the code name; a match leaves
                                                // accountRow on it.
                                                for (accountRow = 0; accountRow < array_count; accountRow++)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[accountRow])
                                                    {
                                                        taxFlag = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        taxFlag = true;
                                                    }
                                                }

                                                // On a match, the totals at that index are
                                                // increased.
                                                if (!taxFlag)
                                                {
                                                    if (taxCoderef.Name == Array_taxcodeName[accountRow])
                                                    {
                                                        Array_taxAmount[accountRow] = Array_taxAmount[accountRow] + Line.Amount;
                                                        Array_AmountWithTax[accountRow] = Array_AmountWithTax[accountRow] + Convert.ToDecimal(l.LineAmount);
                                                    }
                                                }
                                                else
                                                {
                                                    // A new code adds a slot to each array.
                                                    array_count = array_count + 1;
                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                    Array.Resize(ref Array_AmountWithTax, array_count);
                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                    taxFlag = false;
                                                }
                                            }

                                            // The tax code Id for the line comes from the last
                                            // match.
                                            var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());

                                            foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                            {
                                                name = taxCode.Id;
                                            }
                                        }

                                        {
                                            lineSalesItemLineDetail.TaxCodeRef = new ReferenceType { name = taxCoderef.Name, Value = name };
                                        }
                                    }
                                }
                                if (Line.DetailType == LineDetailTypeEnum.GroupLineDetail)
                                {
                                    Line.AnyIntuitObject = lineGroupItemLineDetail;
                                }
                                else
                                {
                                    Line.AnyIntuitObject = lineSalesItemLineDetail;
                                }
                                // Grows the array to linecount and stores the line at the new last
                                // slot.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Discount entries of an appended line are written into that line's own
                        // new objects.
                        if (l.DiscountLineDetail.Count > 0)
                        {

                            foreach (OnlineEntities.DiscountLineDetail discountItem in l.DiscountLineDetail)
                            {
                                if (discountItem.LineDiscountAmount != null)
                                {
                                    Line.Amount = Convert.ToDecimal(discountItem.LineDiscountAmount);
                                    Line.AmountSpecified = true;
                                }

                                if (discountItem != null)
                                {
                                    Line.DetailType = LineDetailTypeEnum.DiscountLineDetail;
                                    Line.DetailTypeSpecified = true;
                                }
                                if (discountItem.PercentBased != null)
                                {
                                    DiscountLineDetail.PercentBased = Convert.ToBoolean(discountItem.PercentBased);
                                    DiscountLineDetail.PercentBasedSpecified = true;
                                }
                                if (discountItem.DiscountPercent != null)
                                {
                                    DiscountLineDetail.DiscountPercent = Convert.ToDecimal(discountItem.DiscountPercent);
                                    DiscountLineDetail.DiscountPercentSpecified = true;
                                }
                                foreach (DiscountAccountRef account in discountItem.DiscountAccountRef)
                                {
                                    if (account.Name != null && account.Name != string.Empty && account.Name != "")
                                    {
                                        ReferenceType mem = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(account.Name);
                                        DiscountLineDetail.DiscountAccountRef = new ReferenceType { name = mem.name, Value = mem.Value };
                                    }
                                }
                                Line.AnyIntuitObject = DiscountLineDetail;
                                // Resizing to the current linecount is a no-op when the sales part
                                // already grew the array.
                                Array.Resize(ref lines_online, linecount);
                                lines_online[linecount - 1] = Line;
                            }
                        }

                        // Assigned after every line, so the estimate's Line array includes every
                        // existing and appended line so far.
                        addedEstimate.Line = AddLine(lines_online, Line, linecount);
                    }

                }


                // Non-US gross/net tax-excluded estimates get their tax lines from the totals
                // gathered in the line loop.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                {

                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                    {
                        // In append mode addedEstimate started as PreviousData, so this can see
                        // the previous estimate's GlobalTaxCalculation when the import set none.
                        // The test on the imported text below still requires an imported value.
                        if (addedEstimate.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                        {
                            if (estimate.GlobalTaxCalculation != null)
                            {
                                // Summed unrounded and rounded once at the end, as in
                                // CreateQBOEstimate.
                                decimal TotalTax;
                                TotalTax = 0;
                                LineGroup = new Intuit.Ipp.Data.Line();
                                Intuit.Ipp.Data.TxnTaxDetail txnTaxDetail = new Intuit.Ipp.Data.TxnTaxDetail();
                                Intuit.Ipp.Data.TaxLineDetail taxLineDetail = new Intuit.Ipp.Data.TaxLineDetail();
                                linecount_Group = 0;
                                // Visits each collected code in the order it first appeared.
                                while (linecount_Group < array_count)
                                {
                                    var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(Array_taxcodeName[linecount_Group].ToString().Trim());
                                    // Codes unknown online get no tax line and add nothing to
                                    // TotalTax.
                                    if (col.Count != 0)
                                    {
                                        LineGroup = new Intuit.Ipp.Data.Line();
                                        taxLineDetail = new Intuit.Ipp.Data.TaxLineDetail();
                                        foreach (Intuit.Ipp.Data.TaxCode taxCode in col)
                                        {
                                            if (taxCode.SalesTaxRateList.TaxRateDetail != null)
                                            {
                                                foreach (Intuit.Ipp.Data.TaxRateDetail taxRateDetail in taxCode.SalesTaxRateList.TaxRateDetail)
                                                {
                                                    // The last rate detail of the code supplies the rate
                                                    // reference and name. Otherwise the values from the
                                                    // previous code remain.
                                                    GstRef = taxRateDetail.TaxRateRef;
                                                    GSTtaxRateRefName = taxRateDetail.TaxRateRef.name;
                                                }
                                            }
                                        }

                                        LineGroup.DetailType = LineDetailTypeEnum.TaxLineDetail;
                                        LineGroup.DetailTypeSpecified = true;
                                        taxLineDetail.PercentBased = true;
                                        taxLineDetail.PercentBasedSpecified = true;
                                        taxLineDetail.TaxRateRef = GstRef;
                                        name = string.Empty;
                                        var col1 = await CommonUtilities.GetTaxRateExistsInOnlineQBO(GSTtaxRateRefName.Trim());

                                        foreach (Intuit.Ipp.Data.TaxRate TaxRateItem in col1)
                                        {
                                            name = TaxRateItem.RateValue.ToString();
                                        }
                                        // An empty rate makes Convert.ToDecimal throw
                                        // FormatException, which neither catch handles.
                                        decimal taxrate = Convert.ToDecimal(name);
                                        taxLineDetail.TaxPercent = (taxrate);
                                        taxLineDetail.TaxPercentSpecified = true;

                                        // Tax for the code = gross total − net total, rounded half
                                        // away from zero. For example, 57.50 − 50.00 gives 7.50.
                                        LineGroup.Amount = Math.Round(Convert.ToDecimal(Array_AmountWithTax[linecount_Group] - (Array_taxAmount[linecount_Group])), 2, MidpointRounding.AwayFromZero);
                                        LineGroup.AmountSpecified = true;
                                        // Unrounded sum, so TotalTax can differ by a cent from the
                                        // sum of the rounded tax lines.
                                        TotalTax = TotalTax + Convert.ToDecimal(Array_AmountWithTax[linecount_Group] - (Array_taxAmount[linecount_Group]));
                                        // The taxable base sent for the code is its net total
                                        // rounded to cents.
                                        taxLineDetail.NetAmountTaxable = Math.Round((Convert.ToDecimal(Array_taxAmount[linecount_Group])), 2, MidpointRounding.AwayFromZero);
                                        taxLineDetail.NetAmountTaxableSpecified = true;
                                        LineGroup.AnyIntuitObject = taxLineDetail;
                                        linecount1 = linecount1 + 1;
                                        Array.Resize(ref lines_online1, linecount1);
                                        lines_online1[linecount1 - 1] = LineGroup;
                                        // TaxLine receives the grown array after each found code.
                                        txnTaxDetail.TaxLine = AddLine(lines_online1, LineGroup, linecount1);

                                    }
                                    // The index advances whether or not the code was found, so
                                    // unknown codes are simply skipped.
                                    linecount_Group = linecount_Group + 1;
                                }
                                // Without any found code, TaxLine stays null and no tax detail is
                                // set here. In append mode PreviousData's own tax detail then
                                // remains.
                                if (txnTaxDetail.TaxLine != null)
                                {
                                    txnTaxDetail.TotalTax = (Math.Round(TotalTax, 2, MidpointRounding.AwayFromZero));
                                    txnTaxDetail.TotalTaxSpecified = true;
                                    addedEstimate.TxnTaxDetail = txnTaxDetail;
                                }
                            }
                        }
                    }
                }


                // US companies take tax detail from the imported entries.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                {
                    foreach (OnlineEntities.TxnTaxDetail taxcodeName in estimate.TxnTaxDetail)
                    {
                        Intuit.Ipp.Data.TxnTaxDetail addedtxnTaxDetail1 = new Intuit.Ipp.Data.TxnTaxDetail();
                        if (taxcodeName.TxnTaxCodeRef != null)
                        {
                            foreach (TxnTaxCodeRef taxCodeName in taxcodeName.TxnTaxCodeRef)
                            {
                                Intuit.Ipp.Data.TaxCode taxcode = new Intuit.Ipp.Data.TaxCode();
                                taxcode.Name = taxCodeName.Name;
                                string existingTaxCodeId1 = string.Empty; ;
                                name = string.Empty;
                                name = taxcode.Name;
                                if (taxcode.Name != null)
                                {
                                    var col = await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxcode.Name.Trim());

                                    if (col != null)
                                    {
                                        foreach (Intuit.Ipp.Data.TaxCode colTaxcode in col)
                                        {
                                            existingTaxCodeId1 = colTaxcode.Id;
                                        }
                                        // Set whenever the lookup returns a collection. An empty
                                        // collection gives an empty Value.
                                        addedtxnTaxDetail1.TxnTaxCodeRef = new ReferenceType { name = name, Value = existingTaxCodeId1 };
                                    }
                                }
                            }
                        }

                        // Always true, so the last imported entry replaces TxnTaxDetail.
                        if (addedtxnTaxDetail1 != null)
                        {
                            addedEstimate.TxnTaxDetail = addedtxnTaxDetail1;
                        }
                    }
                }

                // Cache first, with keys as Ids and values as names. The online lookup runs only
                // when the cache has no match.
                foreach (CustomerRef customerRef2 in estimate.CustomerRef)
                {
                    OnlineEntities.CustomerRef customerRef = customerRef2;
                    name = string.Empty;

                    if (customerRef.Name != null)
                    {
                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingCustomerId)
                        {
                            if (customerRef.Name.Trim() == de.Value.ToString())
                            {
                                name = de.Key.ToString();
                            }
                        }

                        if (name == string.Empty)
                        {
                            var col = await CommonUtilities.GetCustomerExistsInQBOnline(customerRef.Name.Trim());

                            foreach (Customer customer in col)
                            {
                                name = customer.Id;
                            }
                        }
                        // The last named customer wins. An unresolved name is sent with an empty
                        // Value.
                        addedEstimate.CustomerRef = new ReferenceType { name = customerRef.Name, Value = name };
                    }
                }
                if (estimate.CustomerMemo != null)
                {
                    // Set only when a memo is given. Otherwise PreviousData's memo remains in
                    // append mode.
                    addedEstimate.CustomerMemo = new MemoRef { Value = estimate.CustomerMemo };
                }

                // The last billing address entry supplies every field. Nothing is assigned for an
                // empty collection.
                Intuit.Ipp.Data.PhysicalAddress addBillAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.BillAddr.Count > 0)
                {

                    foreach (BillAddr billAddr in estimate.BillAddr)
                    {
                        addBillAddr.Line1 = billAddr.BillLine1;
                        addBillAddr.Line2 = billAddr.BillLine2;
                        addBillAddr.Line3 = billAddr.BillLine3;
                        addBillAddr.City = billAddr.BillCity;
                        addBillAddr.Country = billAddr.BillCountry;
                        addBillAddr.CountrySubDivisionCode = billAddr.BillCountrySubDivisionCode;
                        addBillAddr.PostalCode = billAddr.BillPostalCode;
                        addBillAddr.Note = billAddr.BillNote;
                        addBillAddr.Line4 = billAddr.BillLine4;
                        addBillAddr.Line5 = billAddr.BillLine5;
                        addBillAddr.Lat = billAddr.BillAddrLat;
                        addBillAddr.Long = billAddr.BillAddrLong;
                    }

                    addedEstimate.BillAddr = addBillAddr;
                }

                // Shipping address from the last entry, set only when entries exist.
                Intuit.Ipp.Data.PhysicalAddress addShipAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.ShipAddr.Count > 0)
                {
                    foreach (ShipAddr shipAddr in estimate.ShipAddr)
                    {
                        addShipAddr.Line1 = shipAddr.ShipLine1;
                        addShipAddr.Line2 = shipAddr.ShipLine2;
                        addShipAddr.Line3 = shipAddr.ShipLine3;
                        addShipAddr.City = shipAddr.ShipCity;
                        addShipAddr.Country = shipAddr.ShipCountry;
                        addShipAddr.CountrySubDivisionCode = shipAddr.ShipCountrySubDivisionCode;
                        addShipAddr.PostalCode = shipAddr.ShipPostalCode;
                        addShipAddr.Note = shipAddr.ShipNote;
                        addShipAddr.Line4 = shipAddr.ShipLine4;
                        addShipAddr.Line5 = shipAddr.ShipLine5;
                        addShipAddr.Lat = shipAddr.ShipAddrLat;
                        addShipAddr.Long = shipAddr.ShipAddrLong;
                    }
                    addedEstimate.ShipAddr = addShipAddr;
                }

                // Ship-from address from the last entry, set only when entries exist.
                Intuit.Ipp.Data.PhysicalAddress addShipFromAddr = new Intuit.Ipp.Data.PhysicalAddress();
                if (estimate.ShipFromAddr.Count > 0)
                {
                    foreach (ShipFromAddr shipFromAddr in estimate.ShipFromAddr)
                    {
                        addShipFromAddr.Line1 = shipFromAddr.ShipLine1;
                        addShipFromAddr.Line2 = shipFromAddr.ShipLine2;
                        addShipFromAddr.Line3 = shipFromAddr.ShipLine3;
                        addShipFromAddr.City = shipFromAddr.ShipCity;
                        addShipFromAddr.Country = shipFromAddr.ShipCountry;
                        addShipFromAddr.CountrySubDivisionCode = shipFromAddr.ShipCountrySubDivisionCode;
                        addShipFromAddr.PostalCode = shipFromAddr.ShipPostalCode;
                        addShipFromAddr.Note = shipFromAddr.ShipNote;
                        addShipFromAddr.Line4 = shipFromAddr.ShipLine4;
                        addShipFromAddr.Line5 = shipFromAddr.ShipLine5;
                        addShipFromAddr.Lat = shipFromAddr.ShipAddrLat;
                        addShipFromAddr.Long = shipFromAddr.ShipAddrLong;
                    }
                    addedEstimate.ShipFromAddr = addShipFromAddr;
                }
                // Estimate-level class. The last named entry wins, with an empty Value when
                // unknown.
                foreach (OnlineEntities.ClassRef classRef1 in estimate.ClassRef)
                {
                    OnlineEntities.ClassRef s = classRef1;
                    name = string.Empty;
                    if (s.Name != null)
                    {
                        var col = await CommonUtilities.GetClassExistsInOnlineQBO(s.Name.Trim());

                        foreach (Class classitem in col)
                        {
                            name = classitem.Id;

                        }
                        addedEstimate.ClassRef = new ReferenceType { name = s.Name, Value = name };
                    }
                }

                // Sales terms are resolved to the last matching term Id.
                foreach (SalesTermRef salesTermRef in estimate.SalesTermRef)
                {

                    name = string.Empty;

                    if (salesTermRef.Name != null)
                    {
                        var col = await CommonUtilities.GetTermDetailsExistsInOnlineQBO(salesTermRef.Name.Trim());

                        foreach (Term item in col)
                        {
                            name = item.Id;
                        }
                        addedEstimate.SalesTermRef = new ReferenceType { name = salesTermRef.Name, Value = name };
                    }
                }

                // Ship method sent by name as both name and Value.
                if (estimate.ShipMethodRef.Count > 0)
                {
                    string shipMethRef = string.Empty;
                    foreach (ShipMethodRef shipMethRefList in estimate.ShipMethodRef)
                    {
                        shipMethRef = shipMethRefList.Name;
                    }
                    addedEstimate.ShipMethodRef = new ReferenceType { name = shipMethRef, Value = shipMethRef };
                }

                // Parsed with the current culture and sent only when present.
                if (estimate.ShipDate != null)
                {
                    addedEstimate.ShipDate = Convert.ToDateTime(estimate.ShipDate);
                    addedEstimate.ShipDateSpecified = true;
                }

                // Exact enum-name match. Other text leaves PrintStatus as it is.
                if (estimate.PrintStatus != null)
                {
                    if (estimate.PrintStatus == PrintStatusEnum.HasAllInfo.ToString())
                    {
                        addedEstimate.PrintStatus = PrintStatusEnum.HasAllInfo;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                    else if (estimate.PrintStatus == PrintStatusEnum.NeedToPrint.ToString())
                    {
                        addedEstimate.PrintStatus = PrintStatusEnum.NeedToPrint;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                    else if (estimate.PrintStatus == PrintStatusEnum.PrintComplete.ToString())
                    {

                        addedEstimate.PrintStatus = PrintStatusEnum.PrintComplete;
                        addedEstimate.PrintStatusSpecified = true;
                    }
                }
                // The three enum names and the two SendNow spellings are the only recognised
                // values.
                if (estimate.EmailStatus != null)
                {
                    if (estimate.EmailStatus == EmailStatusEnum.NotSet.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.NotSet;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == EmailStatusEnum.EmailSent.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.EmailSent;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == EmailStatusEnum.NeedToSend.ToString())
                    {
                        addedEstimate.EmailStatus = EmailStatusEnum.NeedToSend;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                    else if (estimate.EmailStatus == "SendNow" || estimate.EmailStatus == "sendnow")
                    {
                        // SendNow is stored as EmailSent and also triggers the send after the
                        // update.
                        addedEstimate.EmailStatus = EmailStatusEnum.EmailSent;
                        addedEstimate.EmailStatusSpecified = true;
                    }
                }
                // Needed for the send step below, which reads addedEstimate.BillEmail.
                if (estimate.BillEmail != null)
                {
                    Intuit.Ipp.Data.EmailAddress emailAddr = new Intuit.Ipp.Data.EmailAddress();
                    emailAddr.Address = estimate.BillEmail;
                    addedEstimate.BillEmail = emailAddr;
                }

                // Convert.ToBoolean accepts only true or false text, in any letter case.
                if (estimate.ApplyTaxAfterDiscount != null)
                {
                    addedEstimate.ApplyTaxAfterDiscount = Convert.ToBoolean(estimate.ApplyTaxAfterDiscount);
                    addedEstimate.ApplyTaxAfterDiscountSpecified = true;
                }
                // Fills ExpirationDate from the imported Expiration text.
                if (estimate.Expiration != null)
                {
                    addedEstimate.ExpirationDate = Convert.ToDateTime(estimate.Expiration);
                    addedEstimate.ExpirationDateSpecified = true;
                }
                if (estimate.AcceptedBy != null)
                {
                    addedEstimate.AcceptedBy = estimate.AcceptedBy;
                }
                // Parsed with the current culture and sent only when present.
                if (estimate.AcceptedDate != null)
                {
                    addedEstimate.AcceptedDate = Convert.ToDateTime(estimate.AcceptedDate);
                    addedEstimate.AcceptedDateSpecified = true;
                }

                // The last currency entry's Name is sent as both name and Value.
                if (estimate.CurrencyRef.Count > 0)
                {
                    string currencyRef = string.Empty;
                    foreach (CurrencyRef currency in estimate.CurrencyRef)
                    {
                        currencyRef = currency.Name;
                    }
                    addedEstimate.CurrencyRef = new ReferenceType { name = currencyRef, Value = currencyRef };
                }


                estimateAdded = new Estimate();
                // Sends the update under the given Id and SyncToken and returns the saved copy.
                // Unlike CreateQBOEstimate, newSKUItem is not cleared here.
                estimateAdded = dataService.Update<Estimate>(addedEstimate);

                if (estimateAdded != null)
                {
                    // Emailing follows the same rule as on create: only for SendNow and only with
                    // a billing email.
                    if (estimate.EmailStatus == "SendNow" || estimate.EmailStatus == "sendnow")
                    {
                        if (estimate.BillEmail != null)
                        {
                            try
                            {
                                // Send errors are swallowed, so the update still counts as a
                                // success.
                                dataService.SendEmail<Estimate>(estimateAdded, addedEstimate.BillEmail.Address);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (IdsException Idsex)
            {
                // An IdsException whose message is exactly "Unauthorized-401" sets the static
                // TransactionImporter.isOnlineConnected flag to false. The error text is still
                // recorded below.
                if (Idsex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }

                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;
                // Uses the Detail of the first inner error when the inner exception lists any, and
                // otherwise the exception's own Message.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = Idsex.InnerException != null && Idsex.InnerException.InnerExceptions.Count > 0 ? ((IdsException)Idsex.InnerException).InnerExceptions[0].Detail.ToString() : Idsex.Message;

            }
            catch (System.Net.WebException Webex)
            {
                // Connection failures get a fixed message instead of the exception text.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }
            finally
            {
                // On success the new Id and SyncToken are stored on GetInstance(). The caller
                // needs that SyncToken for any later update of this estimate.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && estimateAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = estimateAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = estimateAdded.SyncToken;
                }
            }

            // As in CreateQBOEstimate, the result comes only from getError, which this method
            // writes only when an exception is caught.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            return true;
        }
    }
}
