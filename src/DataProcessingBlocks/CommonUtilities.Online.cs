using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DataProcessingBlocks.OnlineConnection;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The members of CommonUtilities that the QuickBooks Online imports call: the results of
    /// the last request and the lookups of existing records.
    /// </summary>
    public partial class CommonUtilities
    {
        #region QuickBooks Online results
        private string m_getError = string.Empty;
        private string m_SyncToken;

        /// <summary>
        /// The error of the last QuickBooks Online request; empty when it went through.
        /// </summary>
        public string getError
        {
            get { return m_getError; }
            set { m_getError = value; }
        }

        /// <summary>
        /// The SyncToken of the record the last request added or changed.
        /// </summary>
        public string SyncToken
        {
            get { return m_SyncToken; }
            set { m_SyncToken = value; }
        }

        /// <summary>
        /// Items of lines are looked up by SKU instead of by name.
        /// </summary>
        public bool SKULookup { get; set; }

        /// <summary>
        /// A SKU given for a line's item names a new item.
        /// </summary>
        public bool newSKUItem { get; set; }

        /// <summary>
        /// Customers already known, Id to name.
        /// </summary>
        public System.Collections.Hashtable existingCustomerId { get; set; } = new System.Collections.Hashtable();

        /// <summary>
        /// Items already known, Id to name.
        /// </summary>
        public System.Collections.Hashtable existingItemId { get; set; } = new System.Collections.Hashtable();

        /// <summary>
        /// The currency of the exchange rate the last request changed.
        /// </summary>
        public string SourceCurrencyCode { get; set; }
        #endregion

        #region QuickBooks Online lookups
        /// <summary>
        /// Puts a value into a query text: quotes in it are escaped with a backslash.
        /// </summary>
        private static string QueryValue(string value)
        {
            return "'" + (value ?? string.Empty).Trim().Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        /// <summary>
        /// Runs "select * from T where field = 'value'" on the connected company.
        /// </summary>
        public static async Task<ReadOnlyCollection<T>> QueryOnlineQBO<T>(string field, string value)
        {
            return new QueryService<T>(await GetQBOServiceContext()).ExecuteIdsQuery("select * from " + typeof(T).Name + " where " + field + " = " + QueryValue(value));
        }

        /// <summary>
        /// The classes with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Class>> GetClassDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Class>("Name", name);
        }

        /// <summary>
        /// The classes with the given full name (parent:child).
        /// </summary>
        public static async Task<List<Class>> GetClassDExistsInOnlineQBO(string fullyQualifiedName)
        {
            return (await QueryOnlineQBO<Class>("FullyQualifiedName", fullyQualifiedName)).ToList();
        }
        /// <summary>
        /// The customers with the given full name (parent:child; a top-level customer's is its
        /// display name).
        /// </summary>
        public static Task<ReadOnlyCollection<Customer>> GetCustomerExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Customer>("FullyQualifiedName", name);
        }

        /// <summary>
        /// Creates the missing customers of a full name "A:B:C" from the top down, each a job of
        /// the one before, in the given currency: the parents A and A:B, and with createLast also
        /// A:B:C itself.
        /// </summary>
        public static async Task GetCustomerExists_createInOnlineQBO(string fullyQualifiedName, string currency, bool createLast)
        {
            string[] names = fullyQualifiedName.Split(':');
            DataService dataService = new DataService(await GetQBOServiceContext());
            string parentName = null;
            string parentId = null;
            for (int i = 0; i < (createLast ? names.Length : names.Length - 1); i++)
            {
                string fullName = parentName == null ? names[i].Trim() : parentName + ":" + names[i].Trim();
                Customer existing = (await GetCustomerExistsInOnlineQBO(fullName)).LastOrDefault();
                if (existing == null)
                {
                    Customer customer = new Customer { DisplayName = names[i].Trim() };
                    if (parentId != null)
                    {
                        customer.ParentRef = new ReferenceType { name = parentName, Value = parentId };
                        customer.Job = true;
                        customer.JobSpecified = true;
                    }
                    if (!string.IsNullOrEmpty(currency))
                    {
                        customer.CurrencyRef = new ReferenceType { name = currency, Value = currency };
                    }
                    existing = dataService.Add(customer);
                }
                parentName = fullName;
                parentId = existing.Id;
            }
        }

        /// <summary>
        /// The vendors with the given display name.
        /// </summary>
        public static Task<ReadOnlyCollection<Vendor>> GetVendorExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Vendor>("DisplayName", name);
        }

        /// <summary>
        /// The employees with the given display name.
        /// </summary>
        public static Task<ReadOnlyCollection<Employee>> GetEmployeeDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Employee>("DisplayName", name);
        }

        /// <summary>
        /// The departments (locations) with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Department>> GetDepartmentExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Department>("Name", name);
        }

        /// <summary>
        /// The accounts with the given full name.
        /// </summary>
        public static Task<ReadOnlyCollection<Account>> GetAccountDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Account>("FullyQualifiedName", name);
        }

        /// <summary>
        /// The items with the given full name (parent:child).
        /// </summary>
        public static Task<ReadOnlyCollection<Item>> GetItemExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Item>("FullyQualifiedName", name);
        }

        /// <summary>
        /// The items with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Item>> GetItemNameExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Item>("Name", name);
        }

        /// <summary>
        /// The Id of the tax classification with the given name; empty when there is none.
        /// </summary>
        public async Task<string> GetTaxClassificationExistsInQBOAPI(string name)
        {
            TaxClassification found = (await QueryOnlineQBO<TaxClassification>("Name", name)).LastOrDefault();
            return found == null ? string.Empty : found.Id;
        }

        /// <summary>
        /// The bills with the given reference number.
        /// </summary>
        public static Task<ReadOnlyCollection<Bill>> GetBillExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Bill>("DocNumber", name);
        }

        /// <summary>
        /// The bills with the given reference number.
        /// </summary>
        public static Task<ReadOnlyCollection<Bill>> GetBillDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Bill>("DocNumber", name);
        }

        /// <summary>
        /// The invoices with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<Invoice>> GetInvoiceDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Invoice>("DocNumber", name);
        }

        /// <summary>
        /// The estimates with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<Estimate>> GetEstimateDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Estimate>("DocNumber", name);
        }

        /// <summary>
        /// The sales receipts with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<SalesReceipt>> GetSalesReceiptDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<SalesReceipt>("DocNumber", name);
        }

        /// <summary>
        /// The credit memos with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<CreditMemo>> GetCreditMemoDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<CreditMemo>("DocNumber", name);
        }

        /// <summary>
        /// The purchase orders with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<PurchaseOrder>> GetPurchaseOrderDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<PurchaseOrder>("DocNumber", name);
        }

        /// <summary>
        /// The purchases with the given reference number.
        /// </summary>
        public static Task<ReadOnlyCollection<Purchase>> GetPurchaseDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Purchase>("DocNumber", name);
        }

        /// <summary>
        /// The vendor credits with the given reference number.
        /// </summary>
        public static Task<ReadOnlyCollection<VendorCredit>> GetVendorCreditDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<VendorCredit>("DocNumber", name);
        }

        /// <summary>
        /// The time activity with the given id (time activities have no number).
        /// </summary>
        public static Task<ReadOnlyCollection<TimeActivity>> GetTimeActivityDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<TimeActivity>("Id", name);
        }

        /// <summary>
        /// The journal entries with the given number.
        /// </summary>
        public static Task<ReadOnlyCollection<JournalEntry>> GetJournalDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<JournalEntry>("DocNumber", name);
        }

        /// <summary>
        /// The content type of a file with the given extension (".pdf" ...), as QuickBooks Online
        /// takes attachments.
        /// </summary>
        public static string GetFileContenttype(string fileExtension)
        {
            switch ((fileExtension ?? string.Empty).TrimStart('.').ToLowerInvariant())
            {
                case "pdf": return "application/pdf";
                case "jpg":
                case "jpeg": return "image/jpeg";
                case "png": return "image/png";
                case "gif": return "image/gif";
                case "tif":
                case "tiff": return "image/tiff";
                case "bmp": return "image/bmp";
                case "txt": return "text/plain";
                case "csv": return "text/csv";
                case "xml": return "text/xml";
                case "rtf": return "text/rtf";
                case "doc": return "application/msword";
                case "docx": return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                case "xls": return "application/vnd.ms-excel";
                case "xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                default: return "application/octet-stream";
            }
        }

        /// <summary>
        /// The classes with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Class>> GetClassExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Class>("Name", name);
        }

        /// <summary>
        /// The items with the given SKU.
        /// </summary>
        public static Task<ReadOnlyCollection<Item>> GetSKUItemExistsInOnlineQBO(string sku)
        {
            return QueryOnlineQBO<Item>("Sku", sku);
        }

        /// <summary>
        /// The tax rates with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<TaxRate>> GetTaxRateExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<TaxRate>("Name", name);
        }

        /// <summary>
        /// The value QuickBooks Online takes for a transaction location written as text ("Within
        /// France", "outside eu" ...); empty when the text names none.
        /// </summary>
        public static string GetTransactionLocationValueForQBO(string transactionLocation)
        {
            string[] values = { "WithinFrance", "FranceOverseas", "OutsideFranceWithEU", "OutsideEU" };
            string key = (transactionLocation ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty);
            foreach (string value in values)
            {
                if (string.Equals(value, key, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mails the transaction of the given type ("refundreceipt" ..., any case) and id to the address.
        /// </summary>
        public static void SendEntityEmail(string entityType, string id, string email)
        {
            IEntity entity = (IEntity)Activator.CreateInstance(typeof(IEntity).Assembly.GetType("Intuit.Ipp.Data." + entityType, true, true));
            entity.Id = id;
            new DataService(GetQBOServiceContext().Result).SendEmail(entity, email);
        }

        /// <summary>
        /// The items with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Item>> GetItemExistsInQBOnline(string name)
        {
            return QueryOnlineQBO<Item>("Name", name);
        }

        /// <summary>
        /// The departments (locations) with the given full name.
        /// </summary>
        public static Task<ReadOnlyCollection<Department>> GetDepartmentFullyQualifyNameInOnlineQBO(string fullyQualifiedName)
        {
            return QueryOnlineQBO<Department>("FullyQualifiedName", fullyQualifiedName);
        }

        /// <summary>
        /// The invoices with the given number, of the customer with the given id when one is given.
        /// </summary>
        public static async Task<ReadOnlyCollection<Invoice>> GetInvoiceExistsInOnlineQBO(string docNumber, string customerId)
        {
            QueryService<Invoice> queryService = new QueryService<Invoice>(await GetQBOServiceContext());
            string query = "select * from Invoice where DocNumber = " + QueryValue(docNumber);
            if (!string.IsNullOrEmpty(customerId))
            {
                query += " and CustomerRef = " + QueryValue(customerId);
            }
            return queryService.ExecuteIdsQuery(query);
        }

        /// <summary>
        /// The customers with the given display name.
        /// </summary>
        public static Task<ReadOnlyCollection<Customer>> GetCustomerExistsInQBOnline(string name)
        {
            return QueryOnlineQBO<Customer>("DisplayName", name);
        }

        /// <summary>
        /// The items with the given name, for the lines of a group (bundle) item.
        /// </summary>
        public static Task<ReadOnlyCollection<Item>> GetItemExistsInOnlineQBOForBundling(string name)
        {
            return QueryOnlineQBO<Item>("Name", name);
        }

        /// <summary>
        /// The terms with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Term>> GetTermDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Term>("Name", name);
        }

        /// <summary>
        /// The tax codes with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<TaxCode>> GetTaxCodeDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<TaxCode>("Name", name);
        }

        /// <summary>
        /// The payment methods with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<PaymentMethod>> GetPaymentMethodExistsInQuickBooks(string name)
        {
            return QueryOnlineQBO<PaymentMethod>("Name", name);
        }

        /// <summary>
        /// A reference to the account given by id, by a leading account number, or by full name.
        /// </summary>
        public Task<ReferenceType> QBOGetAccountDetails(string accountName)
        {
            return new DataProcessingBlocks.OnlineEntities.QBOReqResOperations().QBOGetAccountDetails(accountName);
        }
        #endregion

        #region QuickBooks Online sign-in
        /// <summary>
        /// Gets new tokens for the connection from the token endpoint that the settings name
        /// (QBOTokenEndpoint, with QBOClientId and QBOClientSecret). Without an endpoint there is
        /// no sign-in server to ask, and the connection is returned as it is.
        /// </summary>
        public static async Task<ConnectionDetails> refreshAccessToken(ConnectionDetails connectionDetails)
        {
            string endpoint = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("QBOTokenEndpoint");
            if (string.IsNullOrEmpty(endpoint) || string.IsNullOrEmpty(connectionDetails.RefreshToken))
            {
                return connectionDetails;
            }
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                string credentials = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("QBOClientId") + ":" + TransactionImporter.TransactionImporter.GetConnectionValueFromReg("QBOClientSecret");
                client.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(credentials));
                System.Collections.Specialized.NameValueCollection form = new System.Collections.Specialized.NameValueCollection
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", connectionDetails.RefreshToken }
                };
                byte[] reply = await client.UploadValuesTaskAsync(endpoint, form);
                Newtonsoft.Json.Linq.JObject tokens = Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(reply));
                connectionDetails.AccessToken = (string)tokens["access_token"] ?? connectionDetails.AccessToken;
                connectionDetails.RefreshToken = (string)tokens["refresh_token"] ?? connectionDetails.RefreshToken;
            }
            return connectionDetails;
        }
        #endregion
    }
}
