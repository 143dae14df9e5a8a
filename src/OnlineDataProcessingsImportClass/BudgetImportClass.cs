/*
 * Maps an imported budget record (string fields plus detail rows) onto a QuickBooks Online Budget
 * and sends it through the Intuit SDK DataService, either as a new budget or as an update to an
 * existing one. Both save methods parse dates, enums and the active flag from text. They resolve
 * account, customer, class and department names to ids by querying the online company, and they
 * keep only rows whose account resolved. Results pass through the CommonUtilities singleton: a
 * failure writes getError, a success writes TxnId and SyncToken. The returned bool is true only
 * when getError is empty afterwards. OnlineBudgetQBEntryCollection holds several records and finds
 * one by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Exception;

using DataProcessingBlocks;
using OnlineEntities;
using Line = Intuit.Ipp.Data.Line;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Carries one imported budget as strings plus its detail rows; the text is parsed only inside
    /// CreateQBOBudget and UpdateQBOBudget, so bad values show up when saving, not when properties
    /// are set.
    /// </summary>
    public class BudgetClass
    {
        private string m_BudgetName;
        private string m_BudgetEntryType;
        private string m_StartDate;
        private string m_EndDate;
        private string m_Active;
        private string m_BudgetType;
        /// <summary>
        /// Input rows; each becomes a BudgetDetail only if its account name resolves online. Both
        /// save methods iterate this directly, so it must be assigned before they are called.
        /// </summary>
        private Collection<OnlineEntities.BudgetDetails> m_BudgetDetails;
        /// <summary>
        /// When true, UpdateQBOBudget starts from PreviousData as a sparse update and keeps the
        /// existing rows ahead of the new ones; CreateQBOBudget does not read it.
        /// </summary>
        private bool m_isAppend = false;

        public string BudgetName
        {
            get { return m_BudgetName; }
            set { m_BudgetName = value; }
        }

        public string BudgetEntryType
        {
            get { return m_BudgetEntryType; }
            set { m_BudgetEntryType = value; }
        }

        public string StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        public string EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        public string Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        public string BudgetType
        {
            get { return m_BudgetType; }
            set { m_BudgetType = value; }
        }

        public Collection<OnlineEntities.BudgetDetails> BudgetDetails
        {
            get { return m_BudgetDetails; }
            set { m_BudgetDetails = value; }
        }

        public bool IsAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }

        /// <summary>
        /// Resizes lines to exactly linecount and stores line in the last slot. For example, a
        /// 2-element array with linecount 3 becomes length 3 with line at index 2. A smaller
        /// linecount truncates, and linecount 0 throws because index -1 is out of range.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }

        /// <summary>
        /// Builds a new Budget from coll and adds it. getError is never cleared here, so the caller
        /// must reset it to an empty string first, or a leftover message makes the result false.
        /// </summary>
        public async Task<bool> CreateQBOBudget(BudgetClass coll)
        {
            // A context is fetched on each call, and the DataService built on it is used only for
            // the final Add.
            ServiceContext ctx = await CommonUtilities.GetQBOServiceContext(null);

            DataService service = new DataService(ctx);
            Budget BudgetAdded = null;
            Budget addBudget = new Budget();

            BudgetClass Budget = new BudgetClass();
            Budget = coll;

            try
            {

                // Convert.ToDateTime reads the text with the current culture. A value it cannot
                // parse throws FormatException, which neither catch block handles, so it reaches
                // the caller.
                if (Budget.StartDate != null)
                {
                    addBudget.StartDate = Convert.ToDateTime(Budget.StartDate);
                    addBudget.StartDateSpecified = true;
                }

                // Parsed case-insensitively against the SDK enum. Text naming no member is
                // swallowed and BudgetEntryTypeSpecified stays false, so the field is left out of
                // the request.
                if (Budget.BudgetEntryType != null)
                {
                    try
                    {
                        addBudget.BudgetEntryType = (BudgetEntryTypeEnum)Enum.Parse(typeof(BudgetEntryTypeEnum), Budget.BudgetEntryType, true);
                        addBudget.BudgetEntryTypeSpecified = true;
                    }
                    catch (Exception) { }
                }

                if (Budget.EndDate != null)
                {
                    addBudget.EndDate = Convert.ToDateTime(Budget.EndDate);
                    addBudget.EndDateSpecified = true;
                }

                if (Budget.BudgetName != null)
                { addBudget.Name = Budget.BudgetName; }

                if (Budget.BudgetType != null)
                {
                    try
                    {
                        addBudget.BudgetType = (BudgetTypeEnum)Enum.Parse(typeof(BudgetTypeEnum), Budget.BudgetType, true);
                        addBudget.BudgetTypeSpecified = true;
                    }
                    catch (Exception) { }
                }

                // Empty text is skipped like null. Convert.ToBoolean accepts only true or false,
                // in any letter case. Anything else, such as 1 or yes, throws, is swallowed, and
                // leaves ActiveSpecified false.
                if(Budget.Active!=null && Budget.Active != "" ) 
                {
                    try
                    {
                        addBudget.Active = System.Convert.ToBoolean(Budget.Active);
                        addBudget.ActiveSpecified = true;
                    }
                    catch { }
                }

                List<BudgetDetail> budgetDetailsData = new List<BudgetDetail>();
                // A row with every field null is skipped outright; any other row is built, then
                // kept only if its account resolves.
                foreach (OnlineEntities.BudgetDetails budgetData in Budget.BudgetDetails)
                {
                    if (budgetData.Amount != null || budgetData.AccountRef != null || budgetData.CustomerRef != null || budgetData.ClassRef != null || budgetData.DepartmentRef != null || budgetData.BudgetDate != null)
                    {
                        BudgetDetail budgetDetails = new BudgetDetail();

                        if (budgetData.Amount != null)
                        {
                            budgetDetails.Amount = Convert.ToDecimal(budgetData.Amount);
                            budgetDetails.AmountSpecified = true;
                        }

                        if (budgetData.AccountRef != null)
                        {
                            // Looks the account up by name in the online company. If several come
                            // back, the loop leaves the last one's Id; if none do, AccountRef
                            // stays null and the row is dropped below.
                            ReadOnlyCollection<Account> accntExits = await CommonUtilities.GetAccountDetailsExistsInOnlineQBO(budgetData.AccountRef.name);
                            if (accntExits.Count > 0)
                            {
                                foreach (Account account in accntExits)
                                {
                                    budgetDetails.AccountRef = new ReferenceType() { name = budgetData.AccountRef.name, Value = account.Id };
                                }
                            }
                        }


                        // Customer, class and department names resolve the same way. A name that
                        // is not found only leaves that reference unset, and the row is still kept
                        // if its account resolved.
                        if (budgetData.CustomerRef != null)
                        {
                            ReadOnlyCollection<Customer> cutsExits = await CommonUtilities.GetCustomerExistsInOnlineQBO(budgetData.CustomerRef.name);
                            if (cutsExits.Count > 0)
                            {
                                foreach (Customer cuts in cutsExits)
                                {
                                    budgetDetails.CustomerRef = new ReferenceType() { name = budgetData.CustomerRef.name, Value = cuts.Id };
                                }
                            }
                        }

                        if (budgetData.ClassRef != null)
                        {
                            ReadOnlyCollection<Class> classExits = await CommonUtilities.GetClassDetailsExistsInOnlineQBO(budgetData.ClassRef.name);
                            if (classExits.Count > 0)
                            {
                                foreach (Class cls in classExits)
                                {
                                    budgetDetails.ClassRef = new ReferenceType() { name = budgetData.ClassRef.name, Value = cls.Id };
                                }
                            }
                        }

                        if (budgetData.DepartmentRef != null)
                        {
                            ReadOnlyCollection<Department> departmentExits = await CommonUtilities.GetDepartmentExistsInOnlineQBO(budgetData.DepartmentRef.name);
                            if (departmentExits.Count > 0)
                            {
                                foreach (Department dept in departmentExits)
                                {
                                    budgetDetails.DepartmentRef = new ReferenceType() { name = budgetData.DepartmentRef.name, Value = dept.Id };
                                }
                            }
                        }

                        if (budgetData.BudgetDate != null)
                        {
                            budgetDetails.BudgetDate = Convert.ToDateTime(budgetData.BudgetDate);
                            budgetDetails.BudgetDateSpecified = true;
                        }

                        // Example: a row with Amount 500 and a found account name becomes a detail
                        // with AccountRef set. The same row whose account name matches nothing is
                        // discarded, along with its amount, customer and date.
                        if (budgetDetails.AccountRef != null)
                        {
                            budgetDetailsData.Add(budgetDetails);
                        }

                    }
                }
                // The list is never null, so BudgetDetail is always assigned; it is an empty array
                // when no row survived.
                if (budgetDetailsData != null)
                { addBudget.BudgetDetail = budgetDetailsData.ToArray(); }

                BudgetAdded = new Budget();
                // Add sends the request synchronously and returns the saved budget, whose Id and
                // SyncToken are read in finally.
                BudgetAdded = service.Add<Budget>(addBudget);
            }
            catch (IdsException AppException)
            {
                // A 401 marks the importer offline, but the error text is still recorded below, so
                // the method returns false.
                if (AppException.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                // For an internal server error, the inner exception's message is recorded.
                // Otherwise the first inner error's Detail is recorded, or the exception's own
                // message when there is no inner detail.
                if (AppException.Message == "InternalServerError")
                {
                    CommonUtilities.GetInstance().getError = String.Empty;
                    CommonUtilities.GetInstance().getError = AppException.InnerException.Message.ToString();
                }
                else
                {
                    CommonUtilities.GetInstance().getError = String.Empty;
                    CommonUtilities.GetInstance().getError = AppException.InnerException != null && AppException.InnerException.InnerExceptions.Count > 0 ? AppException.InnerException.InnerExceptions[0].Detail.ToString() : AppException.Message;
                }
            }
            catch (System.Net.WebException)
            {
                // Network failures record a fixed message instead of the exception text.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Runs after a success or a handled error. Only when getError is still empty,
                // meaning Add returned, are the saved budget's Id and SyncToken published on the
                // singleton for the caller, and only for the QBO domain.
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (BudgetAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = BudgetAdded.Id;
                        CommonUtilities.GetInstance().SyncToken = BudgetAdded.SyncToken;
                    }
                }
            }

            // The result comes from shared state, not from BudgetAdded, so any earlier error left
            // in getError also yields false.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            { return false; }
            else 
            { return true; }
        }

        /// <summary>
        /// Sends coll onto the budget with Id itemId and version syncToken. Without IsAppend, a
        /// fresh Budget is filled from coll alone, so only the fields coll supplies and its
        /// resolved rows are sent. With IsAppend, PreviousData is the base and must be non-null.
        /// Same getError precondition as CreateQBOBudget.
        /// </summary>
        public async Task<bool> UpdateQBOBudget(BudgetClass coll, string itemId, string syncToken, Budget PreviousData=null)
        {
            ServiceContext ctx = await CommonUtilities.GetQBOServiceContext(null);
            DataService service = new DataService(ctx);
            QueryService<Budget> querySvc = new QueryService<Budget>(ctx);
            Budget BudgetAdded = null;
            Budget addBudget = new Budget();

            BudgetClass Budget = new BudgetClass();
            Budget = coll;

            try
            {
                 // Sparse tells the service to change only the fields that are sent, so
                 // PreviousData's properties not touched below keep their values. PreviousData
                 // itself is modified, since addBudget refers to the same object.
                 if(Budget.IsAppend==true)
                 {
                     addBudget = PreviousData;
                     addBudget.sparse = true;
                     addBudget.sparseSpecified = true;
                 }

                // A null syncToken keeps the token already on addBudget: PreviousData's in append
                // mode, none otherwise.
                if (syncToken != null)
                {
                    addBudget.SyncToken = syncToken;
                }

                // Header fields follow the same parsing rules as CreateQBOBudget: case-insensitive
                // enums with invalid text skipped, and culture-dependent dates that throw on bad
                // text.
                if (Budget.BudgetEntryType != null)
                {
                    try
                    {
                        addBudget.BudgetEntryType = (BudgetEntryTypeEnum)Enum.Parse(typeof(BudgetEntryTypeEnum), Budget.BudgetEntryType, true);
                        addBudget.BudgetEntryTypeSpecified = true;
                    }
                    catch (Exception) { }
                }

                if (Budget.EndDate != null)
                {
                    addBudget.EndDate = Convert.ToDateTime(Budget.EndDate);
                    addBudget.EndDateSpecified = true;
                }

                if (Budget.BudgetName != null)
                { addBudget.Name = Budget.BudgetName; }

                if (Budget.StartDate != null)
                {
                    addBudget.StartDate = Convert.ToDateTime(Budget.StartDate);
                    addBudget.StartDateSpecified = true;
                }


                if (Budget.BudgetType != null)
                {
                    try
                    {
                        addBudget.BudgetType = (BudgetTypeEnum)Enum.Parse(typeof(BudgetTypeEnum), Budget.BudgetType, true);
                        addBudget.BudgetTypeSpecified = true;
                    }
                    catch (Exception) { }
                }

                if (Budget.Active != null && Budget.Active != "")
                {
                    try
                    {
                        addBudget.Active = System.Convert.ToBoolean(Budget.Active);
                        addBudget.ActiveSpecified = true;
                    }
                    catch { }
                }

                List<BudgetDetail> budgetDetailsData = new List<BudgetDetail>();
                // Rows are resolved exactly as on create, and again only those whose account name
                // resolves are kept.
                foreach (OnlineEntities.BudgetDetails budgetData in Budget.BudgetDetails)
                {
                    if (budgetData.Amount != null || budgetData.AccountRef != null || budgetData.CustomerRef != null || budgetData.ClassRef != null || budgetData.DepartmentRef != null || budgetData.BudgetDate != null)
                    {
                        BudgetDetail budgetDetails = new BudgetDetail();

                        if (budgetData.Amount != null)
                        {
                            budgetDetails.Amount = Convert.ToDecimal(budgetData.Amount);
                            budgetDetails.AmountSpecified = true;
                        }

                        if (budgetData.AccountRef != null)
                        {
                            ReadOnlyCollection<Account> acntExists = await CommonUtilities.GetAccountDetailsExistsInOnlineQBO(budgetData.AccountRef.name);
                            if (acntExists.Count > 0)
                            {
                                foreach (Account account in acntExists)
                                {
                                    budgetDetails.AccountRef = new ReferenceType() { name = budgetData.AccountRef.name, Value = account.Id };
                                }
                            }
                        }

                        if (budgetData.CustomerRef != null)
                        {
                            ReadOnlyCollection<Customer> customerExits = await CommonUtilities.GetCustomerExistsInOnlineQBO(budgetData.CustomerRef.name);
                            if (customerExits.Count > 0)
                            {
                                foreach (Customer cuts in customerExits)
                                {
                                    budgetDetails.CustomerRef = new ReferenceType() { name = budgetData.CustomerRef.name, Value = cuts.Id };
                                }
                            }
                        }

                        if (budgetData.ClassRef != null)
                        {
                            ReadOnlyCollection<Class> classExits = await CommonUtilities.GetClassDetailsExistsInOnlineQBO(budgetData.ClassRef.name);
                            if (classExits.Count > 0)
                            {
                                foreach (Class cls in classExits)
                                {
                                    budgetDetails.ClassRef = new ReferenceType() { name = budgetData.ClassRef.name, Value = cls.Id };
                                }
                            }
                        }

                        if (budgetData.DepartmentRef != null)
                        {
                            ReadOnlyCollection<Department> departmentExits = await CommonUtilities.GetDepartmentExistsInOnlineQBO(budgetData.DepartmentRef.name);
                            if (departmentExits.Count > 0)
                            {
                                foreach (Department dept in departmentExits)
                                {
                                    budgetDetails.DepartmentRef = new ReferenceType() { name = budgetData.DepartmentRef.name, Value = dept.Id };
                                }
                            }
                        }

                        if (budgetData.BudgetDate != null)
                        {
                            budgetDetails.BudgetDate = Convert.ToDateTime(budgetData.BudgetDate);
                            budgetDetails.BudgetDateSpecified = true;
                        }

                        if (budgetDetails.AccountRef != null)
                        {
                            budgetDetailsData.Add(budgetDetails);
                        }
                    }
                }
                // In append mode the previous rows are kept and the rows built here follow them.
                if (Budget.IsAppend == true && addBudget.BudgetDetail != null)
                { budgetDetailsData.InsertRange(0, addBudget.BudgetDetail); }
                // Without append, the budget's rows become only the new rows; in append mode they
                // are PreviousData's rows followed by these.
                if (budgetDetailsData != null)
                { addBudget.BudgetDetail = budgetDetailsData.ToArray(); }

                // A null itemId keeps the Id already on addBudget, as with syncToken.
                if (itemId != null)
                {
                    addBudget.Id = itemId;
                }

                BudgetAdded = new Budget();
                // Update returns the stored budget with its new SyncToken, which finally publishes
                // for any later update of the same budget.
                BudgetAdded = service.Update<Budget>(addBudget);
            }
            catch (IdsException AppException)
            {
                if (AppException.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                if (AppException.Message == "InternalServerError")
                {
                    CommonUtilities.GetInstance().getError = String.Empty;
                    CommonUtilities.GetInstance().getError = AppException.InnerException.Message.ToString();
                }
                else
                {
                    CommonUtilities.GetInstance().getError = String.Empty;
                    CommonUtilities.GetInstance().getError = AppException.InnerException != null && AppException.InnerException.InnerExceptions.Count > 0 ? AppException.InnerException.InnerExceptions[0].Detail.ToString() : AppException.Message;
                }
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (BudgetAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = BudgetAdded.Id;
                        CommonUtilities.GetInstance().SyncToken = BudgetAdded.SyncToken;
                    }
                }
            }

            if (CommonUtilities.GetInstance().getError != string.Empty)
            { return false; }
            else 
            { return true; }
        }

    }

    //Multi Budget
    public class OnlineBudgetQBEntryCollection : Collection<BudgetClass>
    {
        /// <summary>
        /// Linear scan that returns the first record whose BudgetName equals Name by exact,
        /// case-sensitive comparison, or null when none does. A null Name returns the first record
        /// whose BudgetName is null.
        /// </summary>
        public BudgetClass FindItemEntry(string Name)
        {
            foreach (BudgetClass searchBudgetEntry in this)
            {
                if (searchBudgetEntry.BudgetName == Name)
                {
                    return searchBudgetEntry;
                }
            }

            return null;
        }
    }
}
