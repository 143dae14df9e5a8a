/*
 * Builds a QuickBooks Online recurring transaction from one imported record and adds it through
 * the Intuit data service. CreateQBORecurring reads the record's TransType and fills an Invoice,
 * Bill, Sales Receipt or Journal Entry. It copies the schedule text into a RecurringScheduleInfo
 * and turns customer, vendor, item, class, tax, account, department and entity names into IDs,
 * using cached tables and online lookups on the shared CommonUtilities instance. AddLine widens
 * the output line array one slot at a time. Caught errors go into that instance's getError text,
 * and after a successful add the new ID and SyncToken are stored there too.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using C = OnlineDataProcessingsImportClass;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Carries one imported recurring record, which CreateQBORecurring reads through its coll
    /// parameter: the transaction type, the recurring name and schedule as strings, a template
    /// reference, customer names and input lines. Reference and collection fields start as new
    /// empty objects, so a record that never sets them yields no lines and no customer instead of a
    /// null error. The string fields start null.
    /// </summary>
    public class OnlineRecurringQBEntry


    {
        #region Private Properties

        private string m_DocNumber;
        /// <summary>
        /// Template reference for the recurring transaction. Only its Value is copied onto the
        /// outgoing transaction; its name is dropped. It starts as an empty ReferenceType, so the
        /// null check in CreateQBORecurring passes unless a caller assigns null.
        /// </summary>
        private Intuit.Ipp.Data.ReferenceType m_RecurDataRef = new Intuit.Ipp.Data.ReferenceType();
        /// <summary>
        /// Holds the recurring name, the recur type, the active flag and a ScheduleInfo whose
        /// fields are all strings. Each schedule string is parsed only when it is neither null nor
        /// empty. ScheduleInfo itself is read without a null check, so if it is null the first
        /// access throws and the running section's catch reports the message.
        /// </summary>
        private OnlineEntities.RecurringInfo m_RecurringInfoRef = new OnlineEntities.RecurringInfo();
        private OnlineEntities.CurrencyRef m_CurrencyRefRef = new OnlineEntities.CurrencyRef();
        /// <summary>
        /// Customer names; for bills the same entries are treated as vendor names. Every entry with
        /// a name is resolved, and each resolution overwrites the single reference on the outgoing
        /// object. With several entries, the last named one is the one sent.
        /// </summary>
        private Collection<OnlineEntities.CustomerRef> m_CustomerRef = new Collection<OnlineEntities.CustomerRef>();
        /// <summary>
        /// Input lines in their original order. The first fills output slot 0 and each later one
        /// adds a slot. A later line with discount details adds one more slot for its discount
        /// line, placed right after its sales or expense line.
        /// </summary>
        private Collection<OnlineEntities.Line> m_Line = new Collection<OnlineEntities.Line>();
        /// <summary>
        /// Compared as text with GlobalTaxCalculationEnum.TaxExcluded.ToString(). Only an exact,
        /// case-sensitive match divides non-US gross amounts by one plus the tax rate. Any other
        /// value, including null, leaves amounts rounded to two places but otherwise unchanged when
        /// GrossNet is on.
        /// </summary>
        private string m_GlobalTaxCalculation;
        /// <summary>
        /// Selects the section that runs. It must equal "Invoice", "Bill", "Sales Receipt" or
        /// "Journal Entry" exactly. C# string equality is ordinal and case-sensitive, so "invoice"
        /// or "Sales receipt" match no section and nothing is attached to the wrapper.
        /// </summary>
        private string m_TransType;
        #endregion

        #region Public Methods
        public string DocNumber
        {
            get { return m_DocNumber; }
            set { m_DocNumber = value; }
        }
        public Intuit.Ipp.Data.ReferenceType RecurDataRef
        {
            get { return m_RecurDataRef; }
            set { m_RecurDataRef = value; }
        }
        /// <summary>
        /// Assigning null here makes CreateQBORecurring skip RecurringInfo altogether, so neither
        /// the recurring name nor any schedule is put on the transaction. The rest of the
        /// transaction is still built and sent.
        /// </summary>
        public OnlineEntities.RecurringInfo RecurringInfoRef
        {
            get { return m_RecurringInfoRef; }
            set { m_RecurringInfoRef = value; }
        }
        public OnlineEntities.CurrencyRef CurrencyRefRef
        {
            get { return m_CurrencyRefRef; }
            set { m_CurrencyRefRef = value; }
        }
        /// <summary>
        /// If this is replaced with null, the foreach over it in CreateQBORecurring throws
        /// NullReferenceException. The running section's catch turns that into getError text and
        /// the method returns false.
        /// </summary>
        public Collection<OnlineEntities.CustomerRef> CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }
        /// <summary>
        /// A null collection throws in the line loop and ends the section through its catch, as for
        /// CustomerRef. An empty collection leaves the transaction without an assigned Line array,
        /// because every assignment of the Line property happens inside the loop.
        /// </summary>
        public Collection<OnlineEntities.Line> Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }

        public string GlobalTaxCalculation
        {
            get { return m_GlobalTaxCalculation; }
            set { m_GlobalTaxCalculation = value; }
        }
        public string TransType
        {
            get { return m_TransType; }
            set { m_TransType = value; }
        }
        #endregion

        /// <summary>
        /// Returns lines resized to linecount, with line stored in the last slot. Array.Resize
        /// replaces only the local copy of the reference, so callers must use the return value.
        /// When linecount already equals the length, the same array object comes back with only its
        /// last element overwritten. Example: a 2-slot array with linecount 3 gives a new 3-slot
        /// array holding the two old entries and line at index 2. A null array gives a new array of
        /// that size. A linecount of 0 throws IndexOutOfRangeException at index -1, and a negative
        /// one makes Resize throw ArgumentOutOfRangeException.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
            Array.Resize(ref lines, linecount);
            lines[(linecount) - 1] = line;
            return lines;
        }
        /// <summary>
        /// Builds and sends the recurring transaction described by coll, not by the instance it is
        /// called on, and returns whether it succeeded. Each TransType section has its own catch,
        /// which stores the message and returns false before anything is sent. The outer catches
        /// handle failures from the service call. The finally block and the closing check both read
        /// the shared getError, so true means getError was empty at the end. TxnId and SyncToken
        /// are stored only in that case, and only when the returned object reports domain QBO.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public async System.Threading.Tasks.Task<bool> CreateQBORecurring(OnlineRecurringQBEntry coll)
        {
            // Stays null until dataService.Add returns. The finally block tests it, so no
            // transaction ID is stored after an early return from a section catch or after an
            // exception from Add.
            Intuit.Ipp.Data.RecurringTransaction RecurringAdded = null;
            // Awaited before the try block. An exception while getting the service context is
            // therefore not turned into getError text; it propagates and faults the task this
            // method returns.
            ServiceContext serviceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();
            Intuit.Ipp.DataService.DataService dataService = new Intuit.Ipp.DataService.DataService(serviceContext);
            // False until the first input line of the running section is handled. The line loops
            // use it to send that first line into the branch that fills slot 0, and every later
            // line into the branch that widens the array before writing.
            bool status = false;
            // Count of output lines so far, starting at 1; each array write uses index linecount -
            // 1. Each later input line adds 1, and a discount block adds 1 more. Example: three
            // input lines where the second has a discount end with linecount 4: the first at index
            // 0, the second and its discount at 1 and 2, the third at 3.
            int linecount = 1;
            // The wrapper passed to dataService.Add. After the sections run, it receives as its
            // AnyIntuitObject the transaction object whose section matches TransType.
            Intuit.Ipp.Data.RecurringTransaction addRecurring = new Intuit.Ipp.Data.RecurringTransaction();
            // All four transaction objects are created up front. Only the one whose section runs
            // is filled with lines and references, and only that one is attached to the wrapper at
            // the end.
            Intuit.Ipp.Data.Invoice addInvoice = new Intuit.Ipp.Data.Invoice();
            Intuit.Ipp.Data.Bill addBill = new Intuit.Ipp.Data.Bill();
            Intuit.Ipp.Data.SalesReceipt addSaleReceipt = new Intuit.Ipp.Data.SalesReceipt();
            Intuit.Ipp.Data.JournalEntry addJournalEntry = new Intuit.Ipp.Data.JournalEntry();
            OnlineEntities.Line l = new OnlineEntities.Line();
            // Detail objects used by the first input line. Later lines assign fresh instances
            // before writing, so changes made for those lines do not reach the objects the first
            // output line already refers to.
            Intuit.Ipp.Data.SalesItemLineDetail lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
            Intuit.Ipp.Data.ItemBasedExpenseLineDetail itemBasedExpenseLineDetail = new Intuit.Ipp.Data.ItemBasedExpenseLineDetail();
            Intuit.Ipp.Data.JournalEntryLineDetail JournalEntryLineDetail = new Intuit.Ipp.Data.JournalEntryLineDetail();

            // Reused by every discount entry of one input line. It is replaced with a new instance
            // at the start of each later input line, so a discount's account, percent and flag do
            // not carry into the next line's discount.
            Intuit.Ipp.Data.DiscountLineDetail DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
            // Output line under construction. A new Line is assigned before each output line is
            // filled, so a slot that already holds an earlier Line keeps its own object and
            // values.
            Intuit.Ipp.Data.Line Line = new Intuit.Ipp.Data.Line();
            // Created with one slot, which the first input line fills while linecount is 1. Later
            // lines widen it with Array.Resize to linecount before writing the new last slot, and
            // each resize that grows it creates a new array object.
            Intuit.Ipp.Data.Line[] lines_online = new Intuit.Ipp.Data.Line[linecount];
            Intuit.Ipp.Data.CustomField[] customField = new Intuit.Ipp.Data.CustomField[1];
            // Rate name and rate text for the gross-to-net step. ratevalue holds the rate as text
            // and stays empty when no TaxRate is returned, which sends the amount to the plain
            // rounding path.
            string taxRateRefName = string.Empty;
            string ratevalue = string.Empty;
            // Set by the tax tally searches: false when the current tax code already has a slot,
            // true when it needs a new one. It starts true and keeps its value between lines.
            // Where a search loop has no filled slots to visit, the value left from earlier
            // decides whether a code is appended.
            bool bFlag = true;
            // Parallel tally arrays sharing one index: the tax code name, the summed net amount
            // taken from Line.Amount, and the summed gross amount taken from the input LineAmount.
            // They are created with one slot for the first code and grow by one slot per new code.
            // Journal entries grow only the first two. array_count says how many slots hold data.
            string[] Array_taxcodeName = new string[1];
            decimal[] Array_taxAmount = new decimal[1];
            decimal[] Array_AmountWithTax = new decimal[1];
            string journalId = String.Empty;
            // Holds the most recent account lookup result. Discount and journal lines copy its
            // name and Value into a new ReferenceType instead of sharing the object, so a later
            // lookup does not change references already set.
            Intuit.Ipp.Data.ReferenceType accountXOnline = new Intuit.Ipp.Data.ReferenceType();

            // Number of tally slots holding data. At 0, the next tax code is written into the slot
            // the arrays were created with, without resizing; after that, each new code resizes
            // all arrays to array_count.
            int array_count = 0;
            Intuit.Ipp.Data.Line[] lines_DiscountLine = new Intuit.Ipp.Data.Line[0];
            // LineNum for discount lines, starting at 1 and shared across all input lines of the
            // transaction. Example: if the second and fourth input lines each carry one discount
            // amount, those discount lines get LineNum "1" and "2".
            int DiscountLineNum = 1;
            // Section errors are caught inside each section. This try is for failures that escape
            // them, mainly those raised by dataService.Add, which get their own handling for
            // service and network errors.
            try
            {



                // The four TransType tests are separate ifs, not an else-if chain. Because one
                // string can equal only one of the literals, at most one section runs, and the
                // shared counters and arrays are used by that section alone.
                if (coll.TransType == "Invoice")
                {
                    #region Invoice
                    // Exceptions inside this section are recorded as the error text, and the
                    // partly built Invoice is not sent.
                    try
                    {
                        //To process Invoice Recurring transaction 
                        if (coll.RecurringInfoRef != null)
                        {
                            // Active goes through Convert.ToBoolean, which accepts "true" or
                            // "false" in any letter case and returns false for null. Other text
                            // such as "yes" or "1" throws FormatException, which ends the section
                            // through its catch.
                            addInvoice.RecurringInfo = new Intuit.Ipp.Data.RecurringInfo()
                            {
                                Name = coll.RecurringInfoRef.RecurringName,
                                RecurType = coll.RecurringInfoRef.RecurType,
                                Active = Convert.ToBoolean(coll.RecurringInfoRef.Active)
                            };
                            // Schedule fields collect in a fresh RecurringScheduleInfo, named
                            // tfit. It is attached to RecurringInfo only after every field has
                            // been read, once it is known whether an interval type was given.
                            Intuit.Ipp.Data.RecurringScheduleInfo tfit = new Intuit.Ipp.Data.RecurringScheduleInfo();
                            // Each schedule field follows the same pattern: skip it when the text
                            // is null or empty, otherwise parse it and set the matching Specified
                            // flag. The flag marks the value-type field as present, so a parsed
                            // zero or minimum date is not taken for an unset field.
                            if (coll.RecurringInfoRef.ScheduleInfo.IntervalType != null && coll.RecurringInfoRef.ScheduleInfo.IntervalType != "")
                            {
                                tfit.IntervalType = coll.RecurringInfoRef.ScheduleInfo.IntervalType;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.PreviousDate != null && coll.RecurringInfoRef.ScheduleInfo.PreviousDate != "")
                            {
                                // Convert.ToDateTime reads the text with the current culture, so
                                // the same day-month text can give different dates on machines
                                // with different culture settings. Text that does not parse throws
                                // FormatException and ends the section.
                                tfit.PreviousDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.PreviousDate);
                                tfit.PreviousDateSpecified = true;
                            }
                            // MaxOccuranmace is the input property's name. Its text must be a
                            // whole number for Convert.ToInt32, so "12" sets MaxOccurrences to 12,
                            // while "12.5" or "twelve" throws FormatException and the section
                            // records it.
                            if (coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != null && coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != "")
                            {
                                tfit.MaxOccurrences = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace);
                                tfit.MaxOccurrencesSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.StartDate != null && coll.RecurringInfoRef.ScheduleInfo.StartDate != "")
                            {
                                tfit.StartDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.StartDate);
                                tfit.StartDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.EndDate != null && coll.RecurringInfoRef.ScheduleInfo.EndDate != "")
                            {
                                tfit.EndDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.EndDate);
                                tfit.EndDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NextDate != null && coll.RecurringInfoRef.ScheduleInfo.NextDate != "")
                            {
                                tfit.NextDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.NextDate);
                                tfit.NextDateSpecified = true;
                            }
                            // NumInterval is parsed the same way: "2" sets NumInterval to 2. A
                            // value outside the Int32 range throws OverflowException, which the
                            // section catch records like any other failure.
                            if (coll.RecurringInfoRef.ScheduleInfo.NumInterval != null && coll.RecurringInfoRef.ScheduleInfo.NumInterval != "")
                            {
                                tfit.NumInterval = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.NumInterval);
                                tfit.NumIntervalSpecified = true;
                            }
                            // DayOfMonth is taken as a plain integer with no range check here, so
                            // values such as "31" or "0" are passed on as given.
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != "")
                            {
                                tfit.DayOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DayOfMonth);
                                tfit.DayOfMonthSpecified = true;
                            }
                            // GetDayofMonth turns the day name into a number, which is cast to
                            // WeekEnum. An unrecognised name, or one in another letter case such
                            // as "monday", yields 0, the same number as "Sunday".
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != null && coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != "")
                            {
                                tfit.DayOfWeek = (Intuit.Ipp.Data.WeekEnum)GetDayofMonth(coll.RecurringInfoRef.ScheduleInfo.DayOfWeek);
                                tfit.DayOfWeekSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.RemindDays != null && coll.RecurringInfoRef.ScheduleInfo.RemindDays != "")
                            {
                                tfit.RemindDays = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.RemindDays);
                                tfit.RemindDaysSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != "")
                            {
                                tfit.WeekOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth);
                                tfit.WeekOfMonthSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DaysBefore != null && coll.RecurringInfoRef.ScheduleInfo.DaysBefore != "")
                            {
                                tfit.DaysBefore = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DaysBefore);
                                tfit.DaysBeforeSpecified = true;
                            }
                            // GetMonthofYear converts the month name and the result is cast to
                            // MonthEnum. Text other than the twelve English month names in exact
                            // case maps to 0, the number "January" produces, and the cast then
                            // selects the member whose underlying value is 0.
                            if (coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != null && coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != "")
                            {
                                // The catch rethrows with a bare throw, which keeps the original
                                // exception and stack trace. The section catch around it then
                                // records the message and returns false.
                                try
                                {
                                    tfit.MonthOfYear = (Intuit.Ipp.Data.MonthEnum)GetMonthofYear(coll.RecurringInfoRef.ScheduleInfo.MonthOfYear);
                                    tfit.MonthOfYearSpecified = true;

                                }
                                catch (Exception E)
                                {
                                    throw;
                                }



                            }
                            // RecurringInfo gets the schedule only when tfit.IntervalType holds a
                            // value. When no interval type text was copied in, the dates and
                            // counts parsed above are dropped along with tfit, and only the name,
                            // type and active flag remain.
                            if (tfit.IntervalType != null)
                                addInvoice.RecurringInfo.ScheduleInfo = tfit;
                        }
                        // Only the template's Value is copied into a new reference; its name is
                        // not sent.
                        if (coll.RecurDataRef != null)
                        {
                            addInvoice.RecurDataRef = new Intuit.Ipp.Data.ReferenceType()
                            { Value = coll.RecurDataRef.Value };
                        }
                        // Customer names resolve in two steps. The cached existingCustomerId table
                        // is checked first; its keys are IDs and its values are names. An online
                        // query runs only when the cache yields nothing. Each entry in CustomerRef
                        // overwrites addInvoice.CustomerRef, so the last entry with a name decides
                        // the customer.
                        foreach (OnlineEntities.CustomerRef cu in coll.CustomerRef)
                        {
                            OnlineEntities.CustomerRef customerRef = cu;
                            string customervalue = string.Empty;
                            if (customerRef.Name != null)
                            {
                                // The whole cache is scanned without stopping at a match, so when
                                // two cached IDs carry the same name, the one visited last is
                                // used. Only the input name is trimmed before comparing; cached
                                // names are compared as stored.
                                foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingCustomerId)
                                {
                                    if (customerRef.Name.Trim() == de.Value.ToString())
                                    {
                                        customervalue = de.Key.ToString();
                                    }
                                }
                                if (customervalue == string.Empty)
                                {
                                    // Reached only when the cache had no match. If the query
                                    // returns several customers, the last ID is kept. If it
                                    // returns none, customervalue stays empty and the reference
                                    // goes out with the name but an empty Value.
                                    foreach (Intuit.Ipp.Data.Customer customer in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim()))
                                    {
                                        customervalue = customer.Id;
                                    }
                                }
                                // The reference name is the untrimmed input name, while matching
                                // used the trimmed form, so spaces around the name reach the
                                // transaction unchanged.
                                addInvoice.CustomerRef = new Intuit.Ipp.Data.ReferenceType()
                                { name = customerRef.Name, Value = customervalue };
                            }
                        }
                        // Each input line produces one output line. The first fills the slot
                        // lines_online was created with, later lines add slots, and discount
                        // details on later lines add their own line after the sales line.
                        foreach (OnlineEntities.Line lines in coll.Line)
                        {
                            l = lines;
                            // The first input line is written into slot 0 with linecount still 1.
                            // status becomes true at once, so every later input line takes the
                            // else branch.
                            if (!status)
                            {
                                Line = new Intuit.Ipp.Data.Line();
                                status = true;
                                // This test is true for any non-null collection, including an
                                // empty one. With no detail entries, the loop below does nothing
                                // and AddLine still stores a Line carrying only the description,
                                // so the first input line takes slot 0 whenever its collection
                                // exists.
                                if (l.SalesItemLineDetail.Count >= 0)
                                {
                                    Line.Description = l.LineDescription;
                                    // With several detail entries on one input line, each entry
                                    // writes into the same Line and lineSalesItemLineDetail.
                                    // Values set by a later entry replace those of an earlier one,
                                    // and the input line still yields a single output line.
                                    foreach (OnlineEntities.SalesItemLineDetail ln in l.SalesItemLineDetail)
                                    {
                                        OnlineEntities.SalesItemLineDetail SalesItemLine = ln;
                                        // The amount is settled before the item, price and tax
                                        // steps. The tax-exclusive unit price further down divides
                                        // this Line.Amount by the quantity, and the tax tally
                                        // reads it as the line's net figure.
                                        if (l.LineAmount != null)
                                        {
                                            // Only the exact text "US" takes the pass-through
                                            // branch. Any other CountryVersion, including null,
                                            // takes the else-if, whose condition is then true.
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {

                                                Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                Line.AmountSpecified = true;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                // With GrossNet on, the input amount is treated as
                                                // tax-inclusive. It is turned into a net figure when
                                                // the record's GlobalTaxCalculation is TaxExcluded;
                                                // with any other setting it is only rounded to two
                                                // places.
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    string taxCode = string.Empty;
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        taxRateRefName = string.Empty;
                                                        ratevalue = string.Empty;
                                                        // Every named tax code on the detail is looked up,
                                                        // and every TaxRateDetail of every returned TaxCode
                                                        // overwrites taxRateRefName. With several codes or
                                                        // several rate details, the rate name read last is
                                                        // the one used.
                                                        foreach (OnlineEntities.TaxCodeRef cs in SalesItemLine.TaxCodeRef)
                                                        {
                                                            if (cs.Name != null)
                                                            {
                                                                ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                if (querytc != null && querytc.Count > 0)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                    {
                                                                        // This loop reads SalesTaxRateList.TaxRateDetail
                                                                        // directly. If either is null for a returned code,
                                                                        // the NullReferenceException ends the invoice
                                                                        // through the section catch. Later input lines check
                                                                        // TaxRateDetail for null before reading it.
                                                                        foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                        {
                                                                            taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // taxRateRefName and ratevalue are declared once for
                                                        // the whole method and cleared above for each line,
                                                        // so a line with no tax code or rate found does not
                                                        // use the values of an earlier line.
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                        if (queryTr != null)
                                                        {
                                                            // If several rates share the name, the last
                                                            // RateValue wins. It is stored as text in ratevalue
                                                            // and parsed back for the division. Both conversions
                                                            // use the current culture, so the round trip returns
                                                            // the same number.
                                                            foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                            {
                                                                decimal xx = a.RateValue;
                                                                ratevalue = xx.ToString();
                                                            }
                                                        }
                                                        if (ratevalue != string.Empty)
                                                        {
                                                            // Net amount = gross / (1 + rate / 100), rounded
                                                            // half away from zero to two places. Example:
                                                            // LineAmount "115" at a rate of 15 gives 115 / 1.15
                                                            // = 100.00. LineAmount "10" at a rate of 20 gives
                                                            // 8.3333, sent as 8.33.
                                                            Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                            Line.AmountSpecified = true;
                                                        }
                                                        else
                                                        {
                                                            // No rate came back, so the gross figure is only
                                                            // rounded. "12.345" becomes 12.35, because
                                                            // MidpointRounding.AwayFromZero moves a trailing 5
                                                            // up in magnitude; "-12.345" becomes -12.35.
                                                            Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                            Line.AmountSpecified = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // GrossNet is on but GlobalTaxCalculation is not
                                                        // TaxExcluded, so the amount keeps its tax and is
                                                        // rounded to two places with the same
                                                        // half-away-from-zero rule.
                                                        Line.Amount = Math.Round(Convert.ToDecimal(l.LineAmount), 2, MidpointRounding.AwayFromZero);
                                                        Line.AmountSpecified = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // GrossNet is off outside the US, so the amount is
                                                    // sent exactly as parsed, with no rounding, as in
                                                    // the US branch.
                                                    Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                    Line.AmountSpecified = true;
                                                }
                                            }
                                        }
                                        if (SalesItemLine != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.SalesItemLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }

                                        // Item resolution depends on two shared settings. With SKU
                                        // lookup off or new-SKU mode on, an ItemRef is matched by
                                        // its SKU (in new-SKU mode) or by its name. With SKU
                                        // lookup on and new-SKU mode off, it is matched by SKU
                                        // through GetSKUItemExistsInOnlineQBO and named by the
                                        // item's FullyQualifiedName.
                                        foreach (OnlineEntities.ItemRef im in SalesItemLine.ItemRef)
                                        {
                                            OnlineEntities.ItemRef i = im;
                                            string customervalue = string.Empty;
                                            string fullyname = string.Empty;

                                            if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                            {

                                                // In new-SKU mode, an ItemRef with a SKU is looked
                                                // up by that SKU, and the SKU itself is sent as the
                                                // reference name. The last matching item gives the
                                                // ID; with no match the Value is empty.
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                    {
                                                        customervalue = item.Id;

                                                    }
                                                    lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = i.SKU,
                                                        Value = customervalue
                                                    };
                                                }
                                                else if (i.Name != null)
                                                {
                                                    // The literal SHIPPING_ITEM_ID is sent as the
                                                    // reference Value, with no name and no lookup; this
                                                    // comparison uses the untrimmed name. Any other name
                                                    // is matched in the cached existingItemId table,
                                                    // then online through GetItemExistsInQBOnline if the
                                                    // cache has nothing.
                                                    if (i.Name != "SHIPPING_ITEM_ID")
                                                    {
                                                        customervalue = string.Empty;
                                                        // The cache has the same layout as for customers:
                                                        // keys are item IDs and values are names. A full
                                                        // scan runs, and the last match wins.
                                                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                        {
                                                            if (i.Name.Trim() == de.Value.ToString())
                                                            {
                                                                customervalue = de.Key.ToString();
                                                            }
                                                        }
                                                        if (customervalue == string.Empty)
                                                        {
                                                            // Online fallback by name. Several results leave the
                                                            // last ID; no result leaves the Value empty, while
                                                            // the name is still sent.
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                            {
                                                                customervalue = item.Id;

                                                            }
                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.Name,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name == "SHIPPING_ITEM_ID")
                                                    {
                                                        // The shipping reference carries only the literal
                                                        // Value, so it differs from other item references,
                                                        // which also carry the name from the input.
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            Value = "SHIPPING_ITEM_ID"
                                                        };
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // This inner loop walks every ItemRef of the detail
                                                // again, inside the outer loop over the same
                                                // ItemRefs. The reference left on the detail is the
                                                // one built for the last ItemRef that has a SKU;
                                                // ItemRefs without a SKU are skipped and change
                                                // nothing.
                                                foreach (OnlineEntities.ItemRef recitm in SalesItemLine.ItemRef)
                                                {
                                                    if (recitm.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;
                                                            fullyname = item.FullyQualifiedName;

                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = fullyname,
                                                            Value = customervalue
                                                        };
                                                    }
                                                }
                                            }

                                        }
                                        // Class names are resolved online on each use, without a
                                        // cache. The last Class returned supplies the ID, and the
                                        // last ClassRef with a name sets the reference. A name
                                        // with no match is sent with an empty Value.
                                        foreach (OnlineEntities.ClassRef cs in SalesItemLine.ClassRef)
                                        {
                                            OnlineEntities.ClassRef w = cs;
                                            if (w.Name != null)
                                            {
                                                string classRef = string.Empty;
                                                foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                {
                                                    classRef = job.Id;
                                                }
                                                lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = w.Name,
                                                    Value = classRef
                                                };
                                            }
                                        }
                                        // Unit price rules: for US, the given price is rounded to
                                        // seven places. Outside the US, GrossNet with TaxExcluded
                                        // derives it from the net amount, GrossNet otherwise
                                        // rounds the given price to two places, and GrossNet off
                                        // keeps seven places. The price goes into AnyIntuitObject,
                                        // and ItemElementName marks that value as a UnitPrice.
                                        if (SalesItemLine.LineUnitPrice != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                // decimal.Round without a mode rounds halves to
                                                // even. A price of 1.23456785 becomes 1.2345678 at
                                                // seven places, where half-away-from-zero would give
                                                // 1.2345679.
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        // Under tax-exclusive conversion, the unit price is
                                                        // derived from the net Line.Amount so that price
                                                        // times quantity matches the net figure;
                                                        // LineUnitPrice only has to be non-null. Example:
                                                        // net 100.00 over quantity 3 gives 33.3333, sent as
                                                        // 33.33. With no quantity, no unit price is set. A
                                                        // quantity of "0" throws DivideByZeroException,
                                                        // which the section catch records.
                                                        if (SalesItemLine.LineQty != null)
                                                        {
                                                            // This rounding is half to even, unlike the
                                                            // half-away-from-zero rounding of the amount above:
                                                            // a quotient of 0.125 becomes 0.12, not 0.13.
                                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(SalesItemLine.LineQty), 2);
                                                            lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // GrossNet is on without TaxExcluded, so the given
                                                        // unit price is kept but rounded to two places, half
                                                        // to even. 4.005 becomes 4.00 and 4.015 becomes
                                                        // 4.02.
                                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                        lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                                else
                                                {
                                                    // GrossNet is off outside the US, so the given price
                                                    // keeps up to seven decimal places, as in the US
                                                    // branch.
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                    lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                            }
                                        }


                                        // Quantity is sent only when given. Convert.ToDecimal
                                        // reads the text with the current culture, so the decimal
                                        // separator it expects depends on the machine. Text that
                                        // does not parse ends the section through its catch.
                                        if (SalesItemLine.LineQty != null)
                                        {
                                            lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                            lineSalesItemLineDetail.QtySpecified = true;
                                        }

                                        // A ServiceDate that fails to parse is swallowed by the
                                        // empty catch. The date stays unspecified, and the rest of
                                        // the line is still built and sent.
                                        if (SalesItemLine.ServiceDate != null)
                                        {
                                            try
                                            {
                                                lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                                lineSalesItemLineDetail.ServiceDateSpecified = true;
                                            }
                                            catch { }
                                        }
                                        // For US companies, only the names TAX and NON are mapped,
                                        // each to itself, and any other name goes out with an
                                        // empty Value. For other countries, the name is looked up
                                        // online and the last matching TaxCode ID is sent. Before
                                        // that lookup, the code is counted in the tally when the
                                        // tally's test passes.
                                        foreach (OnlineEntities.TaxCodeRef t in SalesItemLine.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    // These two literals are passed through as the
                                                    // reference Value without any lookup.
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    // The tally runs only when addInvoice's own
                                                    // GlobalTaxCalculation property reads as
                                                    // TaxExcluded; the record's GlobalTaxCalculation
                                                    // text is not consulted here. The online tax code
                                                    // lookup below runs either way.
                                                    if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        // The first tax code seen in this transaction goes
                                                        // into the slot the arrays were created with.
                                                        // Example: code GST on a line with net 100.00 and
                                                        // input amount "110" records GST, 100.00 and 110,
                                                        // and array_count becomes 1.
                                                        if (array_count == 0)
                                                        {
                                                            Array_taxcodeName[0] = taxCoderef.Name;
                                                            array_count = array_count + 1;
                                                            Array_taxAmount[0] = Line.Amount;

                                                            Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                        }
                                                        else
                                                        {

                                                            // Linear search over the filled slots. It stops at
                                                            // the first slot whose name matches, leaving bFlag
                                                            // false, or runs to the end with bFlag true when no
                                                            // slot matches.
                                                            for (int i = 0; i < array_count; i++)
                                                            {
                                                                if (taxCoderef.Name == Array_taxcodeName[i])
                                                                {
                                                                    bFlag = false;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    bFlag = true;
                                                                }
                                                            }
                                                            // Known code: both running totals of its slot grow
                                                            // by this line's figures. Continuing the example, a
                                                            // second GST line with net 50.00 and input amount
                                                            // "55" brings the slot to 150.00 and 165.
                                                            if (!bFlag)
                                                            {
                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                    }
                                                                }



                                                            }
                                                            else
                                                            {
                                                                // New code: all three arrays grow by one together,
                                                                // so an index still refers to the same code in each,
                                                                // and the new slot starts with this line's figures.
                                                                // A VAT line after the GST lines would take slot 1
                                                                // and make array_count 2.
                                                                array_count = array_count + 1;
                                                                Array.Resize(ref Array_taxcodeName, array_count);
                                                                Array.Resize(ref Array_taxAmount, array_count);
                                                                Array.Resize(ref Array_AmountWithTax, array_count);

                                                                Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                Array_taxAmount[array_count - 1] = Line.Amount;
                                                                Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                bFlag = false;
                                                            }
                                                        }
                                                    }
                                                    // The online lookup runs for every named non-US tax
                                                    // code, whether or not the tally ran. Several
                                                    // matches leave the last ID; no match leaves
                                                    // taxValue empty, and the reference then carries
                                                    // only the name.
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                // The last tax code entry with a name sets the
                                                // detail's TaxCodeRef; earlier entries on the same
                                                // detail are overwritten.
                                                lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }
                                        // The same Line is stored in slot 0 after each detail
                                        // entry. AddLine below writes it there once more and hands
                                        // the array to the invoice.
                                        Line.AnyIntuitObject = lineSalesItemLineDetail;
                                        lines_online[linecount - 1] = Line;
                                    }

                                }
                                // With linecount 1 and a one-slot array, Array.Resize inside
                                // AddLine changes nothing, so the same array object becomes
                                // addInvoice.Line. Later lines replace addInvoice.Line with the
                                // widened arrays AddLine returns.
                                addInvoice.Line = AddLine(lines_online, Line, linecount);
                            }

                            else if (status)
                            {
                                // Later input lines start with new Line, sales detail and discount
                                // detail objects, so values written for this line cannot leak into
                                // objects already stored in earlier slots.
                                Line = new Intuit.Ipp.Data.Line();
                                lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                                DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                                // linecount grows before the detail check, so this input line
                                // claims a slot number even if it has no sales detail. Example:
                                // the second input line makes linecount 2 and is stored at index
                                // 1.
                                linecount = linecount + 1;
                                // Here an empty collection skips the block, unlike the first-line
                                // test, so the description is copied only when at least one detail
                                // entry exists.
                                if (l.SalesItemLineDetail.Count > 0)
                                {
                                    Line.Description = l.LineDescription;
                                    // The steps run in a different order from the first line: item
                                    // and class are resolved before the amount. The amount still
                                    // comes before the unit price, which divides it by the
                                    // quantity under tax-exclusive conversion.
                                    foreach (OnlineEntities.SalesItemLineDetail ln in l.SalesItemLineDetail)
                                    {
                                        OnlineEntities.SalesItemLineDetail SalesItemLine = ln;

                                        if (SalesItemLine != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.SalesItemLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }
                                        foreach (OnlineEntities.ItemRef im in SalesItemLine.ItemRef)
                                        {
                                            OnlineEntities.ItemRef i = im;
                                            string customervalue = string.Empty;
                                            string fullyname = string.Empty;

                                            // The same two settings as for the first line choose
                                            // between lookup by SKU or name and lookup by SKU with
                                            // the item's fully qualified name.
                                            if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                            {

                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                    {
                                                        customervalue = item.Id;

                                                    }
                                                    lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = i.SKU,
                                                        Value = customervalue
                                                    };
                                                }
                                                else if (i.Name != null)
                                                {
                                                    if (i.Name != "SHIPPING_ITEM_ID")
                                                    {
                                                        customervalue = string.Empty;
                                                        // Cache scan by trimmed name. The last cached ID
                                                        // whose value equals the name is used, and the
                                                        // online query runs only if none matched.
                                                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                        {
                                                            if (i.Name.Trim() == de.Value.ToString())
                                                            {
                                                                customervalue = de.Key.ToString();
                                                            }
                                                        }
                                                        if (customervalue == string.Empty)
                                                        {
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                            {
                                                                customervalue = item.Id;

                                                            }
                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.Name,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name == "SHIPPING_ITEM_ID")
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
                                                // As for the first line, this nested walk leaves the
                                                // reference of the last ItemRef that carries a SKU;
                                                // an ItemRef without a SKU is passed over.
                                                foreach (OnlineEntities.ItemRef recitm in SalesItemLine.ItemRef)
                                                {
                                                    if (recitm.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;
                                                            fullyname = item.FullyQualifiedName;

                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = fullyname,
                                                            Value = customervalue
                                                        };
                                                    }
                                                }
                                            }
                                        }
                                        // Each named ClassRef triggers an online lookup. With
                                        // several, the last one sets the reference.
                                        foreach (OnlineEntities.ClassRef cs in SalesItemLine.ClassRef)
                                        {
                                            OnlineEntities.ClassRef w = cs;

                                            if (w.Name != null)
                                            {
                                                string classRef = string.Empty;
                                                foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                {
                                                    classRef = job.Id;
                                                }
                                                lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = w.Name,
                                                    Value = classRef
                                                };
                                            }
                                        }



                                        // The amount for a later line follows the same country,
                                        // GrossNet and GlobalTaxCalculation rules as the first
                                        // line, but is computed after the item and class
                                        // references are set.
                                        if (l.LineAmount != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                Line.AmountSpecified = true;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                // Only GrossNet decides whether the figure is
                                                // treated as tax-inclusive; when it is off, the text
                                                // is parsed and sent without rounding.
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    string taxCode = string.Empty;
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        taxRateRefName = string.Empty;
                                                        ratevalue = string.Empty;
                                                        foreach (OnlineEntities.TaxCodeRef cs in SalesItemLine.TaxCodeRef)
                                                        {
                                                            if (cs.Name != null)
                                                            {
                                                                ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                // Unlike the first line, reading the tax code's rate
                                                                // details is guarded here. A failure is shown in a
                                                                // message box, and processing continues with
                                                                // whatever rate name was found so far, possibly
                                                                // none.
                                                                try
                                                                {
                                                                    if (querytc != null && querytc.Count > 0)
                                                                    {
                                                                        foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                        {
                                                                            // A returned TaxCode with no TaxRateDetail list is
                                                                            // skipped instead of throwing, so other codes on the
                                                                            // line can still supply a rate name.
                                                                            if ((a.SalesTaxRateList.TaxRateDetail != null))
                                                                            {
                                                                                foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                                {
                                                                                    taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception E)
                                                                {
                                                                    MessageBox.Show(E.ToString());
                                                                }
                                                            }
                                                        }
                                                        // The rate is looked up by the name collected above.
                                                        // When several TaxRates come back, the last
                                                        // RateValue is kept.
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                        if (queryTr != null)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                            {
                                                                decimal xx = a.RateValue;
                                                                ratevalue = xx.ToString();
                                                            }
                                                        }
                                                        if (ratevalue != string.Empty)
                                                        {
                                                            // Example: gross "57.50" at a 15 percent rate gives
                                                            // 57.50 / 1.15 = 50.00; gross "100" at 7.5 percent
                                                            // gives 93.0233, sent as 93.02.
                                                            Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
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

                                        // Unit price for a later line, using the Line.Amount set
                                        // just above; the same four-way rule as for the first line
                                        // applies.
                                        if (SalesItemLine.LineUnitPrice != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (SalesItemLine.LineQty != null)
                                                        {
                                                            // Example: net 50.00 over quantity "4" gives 12.50;
                                                            // over quantity "3" it gives 16.6667, sent as 16.67.
                                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(SalesItemLine.LineQty), 2);
                                                            lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // GrossNet without TaxExcluded: the given price is
                                                        // rounded half to even to two places. 2.675 becomes
                                                        // 2.68, because the digit before the 5 is odd.
                                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                        lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                    lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                            }
                                        }


                                        // Quantity is copied as parsed. When it is missing, the
                                        // unit price under tax-exclusive conversion is also left
                                        // unset.
                                        if (SalesItemLine.LineQty != null)
                                        {
                                            lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                            lineSalesItemLineDetail.QtySpecified = true;
                                        }

                                        // Parse failures are ignored here too, leaving ServiceDate
                                        // unspecified while the line is still stored.
                                        if (SalesItemLine.ServiceDate != null)
                                        {
                                            try
                                            {
                                                lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                                lineSalesItemLineDetail.ServiceDateSpecified = true;
                                            }
                                            catch { }
                                        }
                                        // Tax code handling for later lines matches the first
                                        // line: TAX and NON pass through for US companies, and
                                        // other countries get the tally and an online ID lookup.
                                        foreach (OnlineEntities.TaxCodeRef t in SalesItemLine.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    // Because array_count carries over from earlier
                                                    // lines, a code already seen on an earlier line adds
                                                    // to that line's slot here instead of starting a new
                                                    // one.
                                                    if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (array_count == 0)
                                                        {
                                                            Array_taxcodeName[0] = taxCoderef.Name;
                                                            array_count = array_count + 1;
                                                            Array_taxAmount[0] = Line.Amount;

                                                            Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                        }
                                                        else
                                                        {

                                                            // In this else branch array_count is at least 1, so
                                                            // the loop runs and sets bFlag before it is read.
                                                            for (int i = 0; i < array_count; i++)
                                                            {
                                                                if (taxCoderef.Name == Array_taxcodeName[i])
                                                                {
                                                                    bFlag = false;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    bFlag = true;
                                                                }
                                                            }
                                                            if (!bFlag)
                                                            {
                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                    }
                                                                }



                                                            }
                                                            else
                                                            {
                                                                // The three arrays grow in step. With GST already in
                                                                // slot 0, a new code ZR on a later line goes to slot
                                                                // 1 with that line's net and gross figures.
                                                                array_count = array_count + 1;
                                                                Array.Resize(ref Array_taxcodeName, array_count);
                                                                Array.Resize(ref Array_taxAmount, array_count);
                                                                Array.Resize(ref Array_AmountWithTax, array_count);

                                                                Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                Array_taxAmount[array_count - 1] = Line.Amount;
                                                                Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                bFlag = false;
                                                            }

                                                        }


                                                    }
                                                    // Online tax code lookup for non-US companies. The
                                                    // ID of the last match is sent, or an empty Value
                                                    // when nothing matches.
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }

                                        // The array is widened to linecount after each detail
                                        // entry. Only the first entry of the line actually grows
                                        // it; later entries resize to the same length and write
                                        // the same Line to the same slot. Example: the second
                                        // input line widens the array from 1 to 2 and stores its
                                        // Line at index 1.
                                        Line.AnyIntuitObject = lineSalesItemLineDetail;
                                        Array.Resize(ref lines_online, linecount);
                                        lines_online[linecount - 1] = Line;
                                    }
                                }
                                // Discount details get their own output line after the sales line:
                                // linecount grows again, and a new Line replaces the sales one in
                                // the Line variable. Example: a second input line with a discount
                                // puts its sales line at index 1 and the discount at index 2, and
                                // leaves linecount 3.
                                if (l.DiscountLineDetail.Count > 0)
                                {
                                    Line = new Intuit.Ipp.Data.Line();
                                    linecount = linecount + 1;
                                    // Several discount entries on one input line share this Line
                                    // and DiscountLineDetail, so they give one output line with
                                    // the last entry's values, while DiscountLineNum still
                                    // advances once per entry.
                                    foreach (OnlineEntities.DiscountLineDetail DiscDetail in l.DiscountLineDetail)
                                    {
                                        if (DiscDetail.LineDiscountAmount != null)
                                        {
                                            // LineNum is set only when a discount amount is given.
                                            // It takes the running DiscountLineNum as text, so the
                                            // first discount amount in the transaction gets "1".
                                            Line.Amount = Convert.ToDecimal(DiscDetail.LineDiscountAmount);
                                            Line.AmountSpecified = true;
                                            Line.LineNum = DiscountLineNum.ToString();
                                        }
                                        if (DiscDetail != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }
                                        // Convert.ToBoolean accepts "true" or "false" in any
                                        // letter case. Other text such as "Y" throws
                                        // FormatException and ends the section.
                                        if (DiscDetail.PercentBased != null)
                                        {
                                            DiscountLineDetail.PercentBased = Convert.ToBoolean(DiscDetail.PercentBased);
                                            DiscountLineDetail.PercentBasedSpecified = true;
                                        }
                                        // DiscountPercent is parsed with the current culture and
                                        // sent as given, for example "10" as 10; no range check is
                                        // done.
                                        if (DiscDetail.DiscountPercent != null)
                                        {
                                            DiscountLineDetail.DiscountPercent = Convert.ToDecimal(DiscDetail.DiscountPercent);
                                            DiscountLineDetail.DiscountPercentSpecified = true;
                                        }
                                        // Each named discount account is resolved by
                                        // QBOGetAccountDetails, and its name and Value are copied
                                        // into a new reference. With several accounts, the last
                                        // one sets DiscountAccountRef.
                                        foreach (OnlineEntities.DiscountAccountRef ds in DiscDetail.DiscountAccountRef)
                                        {
                                            if (ds.Name != null && ds.Name != string.Empty && ds.Name != "")
                                            {

                                                accountXOnline = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(ds.Name);
                                                DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = accountXOnline.name,
                                                    Value = accountXOnline.Value
                                                };

                                            }
                                        }
                                        // The detail is attached, the array is widened to the new
                                        // linecount and the discount Line is stored in the last
                                        // slot. DiscountLineNum then moves on for the next
                                        // discount entry.
                                        Line.AnyIntuitObject = DiscountLineDetail;
                                        Array.Resize(ref lines_online, linecount);
                                        lines_online[linecount - 1] = Line;
                                        DiscountLineNum = DiscountLineNum + 1;
                                    }

                                }
                                // AddLine stores the current Line in the last slot and hands the
                                // array to the invoice. That Line is the discount line when one
                                // was built; otherwise it is this line's sales Line, already in
                                // place. When the input line had neither sales nor discount
                                // details, the array grows here and a new, empty Line fills the
                                // slot.
                                addInvoice.Line = AddLine(lines_online, Line, linecount);

                            }

                        }
                    }
                    catch (Exception error)
                    {
                        // The return inside this catch still passes through the outer finally,
                        // which sees RecurringAdded null and leaves TxnId and SyncToken untouched.
                        // The caller receives false.
                        DataProcessingBlocks.CommonUtilities.GetInstance().getError = error.Message;
                        return false;
                    }
                    #endregion

                }

                // The Bill section mirrors the invoice one. It uses vendors instead of customers,
                // and ItemBasedExpenseLineDetail with UnitPrice and Qty instead of
                // SalesItemLineDetail with LineUnitPrice and LineQty.
                if (coll.TransType == "Bill")
                {
                    #region Bill
                    try
                    {
                        //To process Bill Recurring transaction 
                        if (coll.RecurringInfoRef != null)
                        {
                            // Recurring name and type are copied as text. Active uses the same
                            // Convert.ToBoolean rules as for invoices, with null giving false and
                            // unrecognised text ending the section.
                            addBill.RecurringInfo = new Intuit.Ipp.Data.RecurringInfo()
                            {
                                Name = coll.RecurringInfoRef.RecurringName,
                                RecurType = coll.RecurringInfoRef.RecurType,
                                Active = Convert.ToBoolean(coll.RecurringInfoRef.Active)
                            };
                            Intuit.Ipp.Data.RecurringScheduleInfo tfit = new Intuit.Ipp.Data.RecurringScheduleInfo();
                            if (coll.RecurringInfoRef.ScheduleInfo.IntervalType != null && coll.RecurringInfoRef.ScheduleInfo.IntervalType != "")
                            {
                                tfit.IntervalType = coll.RecurringInfoRef.ScheduleInfo.IntervalType;
                            }
                            // Same schedule fields and parsing as for invoices. The checks run in
                            // a different order, which has no effect because each one writes only
                            // its own field.
                            if (coll.RecurringInfoRef.ScheduleInfo.PreviousDate != null && coll.RecurringInfoRef.ScheduleInfo.PreviousDate != "")
                            {
                                tfit.PreviousDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.PreviousDate);
                                tfit.PreviousDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.StartDate != null && coll.RecurringInfoRef.ScheduleInfo.StartDate != "")
                            {
                                tfit.StartDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.StartDate);
                                tfit.StartDateSpecified = true;
                            }

                            if (coll.RecurringInfoRef.ScheduleInfo.EndDate != null && coll.RecurringInfoRef.ScheduleInfo.EndDate != "")
                            {
                                tfit.EndDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.EndDate);
                                tfit.EndDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != null && coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != "")
                            {
                                tfit.MaxOccurrences = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace);
                                tfit.MaxOccurrencesSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NextDate != null && coll.RecurringInfoRef.ScheduleInfo.NextDate != "")
                            {
                                tfit.NextDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.NextDate);
                                tfit.NextDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NumInterval != null && coll.RecurringInfoRef.ScheduleInfo.NumInterval != "")
                            {
                                tfit.NumInterval = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.NumInterval);
                                tfit.NumIntervalSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != "")
                            {
                                tfit.DayOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DayOfMonth);
                                tfit.DayOfMonthSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != null && coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != "")
                            {
                                tfit.DayOfWeek = (Intuit.Ipp.Data.WeekEnum)GetDayofMonth(coll.RecurringInfoRef.ScheduleInfo.DayOfWeek);
                                tfit.DayOfWeekSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.RemindDays != null && coll.RecurringInfoRef.ScheduleInfo.RemindDays != "")
                            {
                                tfit.RemindDays = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.RemindDays);
                                tfit.RemindDaysSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != "")
                            {
                                tfit.WeekOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth);
                                tfit.WeekOfMonthSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DaysBefore != null && coll.RecurringInfoRef.ScheduleInfo.DaysBefore != "")
                            {
                                tfit.DaysBefore = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DaysBefore);
                                tfit.DaysBeforeSpecified = true;
                            }
                            // Month name conversion works as for invoices. The bare rethrow hands
                            // any exception to the Bill section catch unchanged.
                            if (coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != null && coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != "")
                            {
                                try
                                {
                                    tfit.MonthOfYear = (Intuit.Ipp.Data.MonthEnum)GetMonthofYear(coll.RecurringInfoRef.ScheduleInfo.MonthOfYear);
                                    tfit.MonthOfYearSpecified = true;

                                }
                                catch (Exception E)
                                {
                                    throw;
                                }



                            }

                            // Without an interval type, the parsed schedule is not attached, and
                            // the bill goes out with only the recurring name, type and active
                            // flag.
                            if (tfit.IntervalType != null)
                                addBill.RecurringInfo.ScheduleInfo = tfit;
                        }
                        // Only the template Value is carried over, as for invoices.
                        if (coll.RecurDataRef != null)
                        {
                            addBill.RecurDataRef = new Intuit.Ipp.Data.ReferenceType()
                            { Value = coll.RecurDataRef.Value };


                        }
                        // Bill names are vendors. The cached existingCustomerId table is checked
                        // first, then GetVendorExistsInOnlineQBO, and the result becomes
                        // VendorRef. The last CustomerRef entry with a name decides the vendor.
                        foreach (OnlineEntities.CustomerRef cs in coll.CustomerRef)
                        {
                            OnlineEntities.CustomerRef customerRef = cs;
                            // This try only rethrows with a bare throw, so a lookup failure
                            // reaches the Bill section catch with its message and stack trace
                            // intact.
                            try
                            {
                                string customervalue = string.Empty;

                                if (customerRef.Name != null)
                                {
                                    // The cache of customer IDs is scanned by name here. A vendor
                                    // whose name appears there gets the cached key as its ID
                                    // without an online query.
                                    foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingCustomerId)
                                    {
                                        if (customerRef.Name.Trim() == de.Value.ToString())
                                        {
                                            customervalue = de.Key.ToString();
                                        }
                                    }
                                    if (customervalue == string.Empty)
                                    {
                                        // Online vendor lookup by the trimmed name. The last match
                                        // gives the ID; no match leaves the Value empty while the
                                        // name is still sent.
                                        foreach (Intuit.Ipp.Data.Vendor customer in await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(customerRef.Name.Trim()))
                                        {
                                            customervalue = customer.Id;
                                        }
                                    }
                                    // Each named entry overwrites VendorRef, so only the last one
                                    // reaches the bill.
                                    addBill.VendorRef = new Intuit.Ipp.Data.ReferenceType()
                                    { name = customerRef.Name, Value = customervalue };
                                }
                            }
                            catch (Exception E)
                            {
                                throw;
                            }

                        }
                        foreach (OnlineEntities.Line lines in coll.Line)
                        {
                            l = lines;
                            // A null input line is skipped. It neither takes a slot nor changes
                            // status, so the next non-null line can still be the first one
                            // written.
                            if (l != null)
                            {

                                if (!status)
                                {
                                    Line = new Intuit.Ipp.Data.Line();
                                    status = true;
                                    // As for the invoice's first line, any non-null collection
                                    // passes, so a first bill line without expense detail still
                                    // takes slot 0 with just its description.
                                    if (l.ItemBasedExpenseLineDetail.Count >= 0)
                                    {
                                        Line.Description = l.LineDescription;
                                        // Multiple expense detail entries on one line write into
                                        // the same Line and itemBasedExpenseLineDetail. The last
                                        // entry's values win, and one output line results.
                                        foreach (OnlineEntities.ItemBasedExpenseLineDetail ln in l.ItemBasedExpenseLineDetail)
                                        {
                                            // The first bill line computes its amount before item,
                                            // class and price, so the tax-exclusive unit price
                                            // below divides the settled net amount.
                                            if (l.LineAmount != null)
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                    Line.AmountSpecified = true;
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                    {
                                                        string taxCode = string.Empty;
                                                        // Conversion to net runs only when the record's
                                                        // GlobalTaxCalculation text equals TaxExcluded
                                                        // exactly; other values round to two places.
                                                        if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            taxRateRefName = string.Empty;
                                                            ratevalue = string.Empty;
                                                            // The rate name is read from the SalesTaxRateList of
                                                            // each named tax code, and the last TaxRateDetail
                                                            // read sets it. If that list is null, the loop
                                                            // throws and the bill ends through the section
                                                            // catch.
                                                            foreach (OnlineEntities.TaxCodeRef cs in ln.TaxCodeRef)
                                                            {
                                                                if (cs.Name != null)
                                                                {
                                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                    if (querytc != null && querytc.Count > 0)
                                                                    {
                                                                        foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                        {
                                                                            foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                            {
                                                                                taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Rate lookup by the collected name. The last
                                                            // RateValue returned becomes ratevalue, which stays
                                                            // empty if nothing comes back.
                                                            ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                            if (queryTr != null)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                                {
                                                                    decimal xx = a.RateValue;
                                                                    ratevalue = xx.ToString();
                                                                }
                                                            }
                                                            if (ratevalue != string.Empty)
                                                            {
                                                                // Example: gross "220" at a 10 percent rate gives
                                                                // 220 / 1.10 = 200.00.
                                                                Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
                                                                Line.AmountSpecified = true;
                                                            }
                                                            else
                                                            {
                                                                // No rate found: gross "99.995" is rounded away from
                                                                // zero to 100.00.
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
                                            if (ln != null)
                                            {
                                                Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                                Line.DetailTypeSpecified = true;
                                            }

                                            // Item references for bills follow the same settings
                                            // and lookups as for sales lines; the result goes to
                                            // itemBasedExpenseLineDetail.ItemRef.
                                            foreach (OnlineEntities.ItemRef im in ln.ItemRef)
                                            {
                                                OnlineEntities.ItemRef i = im;
                                                string customervalue = string.Empty;
                                                string fullyname = string.Empty;

                                                // With SKU lookup off or new-SKU mode on, the
                                                // ItemRef is resolved by SKU (new-SKU mode) or by
                                                // name through the item cache and the online query.
                                                if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                                {

                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;

                                                        }
                                                        itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.SKU,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name != null)
                                                    {
                                                        if (i.Name != "SHIPPING_ITEM_ID")
                                                        {
                                                            customervalue = string.Empty;
                                                            foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                            {
                                                                if (i.Name.Trim() == de.Value.ToString())
                                                                {
                                                                    customervalue = de.Key.ToString();
                                                                }
                                                            }
                                                            if (customervalue == string.Empty)
                                                            {
                                                                foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                                {
                                                                    customervalue = item.Id;

                                                                }
                                                            }
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                name = i.Name,
                                                                Value = customervalue
                                                            };
                                                        }
                                                        else if (i.Name == "SHIPPING_ITEM_ID")
                                                        {
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                Value = "SHIPPING_ITEM_ID"
                                                            };
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // SKU lookup mode: the nested walk over all ItemRefs
                                                    // leaves the reference of the last one that has a
                                                    // SKU, named by the item's FullyQualifiedName.
                                                    foreach (OnlineEntities.ItemRef recitm in ln.ItemRef)
                                                    {
                                                        if (recitm.SKU != null)
                                                        {
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                            {
                                                                customervalue = item.Id;
                                                                fullyname = item.FullyQualifiedName;

                                                            }
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                name = fullyname,
                                                                Value = customervalue
                                                            };
                                                        }
                                                    }
                                                }
                                            }
                                            // Class names are looked up online, and the last named
                                            // ClassRef sets the reference.
                                            foreach (OnlineEntities.ClassRef cs in ln.ClassRef)
                                            {
                                                OnlineEntities.ClassRef w = cs;
                                                if (w.Name != null)
                                                {
                                                    string classRef = string.Empty;
                                                    foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                    {
                                                        classRef = job.Id;
                                                    }
                                                    itemBasedExpenseLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = w.Name,
                                                        Value = classRef
                                                    };
                                                }
                                            }

                                            // Bills read UnitPrice and Qty from the expense
                                            // detail, where sales lines read LineUnitPrice and
                                            // LineQty; the rounding rules by country and GrossNet
                                            // are the same.
                                            if (ln.UnitPrice != null)
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(ln.UnitPrice), 7);
                                                    itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                    {
                                                        if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            if (ln.Qty != null)
                                                            {
                                                                // Example: net 200.00 over quantity "8" gives 25.00;
                                                                // over "7" it gives 28.5714, sent as 28.57. A
                                                                // quantity of "0" throws and ends the bill.
                                                                itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(ln.Qty), 2);
                                                                itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // GrossNet without TaxExcluded: the given price is
                                                            // rounded half to even to two places.
                                                            itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(ln.UnitPrice), 2);
                                                            itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(ln.UnitPrice), 7);
                                                        itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                            }


                                            // Qty is sent only when present and parses with the
                                            // current culture.
                                            if (ln.Qty != null)
                                            {
                                                itemBasedExpenseLineDetail.Qty = Convert.ToDecimal(ln.Qty);
                                                itemBasedExpenseLineDetail.QtySpecified = true;
                                            }

                                            // Tax codes on bills: US companies map TAX and NON to
                                            // themselves, and other countries look the name up
                                            // online after the tally step.
                                            foreach (OnlineEntities.TaxCodeRef t in ln.TaxCodeRef)
                                            {
                                                OnlineEntities.TaxCodeRef taxCoderef = t;
                                                if (taxCoderef.Name != null)
                                                {
                                                    string taxValue = string.Empty;
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                    {
                                                        if (taxCoderef.Name == "TAX")
                                                        {
                                                            taxValue = "TAX";
                                                        }
                                                        else if (taxCoderef.Name == "NON")
                                                        {
                                                            taxValue = "NON";
                                                        }
                                                    }
                                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                    {
                                                        // The bill tally uses the same test on
                                                        // addInvoice.GlobalTaxCalculation as the invoice
                                                        // section, and the same name, net and gross arrays.
                                                        if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            if (array_count == 0)
                                                            {
                                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                                array_count = array_count + 1;
                                                                Array_taxAmount[0] = Line.Amount;

                                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                            }
                                                            else
                                                            {

                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        bFlag = false;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        bFlag = true;
                                                                    }
                                                                }
                                                                if (!bFlag)
                                                                {
                                                                    for (int i = 0; i < array_count; i++)
                                                                    {
                                                                        if (taxCoderef.Name == Array_taxcodeName[i])
                                                                        {
                                                                            Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                            Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                        }
                                                                    }



                                                                }
                                                                else
                                                                {
                                                                    array_count = array_count + 1;
                                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                    bFlag = false;
                                                                }

                                                            }


                                                        }
                                                        // The last matching TaxCode ID is sent; no match
                                                        // leaves the Value empty.
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                        foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                        {
                                                            taxValue = job.Id;
                                                        }
                                                    }
                                                    itemBasedExpenseLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = taxCoderef.Name,
                                                        Value = taxValue
                                                    };
                                                }
                                            }

                                            // After each expense detail entry, the detail is
                                            // attached and the Line is stored in slot 0, where
                                            // linecount 1 points.
                                            Line.AnyIntuitObject = itemBasedExpenseLineDetail;
                                            lines_online[linecount - 1] = Line;
                                        }

                                    }
                                    // AddLine with linecount 1 returns the one-slot array
                                    // unchanged in size, and it becomes the bill's Line array.
                                    addBill.Line = AddLine(lines_online, Line, linecount);
                                }

                                else if (status)
                                {
                                    // Fresh Line and detail objects for each later bill line keep
                                    // this line's values out of earlier slots.
                                    Line = new Intuit.Ipp.Data.Line();
                                    itemBasedExpenseLineDetail = new Intuit.Ipp.Data.ItemBasedExpenseLineDetail();
                                    DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                                    // linecount grows even if the line has no expense detail,
                                    // because the slot number is claimed before the check.
                                    linecount = linecount + 1;
                                    // Later bill lines read ItemBasedExpenseLineDetail, as the
                                    // first line does.
                                    if (l.ItemBasedExpenseLineDetail.Count > 0)
                                    {
                                        Line.Description = l.LineDescription;
                                        foreach (OnlineEntities.ItemBasedExpenseLineDetail ln in l.ItemBasedExpenseLineDetail)
                                        {
                                            // The loop variable is held in a variable named
                                            // SalesItemLine, though here it is an
                                            // ItemBasedExpenseLineDetail and is read through
                                            // UnitPrice and Qty.
                                            OnlineEntities.ItemBasedExpenseLineDetail SalesItemLine = ln;

                                            if (SalesItemLine != null)
                                            {
                                                Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.ItemBasedExpenseLineDetail;
                                                Line.DetailTypeSpecified = true;
                                            }
                                            // Item references for later bill lines are resolved
                                            // before the amount, using the same two settings as
                                            // the first line.
                                            foreach (OnlineEntities.ItemRef im in SalesItemLine.ItemRef)
                                            {
                                                OnlineEntities.ItemRef i = im;
                                                string customervalue = string.Empty;
                                                string fullyname = string.Empty;

                                                if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                                {

                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;

                                                        }
                                                        itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.SKU,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name != null)
                                                    {
                                                        if (i.Name != "SHIPPING_ITEM_ID")
                                                        {
                                                            customervalue = string.Empty;
                                                            foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                            {
                                                                if (i.Name.Trim() == de.Value.ToString())
                                                                {
                                                                    customervalue = de.Key.ToString();
                                                                }
                                                            }
                                                            if (customervalue == string.Empty)
                                                            {
                                                                foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                                {
                                                                    customervalue = item.Id;

                                                                }
                                                            }
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                name = i.Name,
                                                                Value = customervalue
                                                            };
                                                        }
                                                        else if (i.Name == "SHIPPING_ITEM_ID")
                                                        {
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                Value = "SHIPPING_ITEM_ID"
                                                            };
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    foreach (OnlineEntities.ItemRef recitm in SalesItemLine.ItemRef)
                                                    {
                                                        if (recitm.SKU != null)
                                                        {
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                            {
                                                                customervalue = item.Id;
                                                                fullyname = item.FullyQualifiedName;

                                                            }
                                                            itemBasedExpenseLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                            {
                                                                name = fullyname,
                                                                Value = customervalue
                                                            };
                                                        }
                                                    }
                                                }
                                            }
                                            // Class lookup for later bill lines is resolved online
                                            // each time, and the last named ClassRef decides.
                                            foreach (OnlineEntities.ClassRef cs in SalesItemLine.ClassRef)
                                            {
                                                OnlineEntities.ClassRef w = cs;
                                                if (w.Name != null)
                                                {
                                                    string classRef = string.Empty;
                                                    foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                    {
                                                        classRef = job.Id;
                                                    }
                                                    itemBasedExpenseLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = w.Name,
                                                        Value = classRef
                                                    };
                                                }
                                            }



                                            // Amount for a later bill line: passed through for the
                                            // US, and converted or rounded for other countries
                                            // according to GrossNet and GlobalTaxCalculation.
                                            if (l.LineAmount != null)
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                    Line.AmountSpecified = true;
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                    {
                                                        string taxCode = string.Empty;
                                                        if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            taxRateRefName = string.Empty;
                                                            ratevalue = string.Empty;
                                                            foreach (OnlineEntities.TaxCodeRef cs in SalesItemLine.TaxCodeRef)
                                                            {
                                                                if (cs.Name != null)
                                                                {
                                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                    // Failures while reading rate details are shown in a
                                                                    // message box, and the bill continues with the rate
                                                                    // name found so far.
                                                                    try
                                                                    {
                                                                        if (querytc != null && querytc.Count > 0)
                                                                        {
                                                                            foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                            {
                                                                                if ((a.SalesTaxRateList.TaxRateDetail != null))
                                                                                {
                                                                                    foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                                    {
                                                                                        taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception E)
                                                                    {
                                                                        MessageBox.Show(E.ToString());
                                                                    }
                                                                }
                                                            }
                                                            ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                            if (queryTr != null)
                                                            {
                                                                foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                                {
                                                                    decimal xx = a.RateValue;
                                                                    ratevalue = xx.ToString();
                                                                }
                                                            }
                                                            if (ratevalue != string.Empty)
                                                            {
                                                                // Example: gross "330" at 10 percent gives 300.00;
                                                                // gross "50" at 12.5 percent gives 44.4444, sent as
                                                                // 44.44.
                                                                Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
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

                                            // The unit price uses the Line.Amount computed just
                                            // above, so the amount step must stay ahead of this
                                            // one.
                                            if (SalesItemLine.UnitPrice != null)
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.UnitPrice), 7);
                                                    itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                    {
                                                        if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            if (SalesItemLine.Qty != null)
                                                            {
                                                                // Example: net 44.44 over quantity "2" gives 22.22.
                                                                itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(SalesItemLine.Qty), 2);
                                                                itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.UnitPrice), 2);
                                                            itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        itemBasedExpenseLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.UnitPrice), 7);
                                                        itemBasedExpenseLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                            }


                                            // Qty is parsed as a decimal and flagged as present. A
                                            // missing Qty leaves both the quantity and the derived
                                            // unit price unset.
                                            if (SalesItemLine.Qty != null)
                                            {
                                                itemBasedExpenseLineDetail.Qty = Convert.ToDecimal(SalesItemLine.Qty);
                                                itemBasedExpenseLineDetail.QtySpecified = true;
                                            }
                                            // Tax codes for later bill lines follow the same
                                            // rules: US pass-through for TAX and NON, otherwise
                                            // the tally and an online ID lookup.
                                            foreach (OnlineEntities.TaxCodeRef t in SalesItemLine.TaxCodeRef)
                                            {
                                                OnlineEntities.TaxCodeRef taxCoderef = t;
                                                if (taxCoderef.Name != null)
                                                {
                                                    string taxValue = string.Empty;
                                                    if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                    {
                                                        if (taxCoderef.Name == "TAX")
                                                        {
                                                            taxValue = "TAX";
                                                        }
                                                        else if (taxCoderef.Name == "NON")
                                                        {
                                                            taxValue = "NON";
                                                        }
                                                    }
                                                    else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                    {
                                                        // The tally is gated on
                                                        // addInvoice.GlobalTaxCalculation, as in the other
                                                        // bill branch; codes seen on earlier lines add to
                                                        // their existing slots.
                                                        if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                        {
                                                            if (array_count == 0)
                                                            {
                                                                Array_taxcodeName[0] = taxCoderef.Name;
                                                                array_count = array_count + 1;
                                                                Array_taxAmount[0] = Line.Amount;

                                                                Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                            }
                                                            else
                                                            {

                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        bFlag = false;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        bFlag = true;
                                                                    }
                                                                }
                                                                if (!bFlag)
                                                                {
                                                                    for (int i = 0; i < array_count; i++)
                                                                    {
                                                                        if (taxCoderef.Name == Array_taxcodeName[i])
                                                                        {
                                                                            Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                            Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                        }
                                                                    }



                                                                }
                                                                else
                                                                {
                                                                    array_count = array_count + 1;
                                                                    Array.Resize(ref Array_taxcodeName, array_count);
                                                                    Array.Resize(ref Array_taxAmount, array_count);
                                                                    Array.Resize(ref Array_AmountWithTax, array_count);

                                                                    Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                    Array_taxAmount[array_count - 1] = Line.Amount;
                                                                    Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                    bFlag = false;
                                                                }

                                                            }


                                                        }
                                                        // Online tax code lookup; the last match's ID is
                                                        // sent.
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                        foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                        {
                                                            taxValue = job.Id;
                                                        }
                                                    }
                                                    itemBasedExpenseLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = taxCoderef.Name,
                                                        Value = taxValue
                                                    };
                                                }
                                            }
                                            // The detail is attached, the array is widened to
                                            // linecount and the Line is written to the new last
                                            // slot. Repeated entries in one input line rewrite the
                                            // same slot.
                                            Line.AnyIntuitObject = itemBasedExpenseLineDetail;
                                            Array.Resize(ref lines_online, linecount);
                                            lines_online[linecount - 1] = Line;
                                        }
                                    }
                                    // Discounts on later bill lines become DiscountLineDetail
                                    // lines, as for invoices, taking the next slot and the running
                                    // DiscountLineNum.
                                    if (l.DiscountLineDetail.Count > 0)
                                    {
                                        Line = new Intuit.Ipp.Data.Line();
                                        linecount = linecount + 1;
                                        // All discount entries of this line fill one Line; LineNum
                                        // reflects the counter at the last entry that has an
                                        // amount.
                                        foreach (OnlineEntities.DiscountLineDetail DiscDetail in l.DiscountLineDetail)
                                        {
                                            if (DiscDetail.LineDiscountAmount != null)
                                            {
                                                Line.Amount = Convert.ToDecimal(DiscDetail.LineDiscountAmount);
                                                Line.AmountSpecified = true;
                                                Line.LineNum = DiscountLineNum.ToString();
                                            }
                                            if (DiscDetail != null)
                                            {
                                                Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                                Line.DetailTypeSpecified = true;
                                            }
                                            if (DiscDetail.PercentBased != null)
                                            {
                                                DiscountLineDetail.PercentBased = Convert.ToBoolean(DiscDetail.PercentBased);
                                                DiscountLineDetail.PercentBasedSpecified = true;
                                            }
                                            if (DiscDetail.DiscountPercent != null)
                                            {
                                                DiscountLineDetail.DiscountPercent = Convert.ToDecimal(DiscDetail.DiscountPercent);
                                                DiscountLineDetail.DiscountPercentSpecified = true;
                                            }
                                            // Named discount accounts are resolved by
                                            // QBOGetAccountDetails, and the last one sets
                                            // DiscountAccountRef.
                                            foreach (OnlineEntities.DiscountAccountRef ds in DiscDetail.DiscountAccountRef)
                                            {
                                                if (ds.Name != null && ds.Name != string.Empty && ds.Name != "")
                                                {

                                                    accountXOnline = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(ds.Name);
                                                    DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = accountXOnline.name,
                                                        Value = accountXOnline.Value
                                                    };

                                                }
                                            }
                                            Line.AnyIntuitObject = DiscountLineDetail;
                                            Array.Resize(ref lines_online, linecount);
                                            lines_online[linecount - 1] = Line;
                                            DiscountLineNum = DiscountLineNum + 1;
                                        }

                                    }
                                    // The bill's line array is reassigned only when the line
                                    // carries item-based expense detail.
                                    if (l.ItemBasedExpenseLineDetail.Count > 0)
                                    {
                                        // AddLine stores the current Line in the last slot, which
                                        // is the discount line if one was built, and the resulting
                                        // array replaces addBill.Line.
                                        addBill.Line = AddLine(lines_online, Line, linecount);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // The return inside this catch runs the outer finally, which finds
                        // RecurringAdded null, so the method returns false without storing any ID.
                        DataProcessingBlocks.CommonUtilities.GetInstance().getError = error.Message;
                        return false;
                    }
                    #endregion
                }

                // The Sales Receipt section follows the invoice section step by step, writing to
                // addSaleReceipt. Its lines are SalesItemLineDetail lines with the same discount
                // handling.
                if (coll.TransType == "Sales Receipt")
                {
                    #region Sales Receipt
                    try
                    {
                        //To process Sales Receipt Recurring transaction 
                        if (coll.RecurringInfoRef != null)
                        {
                            // Recurring name, type and active flag are copied as for invoices;
                            // Active text other than true or false throws.
                            addSaleReceipt.RecurringInfo = new Intuit.Ipp.Data.RecurringInfo()
                            {
                                Name = coll.RecurringInfoRef.RecurringName,
                                RecurType = coll.RecurringInfoRef.RecurType,
                                Active = Convert.ToBoolean(coll.RecurringInfoRef.Active)
                            };
                            // The schedule is built in tfit with the same null-or-empty checks,
                            // and each parsed value sets its Specified flag.
                            Intuit.Ipp.Data.RecurringScheduleInfo tfit = new Intuit.Ipp.Data.RecurringScheduleInfo();
                            if (coll.RecurringInfoRef.ScheduleInfo.IntervalType != null && coll.RecurringInfoRef.ScheduleInfo.IntervalType != "")
                            {
                                tfit.IntervalType = coll.RecurringInfoRef.ScheduleInfo.IntervalType;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.PreviousDate != null && coll.RecurringInfoRef.ScheduleInfo.PreviousDate != "")
                            {
                                tfit.PreviousDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.PreviousDate);
                                tfit.PreviousDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.StartDate != null && coll.RecurringInfoRef.ScheduleInfo.StartDate != "")
                            {
                                tfit.StartDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.StartDate);
                                tfit.StartDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.EndDate != null && coll.RecurringInfoRef.ScheduleInfo.EndDate != "")
                            {
                                tfit.EndDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.EndDate);
                                tfit.EndDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != null && coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != "")
                            {
                                tfit.MaxOccurrences = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace);
                                tfit.MaxOccurrencesSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NextDate != null && coll.RecurringInfoRef.ScheduleInfo.NextDate != "")
                            {
                                tfit.NextDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.NextDate);
                                tfit.NextDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NumInterval != null && coll.RecurringInfoRef.ScheduleInfo.NumInterval != "")
                            {
                                tfit.NumInterval = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.NumInterval);
                                tfit.NumIntervalSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != "")
                            {
                                tfit.DayOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DayOfMonth);
                                tfit.DayOfMonthSpecified = true;

                            }
                            // The day name goes through GetDayofMonth, where unknown text gives 0,
                            // the same number as Sunday.
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != null && coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != "")
                            {
                                tfit.DayOfWeek = (Intuit.Ipp.Data.WeekEnum)GetDayofMonth(coll.RecurringInfoRef.ScheduleInfo.DayOfWeek);
                                tfit.DayOfWeekSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.RemindDays != null && coll.RecurringInfoRef.ScheduleInfo.RemindDays != "")
                            {
                                tfit.RemindDays = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.RemindDays);
                                tfit.RemindDaysSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != "")
                            {
                                tfit.WeekOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth);
                                tfit.WeekOfMonthSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DaysBefore != null && coll.RecurringInfoRef.ScheduleInfo.DaysBefore != "")
                            {
                                tfit.DaysBefore = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DaysBefore);
                                tfit.DaysBeforeSpecified = true;
                            }
                            // The month name goes through GetMonthofYear; unknown text gives 0,
                            // the same number as January.
                            if (coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != null && coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != "")
                            {
                                try
                                {
                                    tfit.MonthOfYear = (Intuit.Ipp.Data.MonthEnum)GetMonthofYear(coll.RecurringInfoRef.ScheduleInfo.MonthOfYear);
                                    tfit.MonthOfYearSpecified = true;

                                }
                                catch (Exception E)
                                {
                                    throw;
                                }
                            }
                            // The schedule is attached only when an interval type is present.
                            if (tfit.IntervalType != null)
                                addSaleReceipt.RecurringInfo.ScheduleInfo = tfit;
                        }
                        // The template Value is copied without its name.
                        if (coll.RecurDataRef != null)
                        {
                            addSaleReceipt.RecurDataRef = new Intuit.Ipp.Data.ReferenceType()
                            { Value = coll.RecurDataRef.Value };
                        }
                        // Customer for the receipt: the cached existingCustomerId table first,
                        // then GetCustomerExistsInOnlineQBO. The last named entry sets
                        // CustomerRef.
                        foreach (OnlineEntities.CustomerRef cu in coll.CustomerRef)
                        {
                            OnlineEntities.CustomerRef customerRef = cu;
                            string customervalue = string.Empty;
                            if (customerRef.Name != null)
                            {
                                foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingCustomerId)
                                {
                                    if (customerRef.Name.Trim() == de.Value.ToString())
                                    {
                                        customervalue = de.Key.ToString();
                                    }
                                }
                                if (customervalue == string.Empty)
                                {
                                    // Online fallback: the last matching customer ID, or an empty
                                    // Value if none match.
                                    foreach (Intuit.Ipp.Data.Customer customer in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(customerRef.Name.Trim()))
                                    {
                                        customervalue = customer.Id;
                                    }
                                }
                                addSaleReceipt.CustomerRef = new Intuit.Ipp.Data.ReferenceType()
                                { name = customerRef.Name, Value = customervalue };
                            }
                        }
                        foreach (OnlineEntities.Line lines in coll.Line)
                        {
                            l = lines;
                            // The first input line of the receipt goes into slot 0. This branch
                            // does not read DiscountLineDetail, as in the invoice's first-line
                            // branch.
                            if (!status)
                            {
                                Line = new Intuit.Ipp.Data.Line();
                                status = true;
                                // Passes for any non-null collection, so a first line without
                                // details still occupies slot 0.
                                if (l.SalesItemLineDetail.Count >= 0)
                                {
                                    Line.Description = l.LineDescription;
                                    // Several detail entries on this line write into the same
                                    // objects; the last entry's values win.
                                    foreach (OnlineEntities.SalesItemLineDetail ln in l.SalesItemLineDetail)
                                    {
                                        OnlineEntities.SalesItemLineDetail SalesItemLine = ln;
                                        if (l.LineAmount != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                Line.AmountSpecified = true;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    string taxCode = string.Empty;
                                                    // Tax-exclusive conversion for a gross receipt line:
                                                    // the rate name comes from the last tax rate detail
                                                    // of the named codes, then the rate value from the
                                                    // last matching TaxRate.
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        taxRateRefName = string.Empty;
                                                        ratevalue = string.Empty;
                                                        foreach (OnlineEntities.TaxCodeRef cs in SalesItemLine.TaxCodeRef)
                                                        {
                                                            if (cs.Name != null)
                                                            {
                                                                ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                if (querytc != null && querytc.Count > 0)
                                                                {
                                                                    foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                    {
                                                                        foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                        {
                                                                            taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // A lookup that returns nothing leaves ratevalue
                                                        // empty, and the amount is then only rounded.
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                        if (queryTr != null)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                            {
                                                                decimal xx = a.RateValue;
                                                                ratevalue = xx.ToString();
                                                            }
                                                        }
                                                        if (ratevalue != string.Empty)
                                                        {
                                                            // Example: gross "23" at 15 percent gives 20.00;
                                                            // gross "1" at 15 percent gives 0.8696, sent as
                                                            // 0.87.
                                                            Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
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
                                        if (SalesItemLine != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.SalesItemLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }

                                        // Item reference for the receipt line, with the same SKU,
                                        // name and SHIPPING_ITEM_ID rules as for invoices.
                                        foreach (OnlineEntities.ItemRef im in SalesItemLine.ItemRef)
                                        {
                                            OnlineEntities.ItemRef i = im;
                                            string customervalue = string.Empty;
                                            string fullyname = string.Empty;

                                            if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                            {

                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                    {
                                                        customervalue = item.Id;

                                                    }
                                                    lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = i.SKU,
                                                        Value = customervalue
                                                    };
                                                }
                                                else if (i.Name != null)
                                                {
                                                    // SHIPPING_ITEM_ID is sent literally as the Value;
                                                    // other names go through the item cache and then the
                                                    // online query.
                                                    if (i.Name != "SHIPPING_ITEM_ID")
                                                    {
                                                        customervalue = string.Empty;
                                                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                        {
                                                            if (i.Name.Trim() == de.Value.ToString())
                                                            {
                                                                customervalue = de.Key.ToString();
                                                            }
                                                        }
                                                        if (customervalue == string.Empty)
                                                        {
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                            {
                                                                customervalue = item.Id;

                                                            }
                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.Name,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name == "SHIPPING_ITEM_ID")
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
                                                // Nested walk over the ItemRefs: the last ItemRef
                                                // with a SKU sets the reference, named by the item's
                                                // FullyQualifiedName.
                                                foreach (OnlineEntities.ItemRef recitm in SalesItemLine.ItemRef)
                                                {
                                                    if (recitm.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;
                                                            fullyname = item.FullyQualifiedName;

                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = fullyname,
                                                            Value = customervalue
                                                        };
                                                    }
                                                }
                                            }

                                        }
                                        // Online class lookup; the last named ClassRef wins.
                                        foreach (OnlineEntities.ClassRef cs in SalesItemLine.ClassRef)
                                        {
                                            OnlineEntities.ClassRef w = cs;

                                            if (w.Name != null)
                                            {
                                                string classRef = string.Empty;
                                                foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                {
                                                    classRef = job.Id;
                                                }
                                                lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = w.Name,
                                                    Value = classRef
                                                };
                                            }
                                        }

                                        // Unit price uses the same rules as invoices: seven places
                                        // for the US and without GrossNet, two places otherwise,
                                        // or derived from the net amount under tax-exclusive
                                        // conversion.
                                        if (SalesItemLine.LineUnitPrice != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (SalesItemLine.LineQty != null)
                                                        {
                                                            // Example: net 20.00 over quantity "6" gives 3.3333,
                                                            // sent as 3.33.
                                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(SalesItemLine.LineQty), 2);
                                                            lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                        lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                    lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                            }
                                        }


                                        // Quantity is sent only when present.
                                        if (SalesItemLine.LineQty != null)
                                        {
                                            lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                            lineSalesItemLineDetail.QtySpecified = true;
                                        }

                                        // A ServiceDate that does not parse is ignored by the
                                        // empty catch.
                                        if (SalesItemLine.ServiceDate != null)
                                        {
                                            try
                                            {
                                                lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                                lineSalesItemLineDetail.ServiceDateSpecified = true;
                                            }
                                            catch { }
                                        }
                                        // Receipt tax codes: TAX and NON pass through for the US;
                                        // elsewhere, the tally and an online lookup run.
                                        foreach (OnlineEntities.TaxCodeRef t in SalesItemLine.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    // The tally gate reads
                                                    // addInvoice.GlobalTaxCalculation, as in the invoice
                                                    // and bill sections.
                                                    if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (array_count == 0)
                                                        {
                                                            Array_taxcodeName[0] = taxCoderef.Name;
                                                            array_count = array_count + 1;
                                                            Array_taxAmount[0] = Line.Amount;

                                                            Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                        }
                                                        else
                                                        {

                                                            for (int i = 0; i < array_count; i++)
                                                            {
                                                                if (taxCoderef.Name == Array_taxcodeName[i])
                                                                {
                                                                    bFlag = false;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    bFlag = true;
                                                                }
                                                            }
                                                            if (!bFlag)
                                                            {
                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                    }
                                                                }



                                                            }
                                                            else
                                                            {
                                                                array_count = array_count + 1;
                                                                Array.Resize(ref Array_taxcodeName, array_count);
                                                                Array.Resize(ref Array_taxAmount, array_count);
                                                                Array.Resize(ref Array_AmountWithTax, array_count);

                                                                Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                Array_taxAmount[array_count - 1] = Line.Amount;
                                                                Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                bFlag = false;
                                                            }

                                                        }


                                                    }
                                                    // The last matching TaxCode ID is sent.
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }
                                        // The detail is attached and the Line is stored in slot 0
                                        // after each detail entry.
                                        Line.AnyIntuitObject = lineSalesItemLineDetail;
                                        lines_online[linecount - 1] = Line;
                                    }

                                }
                                // AddLine with linecount 1 keeps the one-slot array, which becomes
                                // the receipt's Line array.
                                addSaleReceipt.Line = AddLine(lines_online, Line, linecount);
                            }

                            else if (status)
                            {
                                // Fresh objects are created for each later receipt line.
                                Line = new Intuit.Ipp.Data.Line();
                                lineSalesItemLineDetail = new Intuit.Ipp.Data.SalesItemLineDetail();
                                DiscountLineDetail = new Intuit.Ipp.Data.DiscountLineDetail();
                                // The slot number is claimed before the detail check, as for
                                // invoices.
                                linecount = linecount + 1;
                                // Empty detail collections skip this block, and the line's
                                // description is then not copied.
                                if (l.SalesItemLineDetail.Count > 0)
                                {
                                    Line.Description = l.LineDescription;
                                    foreach (OnlineEntities.SalesItemLineDetail ln in l.SalesItemLineDetail)
                                    {
                                        OnlineEntities.SalesItemLineDetail SalesItemLine = ln;

                                        if (SalesItemLine != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.SalesItemLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }
                                        // The item reference is resolved before the amount in
                                        // later lines.
                                        foreach (OnlineEntities.ItemRef im in SalesItemLine.ItemRef)
                                        {
                                            OnlineEntities.ItemRef i = im;
                                            string customervalue = string.Empty;
                                            string fullyname = string.Empty;

                                            if (!DataProcessingBlocks.CommonUtilities.GetInstance().SKULookup || DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem)
                                            {

                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().newSKUItem && i.SKU != null)
                                                {
                                                    foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInOnlineQBO(i.SKU.Trim()))
                                                    {
                                                        customervalue = item.Id;

                                                    }
                                                    lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                    {
                                                        name = i.SKU,
                                                        Value = customervalue
                                                    };
                                                }
                                                else if (i.Name != null)
                                                {
                                                    if (i.Name != "SHIPPING_ITEM_ID")
                                                    {
                                                        customervalue = string.Empty;
                                                        foreach (DictionaryEntry de in DataProcessingBlocks.CommonUtilities.GetInstance().existingItemId)
                                                        {
                                                            if (i.Name.Trim() == de.Value.ToString())
                                                            {
                                                                customervalue = de.Key.ToString();
                                                            }
                                                        }
                                                        if (customervalue == string.Empty)
                                                        {
                                                            foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetItemExistsInQBOnline(i.Name.Trim()))
                                                            {
                                                                customervalue = item.Id;

                                                            }
                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = i.Name,
                                                            Value = customervalue
                                                        };
                                                    }
                                                    else if (i.Name == "SHIPPING_ITEM_ID")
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
                                                foreach (OnlineEntities.ItemRef recitm in SalesItemLine.ItemRef)
                                                {
                                                    if (recitm.SKU != null)
                                                    {
                                                        foreach (Intuit.Ipp.Data.Item item in await DataProcessingBlocks.CommonUtilities.GetSKUItemExistsInOnlineQBO(recitm.SKU.Trim()))
                                                        {
                                                            customervalue = item.Id;
                                                            fullyname = item.FullyQualifiedName;

                                                        }
                                                        lineSalesItemLineDetail.ItemRef = new Intuit.Ipp.Data.ReferenceType()
                                                        {
                                                            name = fullyname,
                                                            Value = customervalue
                                                        };
                                                    }
                                                }
                                            }
                                        }
                                        // Class lookup.
                                        foreach (OnlineEntities.ClassRef cs in SalesItemLine.ClassRef)
                                        {
                                            OnlineEntities.ClassRef w = cs;

                                            if (w.Name != null)
                                            {
                                                string classRef = string.Empty;
                                                foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(w.Name.Trim()))
                                                {
                                                    classRef = job.Id;
                                                }
                                                lineSalesItemLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = w.Name,
                                                    Value = classRef
                                                };
                                            }
                                        }



                                        // Amount for later receipt lines, set before the unit
                                        // price that may divide it.
                                        if (l.LineAmount != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                Line.Amount = Convert.ToDecimal(l.LineAmount);
                                                Line.AmountSpecified = true;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    string taxCode = string.Empty;
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        taxRateRefName = string.Empty;
                                                        ratevalue = string.Empty;
                                                        foreach (OnlineEntities.TaxCodeRef cs in SalesItemLine.TaxCodeRef)
                                                        {
                                                            if (cs.Name != null)
                                                            {
                                                                ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> querytc = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(cs.Name.Trim());
                                                                // Reading the rate details is wrapped: an exception
                                                                // is shown in a message box and the receipt carries
                                                                // on.
                                                                try
                                                                {
                                                                    if (querytc != null && querytc.Count > 0)
                                                                    {
                                                                        foreach (Intuit.Ipp.Data.TaxCode a in querytc)
                                                                        {
                                                                            if ((a.SalesTaxRateList.TaxRateDetail != null))
                                                                            {
                                                                                foreach (Intuit.Ipp.Data.TaxRateDetail TaxRateDetail in a.SalesTaxRateList.TaxRateDetail)
                                                                                {
                                                                                    taxRateRefName = TaxRateDetail.TaxRateRef.name;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception E)
                                                                {
                                                                    MessageBox.Show(E.ToString());
                                                                }
                                                            }
                                                        }
                                                        ReadOnlyCollection<Intuit.Ipp.Data.TaxRate> queryTr = await DataProcessingBlocks.CommonUtilities.GetTaxRateExistsInOnlineQBO(taxRateRefName.Trim());
                                                        if (queryTr != null)
                                                        {
                                                            foreach (Intuit.Ipp.Data.TaxRate a in queryTr)
                                                            {
                                                                decimal xx = a.RateValue;
                                                                ratevalue = xx.ToString();
                                                            }
                                                        }
                                                        if (ratevalue != string.Empty)
                                                        {
                                                            // Example: gross "46" at 15 percent gives 40.00.
                                                            Line.Amount = Math.Round((Convert.ToDecimal(l.LineAmount)) / (1 + (Convert.ToDecimal(ratevalue) / 100)), 2, MidpointRounding.AwayFromZero);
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

                                        // Unit price rules as before; under tax-exclusive
                                        // conversion, it is Line.Amount divided by the quantity.
                                        if (SalesItemLine.LineUnitPrice != null)
                                        {
                                            if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                            {
                                                lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                            }
                                            else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                            {
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().GrossNet)
                                                {
                                                    if (coll.GlobalTaxCalculation == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (SalesItemLine.LineQty != null)
                                                        {
                                                            // Example: net 40.00 over quantity "3" gives
                                                            // 13.3333, sent as 13.33.
                                                            lineSalesItemLineDetail.AnyIntuitObject = decimal.Round((Line.Amount) / Convert.ToDecimal(SalesItemLine.LineQty), 2);
                                                            lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 2);
                                                        lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                    }
                                                }
                                                else
                                                {
                                                    lineSalesItemLineDetail.AnyIntuitObject = decimal.Round(Convert.ToDecimal(SalesItemLine.LineUnitPrice), 7);
                                                    lineSalesItemLineDetail.ItemElementName = Intuit.Ipp.Data.ItemChoiceType.UnitPrice;
                                                }
                                            }
                                        }


                                        if (SalesItemLine.LineQty != null)
                                        {
                                            lineSalesItemLineDetail.Qty = Convert.ToDecimal(SalesItemLine.LineQty);
                                            lineSalesItemLineDetail.QtySpecified = true;
                                        }

                                        // An unparseable ServiceDate is ignored.
                                        if (SalesItemLine.ServiceDate != null)
                                        {
                                            try
                                            {
                                                lineSalesItemLineDetail.ServiceDate = Convert.ToDateTime(SalesItemLine.ServiceDate);
                                                lineSalesItemLineDetail.ServiceDateSpecified = true;
                                            }
                                            catch { }
                                        }
                                        // Tax code handling as in the first line.
                                        foreach (OnlineEntities.TaxCodeRef t in SalesItemLine.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    // Tally gate; slots continue from earlier lines.
                                                    if (addInvoice.GlobalTaxCalculation.ToString() == Intuit.Ipp.Data.GlobalTaxCalculationEnum.TaxExcluded.ToString())
                                                    {
                                                        if (array_count == 0)
                                                        {
                                                            Array_taxcodeName[0] = taxCoderef.Name;
                                                            array_count = array_count + 1;
                                                            Array_taxAmount[0] = Line.Amount;

                                                            Array_AmountWithTax[0] = Convert.ToDecimal(l.LineAmount);

                                                        }
                                                        else
                                                        {

                                                            for (int i = 0; i < array_count; i++)
                                                            {
                                                                if (taxCoderef.Name == Array_taxcodeName[i])
                                                                {
                                                                    bFlag = false;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    bFlag = true;
                                                                }
                                                            }
                                                            if (!bFlag)
                                                            {
                                                                for (int i = 0; i < array_count; i++)
                                                                {
                                                                    if (taxCoderef.Name == Array_taxcodeName[i])
                                                                    {
                                                                        Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                                        Array_AmountWithTax[i] = Array_AmountWithTax[i] + Convert.ToDecimal(l.LineAmount);
                                                                    }
                                                                }



                                                            }
                                                            else
                                                            {
                                                                array_count = array_count + 1;
                                                                Array.Resize(ref Array_taxcodeName, array_count);
                                                                Array.Resize(ref Array_taxAmount, array_count);
                                                                Array.Resize(ref Array_AmountWithTax, array_count);

                                                                Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                                Array_taxAmount[array_count - 1] = Line.Amount;
                                                                Array_AmountWithTax[array_count - 1] = Convert.ToDecimal(l.LineAmount);
                                                                bFlag = false;
                                                            }

                                                        }


                                                    }
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                lineSalesItemLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }
                                        // The array is widened, and the Line is stored in the new
                                        // last slot.
                                        Line.AnyIntuitObject = lineSalesItemLineDetail;
                                        Array.Resize(ref lines_online, linecount);
                                        lines_online[linecount - 1] = Line;
                                    }
                                }
                                // A receipt discount takes its own slot after the sales line, with
                                // the next DiscountLineNum.
                                if (l.DiscountLineDetail.Count > 0)
                                {
                                    Line = new Intuit.Ipp.Data.Line();
                                    linecount = linecount + 1;
                                    // Entries on one input line share one discount Line and one
                                    // DiscountLineDetail.
                                    foreach (OnlineEntities.DiscountLineDetail DiscDetail in l.DiscountLineDetail)
                                    {
                                        if (DiscDetail.LineDiscountAmount != null)
                                        {
                                            Line.Amount = Convert.ToDecimal(DiscDetail.LineDiscountAmount);
                                            Line.AmountSpecified = true;
                                            // LineNum comes from the running counter and is set
                                            // only when an amount is given.
                                            Line.LineNum = DiscountLineNum.ToString();
                                        }
                                        if (DiscDetail != null)
                                        {
                                            Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.DiscountLineDetail;
                                            Line.DetailTypeSpecified = true;
                                        }
                                        if (DiscDetail.PercentBased != null)
                                        {
                                            DiscountLineDetail.PercentBased = Convert.ToBoolean(DiscDetail.PercentBased);
                                            DiscountLineDetail.PercentBasedSpecified = true;
                                        }
                                        if (DiscDetail.DiscountPercent != null)
                                        {
                                            DiscountLineDetail.DiscountPercent = Convert.ToDecimal(DiscDetail.DiscountPercent);
                                            DiscountLineDetail.DiscountPercentSpecified = true;
                                        }
                                        // Named discount accounts are resolved by
                                        // QBOGetAccountDetails; the last one wins.
                                        foreach (OnlineEntities.DiscountAccountRef ds in DiscDetail.DiscountAccountRef)
                                        {
                                            if (ds.Name != null && ds.Name != string.Empty && ds.Name != "")
                                            {

                                                accountXOnline = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(ds.Name);
                                                DiscountLineDetail.DiscountAccountRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = accountXOnline.name,
                                                    Value = accountXOnline.Value
                                                };

                                            }
                                        }
                                        Line.AnyIntuitObject = DiscountLineDetail;
                                        Array.Resize(ref lines_online, linecount);
                                        lines_online[linecount - 1] = Line;
                                        DiscountLineNum = DiscountLineNum + 1;
                                    }

                                }
                                // AddLine stores the current Line, discount or sales, in the last
                                // slot, and the array becomes addSaleReceipt.Line.
                                addSaleReceipt.Line = AddLine(lines_online, Line, linecount);

                            }

                        }
                    }
                    catch (Exception error)
                    {
                        // The receipt is not sent; the finally finds RecurringAdded null and false
                        // is returned.
                        DataProcessingBlocks.CommonUtilities.GetInstance().getError = error.Message;
                        return false;
                    }
                    #endregion
                }

                // The Journal Entry section builds JournalEntryLineDetail lines with account,
                // posting type, billable status, tax, class, department and entity. It has no
                // gross-to-net conversion and no discount lines.
                if (coll.TransType == "Journal Entry")
                {
                    #region Journal Entry
                    try
                    {
                        //To process Journal Entry Recurring transaction 
                        if (coll.RecurringInfoRef != null)
                        {
                            // Recurring info for the journal entry, with Active parsed as for the
                            // other types.
                            addJournalEntry.RecurringInfo = new Intuit.Ipp.Data.RecurringInfo()
                            {
                                Name = coll.RecurringInfoRef.RecurringName,
                                RecurType = coll.RecurringInfoRef.RecurType,
                                Active = Convert.ToBoolean(coll.RecurringInfoRef.Active)
                            };
                            // Schedule fields are parsed with the same rules as for the other
                            // types.
                            Intuit.Ipp.Data.RecurringScheduleInfo tfit = new Intuit.Ipp.Data.RecurringScheduleInfo();
                            if (coll.RecurringInfoRef.ScheduleInfo.IntervalType != null && coll.RecurringInfoRef.ScheduleInfo.IntervalType != "")
                            {
                                tfit.IntervalType = coll.RecurringInfoRef.ScheduleInfo.IntervalType;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.PreviousDate != null && coll.RecurringInfoRef.ScheduleInfo.PreviousDate != "")
                            {
                                tfit.PreviousDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.PreviousDate);
                                tfit.PreviousDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.StartDate != null && coll.RecurringInfoRef.ScheduleInfo.StartDate != "")
                            {
                                tfit.StartDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.StartDate);
                                tfit.StartDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.EndDate != null && coll.RecurringInfoRef.ScheduleInfo.EndDate != "")
                            {
                                tfit.EndDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.EndDate);
                                tfit.EndDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != null && coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace != "")
                            {
                                tfit.MaxOccurrences = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.MaxOccuranmace);
                                tfit.MaxOccurrencesSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NextDate != null && coll.RecurringInfoRef.ScheduleInfo.NextDate != "")
                            {
                                tfit.NextDate = Convert.ToDateTime(coll.RecurringInfoRef.ScheduleInfo.NextDate);
                                tfit.NextDateSpecified = true;
                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.NumInterval != null && coll.RecurringInfoRef.ScheduleInfo.NumInterval != "")
                            {
                                tfit.NumInterval = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.NumInterval);
                                tfit.NumIntervalSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.DayOfMonth != "")
                            {
                                tfit.DayOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DayOfMonth);
                                tfit.DayOfMonthSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != null && coll.RecurringInfoRef.ScheduleInfo.DayOfWeek != "")
                            {
                                // The day name goes through GetDayofMonth; unknown text yields 0.
                                tfit.DayOfWeek = (Intuit.Ipp.Data.WeekEnum)GetDayofMonth(coll.RecurringInfoRef.ScheduleInfo.DayOfWeek);
                                tfit.DayOfWeekSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.RemindDays != null && coll.RecurringInfoRef.ScheduleInfo.RemindDays != "")
                            {
                                tfit.RemindDays = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.RemindDays);
                                tfit.RemindDaysSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != null && coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth != "")
                            {
                                tfit.WeekOfMonth = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.WeekOfMonth);
                                tfit.WeekOfMonthSpecified = true;

                            }
                            if (coll.RecurringInfoRef.ScheduleInfo.DaysBefore != null && coll.RecurringInfoRef.ScheduleInfo.DaysBefore != "")
                            {
                                tfit.DaysBefore = Convert.ToInt32(coll.RecurringInfoRef.ScheduleInfo.DaysBefore);
                                tfit.DaysBeforeSpecified = true;

                            }
                            // The month name goes through GetMonthofYear; unknown text yields 0.
                            if (coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != null && coll.RecurringInfoRef.ScheduleInfo.MonthOfYear != "")
                            {


                                try
                                {
                                    tfit.MonthOfYear = (Intuit.Ipp.Data.MonthEnum)GetMonthofYear(coll.RecurringInfoRef.ScheduleInfo.MonthOfYear);
                                    tfit.MonthOfYearSpecified = true;

                                }
                                catch (Exception E)
                                {
                                    throw;
                                }


                            }

                            // The schedule is attached only when an interval type is present.
                            if (tfit.IntervalType != null)
                                addJournalEntry.RecurringInfo.ScheduleInfo = tfit;
                        }
                        // The template Value is copied without the name.
                        if (coll.RecurDataRef != null)
                        {
                            addJournalEntry.RecurDataRef = new Intuit.Ipp.Data.ReferenceType()
                            { Value = coll.RecurDataRef.Value };


                        }

                        // Holds the TaxApplicableOn text of the tax detail being read. It is
                        // declared once for the whole journal entry and overwritten for each
                        // detail.
                        string vendor_customerId = string.Empty;
                        // This section reads no customer from CustomerRef; the parties come from
                        // each detail's Entity list.
                        foreach (OnlineEntities.Line lines in coll.Line)
                        {
                            l = lines;
                            // The first journal line goes into slot 0, using the
                            // JournalEntryLineDetail created at the start of the method.
                            if (!status)
                            {

                                Line = new Intuit.Ipp.Data.Line();
                                status = true;
                                // Passes for any non-null collection. The detail type, description
                                // and amount are set before the detail loop, so even a first line
                                // without details is stored with them.
                                if (l.JournalEntryLineDetail.Count >= 0)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.JournalEntryLineDetail;
                                    Line.DetailTypeSpecified = true;
                                    Line.Description = l.LineDescription;
                                    // No rounding or conversion is applied here. Convert.ToDecimal
                                    // gives 0 for a null LineAmount, so a line without an amount
                                    // is sent as 0; empty text throws FormatException and ends the
                                    // section.
                                    Line.Amount = Convert.ToDecimal(l.LineAmount);
                                    Line.AmountSpecified = true;
                                    // Several detail entries on the first line all write into the
                                    // one JournalEntryLineDetail, so the last entry's values win.
                                    foreach (OnlineEntities.JournalEntryLineDetail jede in l.JournalEntryLineDetail)
                                    {
                                        OnlineEntities.JournalEntryLineDetail journalentryBased = jede;
                                        QueryService<Intuit.Ipp.Data.Account> queryService_new = new QueryService<Intuit.Ipp.Data.Account>(serviceContext);
                                        string csAccnt_name = string.Empty;
                                        string accountXValue_online = string.Empty;

                                        // The last AccountRef supplies the account name; a null or
                                        // empty name leaves AccountRef unset.
                                        foreach (OnlineEntities.AccountRef a in journalentryBased.AccountRef)
                                        {
                                            csAccnt_name = a.Name;
                                        }


                                        if (csAccnt_name != string.Empty && csAccnt_name != null && csAccnt_name != "")
                                        {

                                            // The account is resolved by QBOGetAccountDetails, and
                                            // its name and Value are copied into a new reference.
                                            accountXOnline = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(csAccnt_name);
                                            JournalEntryLineDetail.AccountRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = accountXOnline.name,
                                                Value = accountXOnline.Value
                                            };
                                        }
                                        // BillableStatus text must equal an enum name exactly,
                                        // such as Billable or NotBillable. Other text, including
                                        // null, leaves the status unspecified.
                                        if ((journalentryBased.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.Billable.ToString())
                                        {
                                            JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.Billable;
                                            JournalEntryLineDetail.BillableStatusSpecified = true;
                                        }
                                        else if ((journalentryBased.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.HasBeenBilled.ToString())
                                        {
                                            JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.HasBeenBilled;
                                            JournalEntryLineDetail.BillableStatusSpecified = true;
                                        }
                                        else if ((journalentryBased.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.NotBillable.ToString())
                                        {
                                            JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.NotBillable;
                                            JournalEntryLineDetail.BillableStatusSpecified = true;

                                        }
                                        // The text must be exactly Credit or Debit; "credit" in
                                        // lower case matches neither and sets nothing.
                                        if ((journalentryBased.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Credit.ToString())
                                        {
                                            JournalEntryLineDetail.PostingType = Intuit.Ipp.Data.PostingTypeEnum.Credit;
                                        }
                                        else if ((journalentryBased.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Debit.ToString())
                                        {
                                            JournalEntryLineDetail.PostingType = Intuit.Ipp.Data.PostingTypeEnum.Debit;
                                        }
                                        // For the first journal line the posting type is flagged
                                        // as specified only when the text matches Credit or Debit.
                                        JournalEntryLineDetail.PostingTypeSpecified = ((journalentryBased.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Credit.ToString()) || ((journalentryBased.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Debit.ToString());
                                        // Tax codes on journal lines: US companies map TAX and NON
                                        // to themselves; other countries read the tax details and
                                        // look the code up online.
                                        foreach (OnlineEntities.TaxCodeRef t in journalentryBased.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    // Every TxnTaxDetail entry overwrites TaxAmount, and
                                                    // also TaxApplicableOn when its text is sales or
                                                    // purchase in any letter case. The last entry's
                                                    // amount is the one sent.
                                                    foreach (OnlineEntities.TxnTaxDetail txnDetail in journalentryBased.TxnTaxDetail)
                                                    {
                                                        vendor_customerId = txnDetail.TaxApplicableOn;
                                                        if (vendor_customerId != null)
                                                        {
                                                            // Both sides are compared in lower case, so text
                                                            // such as "Sales" or "PURCHASE" matches.
                                                            if ((vendor_customerId.ToLower() == "sales") || (vendor_customerId.ToLower() == "purchase"))
                                                            {
                                                                if ((txnDetail.TaxApplicableOn.ToLower()) == "sales")
                                                                {
                                                                    JournalEntryLineDetail.TaxApplicableOnSpecified = true;
                                                                    JournalEntryLineDetail.TaxApplicableOn = Intuit.Ipp.Data.TaxApplicableOnEnum.Sales;
                                                                }
                                                                if ((txnDetail.TaxApplicableOn.ToLower()) == "purchase")
                                                                {
                                                                    JournalEntryLineDetail.TaxApplicableOnSpecified = true;
                                                                    JournalEntryLineDetail.TaxApplicableOn = Intuit.Ipp.Data.TaxApplicableOnEnum.Purchase;
                                                                }
                                                            }
                                                        }

                                                        // TaxAmount is marked as present even when the
                                                        // source value is null; in that case
                                                        // Convert.ToDecimal gives 0.
                                                        JournalEntryLineDetail.TaxAmount = Convert.ToDecimal(txnDetail.TaxAmount);
                                                        JournalEntryLineDetail.TaxAmountSpecified = true;
                                                    }
                                                    // On the first journal line, the tally records only
                                                    // the first tax code together with the line amount.
                                                    // Array_AmountWithTax is not written for journal
                                                    // entries.
                                                    if (array_count == 0)
                                                    {
                                                        Array_taxcodeName[0] = taxCoderef.Name;
                                                        array_count = array_count + 1;
                                                        Array_taxAmount[0] = Line.Amount;

                                                    }
                                                    // The last matching TaxCode ID is sent, or an empty
                                                    // Value.
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                JournalEntryLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }
                                        // The class name comes from the last ClassRef and is held
                                        // in DepartmentName; an empty name leaves ClassRef unset.
                                        string DepartmentName = string.Empty; ;
                                        foreach (OnlineEntities.ClassRef cs_2 in journalentryBased.ClassRef)
                                        {
                                            DepartmentName = cs_2.Name;
                                        }
                                        string classRef = string.Empty;
                                        if (DepartmentName != string.Empty)
                                        {
                                            foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(DepartmentName.Trim()))
                                            {
                                                classRef = job.Id;
                                            }
                                            JournalEntryLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = DepartmentName,
                                                Value = classRef,
                                            };

                                        }

                                        // The department name comes from the last DepartmentRef
                                        // and is resolved by fully qualified name; an empty name
                                        // leaves DepartmentRef unset.
                                        string customerDepartment = string.Empty;
                                        foreach (OnlineEntities.DepartmentRef dp in journalentryBased.DepartmentRef)
                                        {
                                            customerDepartment = dp.Name;
                                        }
                                        string customervalue = string.Empty;
                                        if (customerDepartment != string.Empty)
                                        {
                                            foreach (Intuit.Ipp.Data.Department job in await DataProcessingBlocks.CommonUtilities.GetDepartmentFullyQualifyNameInOnlineQBO(customerDepartment.Trim()))
                                            {
                                                customervalue = job.Id;
                                            }
                                            JournalEntryLineDetail.DepartmentRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = customerDepartment,
                                                Value = customervalue
                                            };
                                        }
                                        // Entity type text is compared with the enum names
                                        // Customer, Vendor and Employee, and a match looks the
                                        // name up in the matching list. The last matching Entity
                                        // entry decides. A type outside those three leaves
                                        // EntityRef null, and then no entity is attached.
                                        Intuit.Ipp.Data.EntityTypeRef entityRef = new Intuit.Ipp.Data.EntityTypeRef();
                                        foreach (OnlineEntities.Entity stenity in journalentryBased.Entity)
                                        {
                                            OnlineEntities.Entity ent = stenity;

                                            if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Customer.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Customer;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Customer customer in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = customer.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }
                                            else if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Vendor.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Vendor;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Vendor vendor in await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = vendor.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }
                                            else if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Employee.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Employee;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Employee employee in await DataProcessingBlocks.CommonUtilities.GetEmployeeDetailsExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = employee.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }

                                        }
                                        // The entity is attached only once a reference was built,
                                        // so a detail without a recognised party sends no Entity.
                                        if (entityRef.EntityRef != null)
                                        {
                                            JournalEntryLineDetail.Entity = entityRef;
                                        }
                                        // The detail is attached and the Line is stored in slot 0
                                        // after each detail entry.
                                        Line.AnyIntuitObject = JournalEntryLineDetail;
                                        lines_online[linecount - 1] = Line;
                                    }
                                }
                                // AddLine keeps the one-slot array and sets it as the journal
                                // entry's Line array.
                                addJournalEntry.Line = AddLine(lines_online, Line, linecount);
                            }

                            else if (status)
                            {
                                // Later journal lines get a new Line and a new
                                // JournalEntryLineDetail, so the first line's detail is not
                                // changed.
                                Line = new Intuit.Ipp.Data.Line();
                                JournalEntryLineDetail = new Intuit.Ipp.Data.JournalEntryLineDetail();

                                // The slot number is claimed first; amount, description and detail
                                // type follow before the detail check.
                                linecount = linecount + 1;
                                Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.JournalEntryLineDetail;
                                Line.DetailTypeSpecified = true;
                                Line.Description = l.LineDescription;
                                // Same amount rule as the first line: null gives 0, and there is
                                // no rounding.
                                Line.Amount = Convert.ToDecimal(l.LineAmount);
                                Line.AmountSpecified = true;
                                // A later journal line is stored only if it has at least one
                                // detail entry, because every write to the array happens inside
                                // the loop.
                                if (l.JournalEntryLineDetail.Count > 0)
                                {
                                    Line.DetailType = Intuit.Ipp.Data.LineDetailTypeEnum.JournalEntryLineDetail;
                                    Line.DetailTypeSpecified = true;
                                    foreach (OnlineEntities.JournalEntryLineDetail jede in l.JournalEntryLineDetail)
                                    {
                                        OnlineEntities.JournalEntryLineDetail Journalentrybased1 = jede;
                                        QueryService<Intuit.Ipp.Data.Account> queryService_new = new QueryService<Intuit.Ipp.Data.Account>(serviceContext);
                                        string csAccnt_name = string.Empty;
                                        string accountXValue_online = string.Empty;

                                        // The last AccountRef name is used.
                                        foreach (OnlineEntities.AccountRef a in Journalentrybased1.AccountRef)
                                        {
                                            csAccnt_name = a.Name;
                                        }



                                        if (csAccnt_name != string.Empty && csAccnt_name != null && csAccnt_name != "")
                                        {
                                            accountXOnline = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(csAccnt_name);

                                            JournalEntryLineDetail.AccountRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = accountXOnline.name,
                                                Value = accountXOnline.Value
                                            };
                                        }
                                        // Later lines check BillableStatus for null first; the
                                        // matching itself follows the same exact enum-name rule.
                                        if ((Journalentrybased1.BillableStatus) != null)
                                        {
                                            if ((Journalentrybased1.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.Billable.ToString())
                                            {
                                                JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.Billable;
                                                JournalEntryLineDetail.BillableStatusSpecified = true;
                                            }
                                            else if ((Journalentrybased1.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.HasBeenBilled.ToString())
                                            {
                                                JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.HasBeenBilled;
                                                JournalEntryLineDetail.BillableStatusSpecified = true;
                                            }
                                            else if ((Journalentrybased1.BillableStatus) == Intuit.Ipp.Data.BillableStatusEnum.NotBillable.ToString())
                                            {
                                                JournalEntryLineDetail.BillableStatus = Intuit.Ipp.Data.BillableStatusEnum.NotBillable;
                                                JournalEntryLineDetail.BillableStatusSpecified = true;

                                            }
                                        }
                                        // The posting type is matched only on the exact text
                                        // Credit or Debit. PostingTypeSpecified is set from the
                                        // same test, so any other non-null text leaves it false.
                                        if ((Journalentrybased1.PostingType) != null)
                                        {
                                            if ((Journalentrybased1.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Credit.ToString())
                                            {
                                                JournalEntryLineDetail.PostingType = Intuit.Ipp.Data.PostingTypeEnum.Credit;
                                            }
                                            else if ((Journalentrybased1.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Debit.ToString())
                                            {
                                                JournalEntryLineDetail.PostingType = Intuit.Ipp.Data.PostingTypeEnum.Debit;
                                            }
                                            JournalEntryLineDetail.PostingTypeSpecified = ((Journalentrybased1.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Credit.ToString()) || ((Journalentrybased1.PostingType) == Intuit.Ipp.Data.PostingTypeEnum.Debit.ToString());
                                        }
                                        // Tax code handling for later journal lines, with the
                                        // tally extended to every code.
                                        foreach (OnlineEntities.TaxCodeRef t in Journalentrybased1.TaxCodeRef)
                                        {
                                            OnlineEntities.TaxCodeRef taxCoderef = t;
                                            if (taxCoderef.Name != null)
                                            {
                                                string taxValue = string.Empty;
                                                if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "US")
                                                {
                                                    if (taxCoderef.Name == "TAX")
                                                    {
                                                        taxValue = "TAX";
                                                    }
                                                    else if (taxCoderef.Name == "NON")
                                                    {
                                                        taxValue = "NON";
                                                    }
                                                }
                                                else if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion != "US")
                                                {
                                                    foreach (OnlineEntities.TxnTaxDetail txnDetail in Journalentrybased1.TxnTaxDetail)
                                                    {
                                                        // A null TaxApplicableOn becomes an empty string
                                                        // here, so it matches neither sales nor purchase and
                                                        // TaxApplicableOn is left alone.
                                                        vendor_customerId = txnDetail.TaxApplicableOn != null ? txnDetail.TaxApplicableOn.ToLower() : string.Empty;
                                                        if (vendor_customerId == "sales" || vendor_customerId == "purchase")
                                                        {
                                                            if ((txnDetail.TaxApplicableOn.ToLower()) == "sales")
                                                            {
                                                                JournalEntryLineDetail.TaxApplicableOnSpecified = true;
                                                                JournalEntryLineDetail.TaxApplicableOn = Intuit.Ipp.Data.TaxApplicableOnEnum.Sales;
                                                            }
                                                            if ((txnDetail.TaxApplicableOn.ToLower()) == "purchase")
                                                            {
                                                                JournalEntryLineDetail.TaxApplicableOnSpecified = true;
                                                                JournalEntryLineDetail.TaxApplicableOn = Intuit.Ipp.Data.TaxApplicableOnEnum.Purchase;
                                                            }
                                                        }
                                                        JournalEntryLineDetail.TaxAmount = Convert.ToDecimal(txnDetail.TaxAmount);
                                                        JournalEntryLineDetail.TaxAmountSpecified = true;
                                                    }
                                                    // Later journal lines tally every code: the search
                                                    // either finds an existing slot or falls through to
                                                    // append. When array_count is 0, the loop does not
                                                    // run and bFlag keeps the value left from earlier.
                                                    for (int i = 0; i < array_count; i++)
                                                    {
                                                        if (taxCoderef.Name == Array_taxcodeName[i])
                                                        {
                                                            bFlag = false;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            bFlag = true;
                                                        }
                                                    }
                                                    // Known code: its net total grows by this line's
                                                    // amount. Example: GST recorded at 40 on the first
                                                    // line and seen again here with 60 reaches 100.
                                                    if (!bFlag)
                                                    {
                                                        for (int i = 0; i < array_count; i++)
                                                        {
                                                            if (taxCoderef.Name == Array_taxcodeName[i])
                                                            {
                                                                Array_taxAmount[i] = Array_taxAmount[i] + Line.Amount;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // New code: only the name and amount arrays grow, so
                                                        // Array_AmountWithTax keeps its length. The new slot
                                                        // starts with this line's amount.
                                                        array_count = array_count + 1;
                                                        Array.Resize(ref Array_taxcodeName, array_count);
                                                        Array.Resize(ref Array_taxAmount, array_count);
                                                        Array_taxcodeName[array_count - 1] = taxCoderef.Name;
                                                        Array_taxAmount[array_count - 1] = Line.Amount;
                                                        bFlag = false;
                                                    }
                                                    // The last matching TaxCode ID is sent.
                                                    ReadOnlyCollection<Intuit.Ipp.Data.TaxCode> qboClasslst = await DataProcessingBlocks.CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(taxCoderef.Name.Trim());
                                                    foreach (Intuit.Ipp.Data.TaxCode job in qboClasslst)
                                                    {
                                                        taxValue = job.Id;
                                                    }
                                                }
                                                JournalEntryLineDetail.TaxCodeRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = taxCoderef.Name,
                                                    Value = taxValue
                                                };
                                            }
                                        }
                                        // The class name comes from the last ClassRef and is held
                                        // in DepartmentValue.
                                        string DepartmentValue = string.Empty;
                                        foreach (OnlineEntities.ClassRef cs_2 in Journalentrybased1.ClassRef)
                                        {
                                            DepartmentValue = cs_2.Name;
                                        }
                                        string classRef = string.Empty;
                                        if (DepartmentValue != string.Empty)
                                        {
                                            foreach (Intuit.Ipp.Data.Class job in await DataProcessingBlocks.CommonUtilities.GetClassExistsInOnlineQBO(DepartmentValue.Trim()))
                                            {
                                                classRef = job.Id;
                                            }
                                            JournalEntryLineDetail.ClassRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = DepartmentValue,
                                                Value = classRef,
                                            };

                                        }

                                        // The department name comes from the last DepartmentRef
                                        // and is resolved by fully qualified name.
                                        string customerDepartment = string.Empty;
                                        foreach (OnlineEntities.DepartmentRef dp in Journalentrybased1.DepartmentRef)
                                        {
                                            customerDepartment = dp.Name;
                                        }
                                        string customervalue = string.Empty;
                                        if (customerDepartment != string.Empty)
                                        {
                                            foreach (Intuit.Ipp.Data.Department job in await DataProcessingBlocks.CommonUtilities.GetDepartmentFullyQualifyNameInOnlineQBO(customerDepartment.Trim()))
                                            {
                                                customervalue = job.Id;
                                            }
                                            JournalEntryLineDetail.DepartmentRef = new Intuit.Ipp.Data.ReferenceType()
                                            {
                                                name = customerDepartment,
                                                Value = customervalue
                                            };
                                        }
                                        // Entity matching works as for the first line: Customer,
                                        // Vendor or Employee by exact enum name.
                                        Intuit.Ipp.Data.EntityTypeRef entityRef = new Intuit.Ipp.Data.EntityTypeRef();
                                        foreach (OnlineEntities.Entity stenity in Journalentrybased1.Entity)
                                        {
                                            OnlineEntities.Entity ent = stenity;

                                            if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Customer.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Customer;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Customer customer in await DataProcessingBlocks.CommonUtilities.GetCustomerExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = customer.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }
                                            else if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Vendor.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Vendor;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Vendor vendor in await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = vendor.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }
                                            else if (ent.Type == Intuit.Ipp.Data.EntityTypeEnum.Employee.ToString())
                                            {
                                                entityRef.Type = Intuit.Ipp.Data.EntityTypeEnum.Employee;
                                                entityRef.TypeSpecified = true;
                                                customervalue = string.Empty;
                                                foreach (Intuit.Ipp.Data.Employee employee in await DataProcessingBlocks.CommonUtilities.GetEmployeeDetailsExistsInOnlineQBO(ent.Name.Trim()))
                                                {
                                                    customervalue = employee.Id;
                                                }
                                                entityRef.EntityRef = new Intuit.Ipp.Data.ReferenceType()
                                                {
                                                    name = ent.Name,
                                                    Value = customervalue
                                                };
                                            }

                                        }
                                        // The entity is attached only when one was resolved.
                                        if (entityRef.EntityRef != null)
                                        {
                                            JournalEntryLineDetail.Entity = entityRef;
                                        }
                                        // After each detail entry, the array is widened to
                                        // linecount and this Line is written to the last slot. A
                                        // second entry on the same line resizes to the same
                                        // length.
                                        Line.AnyIntuitObject = JournalEntryLineDetail;
                                        Array.Resize(ref lines_online, linecount);
                                        lines_online[linecount - 1] = Line;
                                        // The journal entry's Line array is replaced inside the
                                        // loop after each detail entry, so an input line without
                                        // detail entries does not replace it.
                                        addJournalEntry.Line = AddLine(lines_online, Line, linecount);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // The journal entry is not sent; the finally sees RecurringAdded null and
                        // false is returned.
                        DataProcessingBlocks.CommonUtilities.GetInstance().getError = error.Message;
                        return false;
                    }
                    #endregion
                }
                // The filled object becomes the wrapper's AnyIntuitObject. If TransType matched
                // none of the four strings, nothing is attached and the wrapper is still sent.
                if (coll.TransType == "Invoice")
                    addRecurring.AnyIntuitObject = addInvoice;
                else if (coll.TransType == "Bill")
                    addRecurring.AnyIntuitObject = addBill;
                else if (coll.TransType == "Sales Receipt")
                    addRecurring.AnyIntuitObject = addSaleReceipt;
                else if (coll.TransType == "Journal Entry")
                    addRecurring.AnyIntuitObject = addJournalEntry;


                RecurringAdded = new Intuit.Ipp.Data.RecurringTransaction();
                // dataService.Add is a synchronous call that returns the added recurring
                // transaction. Exceptions other than IdsException and WebException are not caught
                // here and fault the task this method returns.
                RecurringAdded = dataService.Add(addRecurring);



            }
            catch (IdsException E)
            {
                // A message of exactly Unauthorized-401 clears the importer's static
                // isOnlineConnected flag before the error text is set.
                if (E.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;

                // The detail of the first inner service error becomes the error text the importer
                // shows. When the inner exception is not an IdsException, the exception's own
                // message is used.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = E.InnerException is IdsException ? ((IdsException)E.InnerException).InnerExceptions[0].Detail.ToString() : E.Message;
            }
            catch (System.Net.WebException)
            {
                // Network failures get a fixed message instead of the exception text.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }
            finally
            {
                // Runs after success, after the catches above and after a section's return false.
                // The ID and SyncToken are stored only when getError is empty, a result came back
                // and its inner object reports the domain QBO.
                if ((DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && RecurringAdded != null && RecurringAdded.AnyIntuitObject.domain == "QBO"))
                {
                    // TxnId takes the ID of the inner transaction object, while SyncToken comes
                    // from the recurring wrapper.
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = RecurringAdded.AnyIntuitObject.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = RecurringAdded.SyncToken;
                }
            }

            // The result follows the shared getError, not a local flag. This method assigns
            // getError only in its catch blocks, so a true result also depends on getError being
            // empty when the method finishes.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Maps an English day name to a number, 0 for Sunday through 6 for Saturday, by exact,
        /// case-sensitive comparison. Any other text, including null or "monday", also returns 0.
        /// Callers cast the result to WeekEnum, so the number selects the member with that
        /// underlying value.
        /// </summary>
        public int GetDayofMonth(string Day)
        {
            int day = 0;
            if (Day == "Sunday")
            {
                day = 0;
            }
            else if (Day == "Monday")
            {
                day = 1;
            }
            else if (Day == "Tuesday")
            {
                day = 2;
            }
            else if (Day == "Wednesday")
            {
                day = 3;
            }
            else if (Day == "Thursday")
            {
                day = 4;
            }
            else if (Day == "Friday")
            {
                day = 5;
            }
            else if (Day == "Saturday")
            {
                day = 6;
            }
            return day;
        }


        /// <summary>
        /// Maps an English month name to the month number minus one, so "January" gives 0, "March"
        /// gives 2 and "December" gives 11. Matching is exact and case-sensitive, and unmatched
        /// text, including null, gives 0 like January. Callers cast the value to MonthEnum.
        /// </summary>
        public int GetMonthofYear(string Month)
        {
            int month = 0;
            if (Month == "January")
            {
                month = 0;
            }
            else if (Month == "February")
            {
                month = 1;
            }
            else if (Month == "March")
            {
                month = 2;
            }
            else if (Month == "April")
            {
                month = 3;
            }
            else if (Month == "May")
            {
                month = 4;
            }
            else if (Month == "June")
            {
                month = 5;
            }
            else if (Month == "July")
            {
                month = 6;
            }
            else if (Month == "August")
            {
                month = 7;
            }
            else if (Month == "September")
            {
                month = 8;
            }
            else if (Month == "October")
            {
                month = 9;
            }
            else if (Month == "November")
            {
                month = 10;
            }
            else if (Month == "December")
            {
                month = 11;
            }
            return month;
        }
    }


}
