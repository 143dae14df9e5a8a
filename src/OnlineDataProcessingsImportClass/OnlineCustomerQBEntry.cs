/*
 * Maps one imported customer record onto an Intuit.Ipp.Data.Customer and saves it to QuickBooks
 * Online. Callers fill the string and collection properties of an OnlineCustomerQBEntry, then call
 * CreateQBOCustomer, which either creates the customer or updates the one found under the same
 * full name, or call UpdateQBOCustomer to update a known Id. Both methods copy only the values
 * that are set, turn tax code, term, payment method and parent names into Ids through
 * CommonUtilities lookups, and end with DataService.Add or Update. The outcome goes through the
 * shared CommonUtilities instance: getError holds a message on failure, and TxnId and SyncToken
 * receive the saved customer's values on success. The returned bool mirrors whether getError is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using DataProcessingBlocks;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
using System.Data.OleDb;
using System.Threading.Tasks;
using OnlineEntities;
using Line = Intuit.Ipp.Data.Line;
namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Holds one customer row's values, mostly as text, so parsing into booleans, integers,
    /// decimals and dates happens only when a send method builds the Customer. A null string
    /// property means the value is not sent, and an empty collection means the matching part of the
    /// Customer is not set.
    /// </summary>
    public class OnlineCustomerQBEntry
    {

        #region Public Properties

        private string m_GivenName;
        private string m_MiddleName;
        private string m_FamilyName;
        private string m_Title;
        private string m_Suffix;
        private string m_FullyQualifiedName;
        private string m_CompanyName;
        private string m_DisplayName;
        /// <summary>
        /// Kept as text and converted with Convert.ToBoolean when sent. Only true or false, in any
        /// letter case, convert; any other text throws FormatException.
        /// </summary>
        private string m_IsActive;
        /// <summary>
        /// The collection fields start as empty collections so the Count checks in the send methods
        /// work on a fresh object. For the phone, email, web and address collections, each item
        /// overwrites the previous one, so only the last item is sent.
        /// </summary>
        private Collection<OnlineEntities.TelephoneNumber> m_PrimaryPhone = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_AlternatePhone = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_Mobile = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_Fax = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<EmailAddressEmployee> m_PrimaryEmailAddr = new Collection<EmailAddressEmployee>();
        private Collection<EmailAddressEmployee> m_WebAddr = new Collection<EmailAddressEmployee>();
        private Collection<TaxCodeRef> m_TaxCodeRef = new Collection<TaxCodeRef>();
        private string m_Taxable;
        private Collection<BillAddr> m_PrimaryAddr = new Collection<BillAddr>();
        private Collection<ShipAddr> m_PrimaryAddrship = new Collection<ShipAddr>();
        private string m_Notes;
        private string m_Job;
        /// <summary>
        /// Only the Count of this collection is read. Any item marks the customer as a
        /// sub-customer, and the parent's name comes from FullyQualifiedName, not from the items.
        /// </summary>
        private Collection<ParentRef> m_ParentRef = new Collection<ParentRef>();
        /// <summary>
        /// Text form of the level, parsed with Convert.ToInt32 when sent.
        /// </summary>
        private string m_Level;
        private Collection<SalesTermRef> m_SalesTermRef = new Collection<SalesTermRef>();
        private Collection<PaymentMethodRef> m_PaymentMethodRef = new Collection<PaymentMethodRef>();
        /// <summary>
        /// Parsed with Convert.ToDecimal under the current culture when sent.
        /// </summary>
        private string m_OpenBalance;
        private string m_ResaleNum;
        /// <summary>
        /// Raw text; the OpenBalanceDate getter filters it before any send method sees it.
        /// </summary>
        private string m_OpenBalanceDate;
        private Collection<CurrencyRef> m_CurrencyRef = new Collection<CurrencyRef>();
        private string m_PreferredDeliveryMethod;
        /// <summary>
        /// In UpdateQBOCustomer, chooses between a sparse update built on the previously fetched
        /// Customer and a fresh Customer holding only this entry's values.
        /// </summary>
        private bool m_isAppend;
        private string m_SecondaryTaxIdentifier;
        private string m_GSTIN;
        private string m_BusinessNumber;
        /// <summary>
        /// BillWithParent and IsProject are copied only when true, so their false defaults leave
        /// those Customer fields unspecified.
        /// </summary>
        private bool m_BillWithParent = false;
        /// <summary>
        /// Text form of the balance with jobs. CreateQBOCustomer drops it when it does not parse;
        /// UpdateQBOCustomer lets the parse error escape.
        /// </summary>
        private string m_BalanceWithJobs;
        private bool m_IsProject = false;
        private string m_PrimaryTaxIdentifier;
        private string m_GSTRegistrationType;
        private string m_PrintOnCheckName;
        private string m_TaxExemptionReasonId;
        

        /// <summary>
        /// Leaves every string field null and every collection empty, which both send methods read
        /// as nothing to send.
        /// </summary>
        public OnlineCustomerQBEntry()
        { 
            
            
        }
           

        public string GivenName
        {
            get
            {
                return m_GivenName;
            }
            set
            {
                m_GivenName = value;
            }
        }
        public string MiddleName
        {
            get
            {
                return m_MiddleName;
            }
            set
            {
                m_MiddleName = value;
            }
        }
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }
        public string FamilyName
        {
            get
            {
                return m_FamilyName;
            }
            set
            {
                m_FamilyName = value;
            }
        }
        public string Suffix
        {
            get
            {
                return m_Suffix;
            }
            set
            {
                m_Suffix = value;
            }
        }
        public string FullyQualifiedName
        {
            get
            {
                return m_FullyQualifiedName;
            }
            set
            {
                m_FullyQualifiedName = value;
            }
        }
        public string CompanyName
        {
            get
            {
                return m_CompanyName;
            }
            set
            {
                m_CompanyName = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }
        public string IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                m_IsActive = value;
            }
        }
        /// <summary>
        /// The send methods read the PrimaryPhone member of these items, and likewise
        /// AlternatePhone, Mobile and Fax for the other three collections, so one item type serves
        /// all four phone kinds.
        /// </summary>
        public Collection<OnlineEntities.TelephoneNumber> PrimaryPhone
        {
            get
            {
                return m_PrimaryPhone;
            }

            set
            {
                m_PrimaryPhone = value;
            }
        }
        public Collection<OnlineEntities.TelephoneNumber> AlternatePhone
        {
            get
            {
                return m_AlternatePhone;
            }

            set
            {
                m_AlternatePhone = value;
            }
        }
        public Collection<OnlineEntities.TelephoneNumber> Mobile
        {
            get
            {
                return m_Mobile;
            }

            set
            {
                m_Mobile = value;
            }
        }
        public Collection<OnlineEntities.TelephoneNumber> Fax
        {
            get
            {
                return m_Fax;
            }

            set
            {
                m_Fax = value;
            }
        }
        public Collection<EmailAddressEmployee> PrimaryEmailAddr
        {
            get
            {
                return m_PrimaryEmailAddr;
            }

            set
            {
                m_PrimaryEmailAddr = value;
            }
        }
        /// <summary>
        /// Items are EmailAddressEmployee; the send methods read their WebAddress member into
        /// Customer.WebAddr.URI.
        /// </summary>
        public Collection<EmailAddressEmployee> WebAddr
        {
            get
            {
                return m_WebAddr;
            }

            set
            {
                m_WebAddr = value;
            }
        }
        /// <summary>
        /// Each name here is looked up by its trimmed text. The Id found becomes the Value of
        /// DefaultTaxCodeRef, and the untrimmed name becomes its name.
        /// </summary>
        public Collection<TaxCodeRef> TaxCodeRef
        {
            get
            {
                return m_TaxCodeRef;
            }

            set
            {
                m_TaxCodeRef = value;
            }
        }
        /// <summary>
        /// Converted with Convert.ToBoolean when sent, so it must read true or false.
        /// </summary>
        public string Taxable
        {
            get
            {
                return m_Taxable;
            }
            set
            {
                m_Taxable = value;
            }
        }
        /// <summary>
        /// Becomes Customer.BillAddr. Each Bill-prefixed member of an item maps to the
        /// PhysicalAddress field with the same suffix, latitude and longitude included.
        /// </summary>
        public Collection<BillAddr> PrimaryAddr
        {
            get
            {
                return m_PrimaryAddr;
            }

            set
            {
                m_PrimaryAddr = value;
            }
        }
        /// <summary>
        /// Becomes Customer.ShipAddr, with the Ship-prefixed members mapped the same way as the
        /// billing address.
        /// </summary>
        public Collection<ShipAddr> PrimaryAddrship
        {
            get
            {
                return m_PrimaryAddrship;
            }

            set
            {
                m_PrimaryAddrship = value;
            }
        }
        public string Notes
        {
            get
            {
                return m_Notes;
            }
            set
            {
                m_Notes = value;
            }
        }
        public string Job
        {
            get
            {
                return m_Job;
            }
            set
            {
                m_Job = value;
            }
        }
        public Collection<ParentRef> ParentRef
        {
            get
            {
                return m_ParentRef;
            }

            set
            {
                m_ParentRef = value;
            }
        }
        public string Level
        {
            get
            {
                return m_Level;
            }
            set
            {
                m_Level = value;
            }
        }
        /// <summary>
        /// Only items with a non-null Name are used, each resolved to a term Id by trimmed name.
        /// </summary>
        public Collection<SalesTermRef> SalesTermRef
        {
            get
            {
                return m_SalesTermRef;
            }

            set
            {
                m_SalesTermRef = value;
            }
        }
        /// <summary>
        /// Only items with a non-null Name are used, each resolved to a payment method Id by
        /// trimmed name.
        /// </summary>
        public Collection<PaymentMethodRef> PaymentMethodRef
        {
            get
            {
                return m_PaymentMethodRef;
            }

            set
            {
                m_PaymentMethodRef = value;
            }
        }
        public string OpenBalance
        {
            get
            {
                return m_OpenBalance;
            }
            set
            {
                m_OpenBalance = value;
            }
        }
        public string ResaleNum
        {
            get
            {
                return m_ResaleNum;
            }
            set
            {
                m_ResaleNum = value;
            }
        }
        /// <summary>
        /// The getter returns the stored text only when Convert.ToDateTime reads it as a date later
        /// than DateTime.MinValue; otherwise it returns null, so the send methods skip the field.
        /// The text is returned as stored, not reformatted.
        /// </summary>
        public string OpenBalanceDate
        {
            get
            {
                try
                {
                    // Null text converts to DateTime.MinValue, so an unset date takes this branch
                    // and comes back as null.
                    if (Convert.ToDateTime(m_OpenBalanceDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    else
                    {
                        return Convert.ToString(m_OpenBalanceDate);
                    }

                }
                catch
                {
                    // Text that is not a date throws here and is reported as absent rather than
                    // failing the caller.
                    return null;
                }

            }
            set
            {
                m_OpenBalanceDate = value;
            }
        }
        /// <summary>
        /// The first item's name goes to the parent-creation helper. The last item's name becomes
        /// Customer.CurrencyRef, used as both its name and its Value.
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
        public string PreferredDeliveryMethod
        {
            get
            {
                return m_PreferredDeliveryMethod;
            }
            set
            {
                m_PreferredDeliveryMethod = value;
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

        public string SecondaryTaxIdentifier
        {
            get
            {
                return m_SecondaryTaxIdentifier;
            }

            set
            {
                m_SecondaryTaxIdentifier = value;
            }
        }

        public string GSTIN
        {
            get
            {
                return m_GSTIN;
            }
            set
            {
                m_GSTIN = value;
            }
        }

        public string BusinessNumber
        {
            get
            {
                return m_BusinessNumber;
            }
            set
            {
                m_BusinessNumber = value;
            }
        }

        public bool BillWithParent
        {
            get
            {
                return m_BillWithParent;
            }
            set
            {
                m_BillWithParent = value;
            }
        }

        public string BalanceWithJobs
        {
            get
            {
                return m_BalanceWithJobs;
            }
            set
            {
                m_BalanceWithJobs = value;
            }
        }

        public bool IsProject
        {
            get
            {
                return m_IsProject;
            }
            set
            {
                m_IsProject = value;
            }
        }

        public string PrimaryTaxIdentifier
        {
            get
            {
                return m_PrimaryTaxIdentifier;
            }
            set
            {
                m_PrimaryTaxIdentifier = value;
            }
        }
        
        public string GSTRegistrationType
        {
            get
            {
                return m_GSTRegistrationType;
            }

            set
            {
                m_GSTRegistrationType = value;
            }
        }
         
        public string PrintOnCheckName
        {
            get
            {
                return m_PrintOnCheckName;
            }

            set
            {
                m_PrintOnCheckName = value;
            }
        }
        
        public string TaxExemptionReasonId
        {
            get
            {
                return m_TaxExemptionReasonId;
            }

            set
            {
                m_TaxExemptionReasonId = value;
            }
        }
       
        #endregion

        #region Functions
        /// <summary>
        /// Resizes the array to linecount and stores line in its last slot. Callers must use the
        /// returned array: lines is passed by value, so Array.Resize only rebinds this method's
        /// copy of the reference. Example: a two-element array with linecount 3 comes back with
        /// three elements and the new line at index 2. A null array yields a new array of that
        /// length.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            System.Array.Resize(ref lines, linecount);
            // linecount must be at least 1. With 0, this index is -1 and the store throws. A
            // linecount smaller than the old length has already dropped the tail in the resize.
            lines[linecount - 1] = line;
            return lines;
        }

        #endregion

        #region CreateOnlineQBOCustomer

        /// <summary>
        /// Creates or updates a customer by full name. It looks up FullyQualifiedName; if a
        /// customer comes back, its Id and SyncToken are reused and DataService.Update replaces it,
        /// otherwise DataService.Add creates it. FullyQualifiedName must be non-null, because it is
        /// read before the try block. The method returns true when the shared getError is empty
        /// afterwards.
        /// </summary>
        public async Task<bool> CreateQBOCustomer(OnlineCustomerQBEntry coll)  
        {
            // Only the first currency name is taken here, for the helper call below; the Customer
            // itself later receives the last one.
            string CurrencyRefs = "";

            foreach (CurrencyRef currencyref in coll.CurrencyRef)
            {
                CurrencyRefs = currencyref.Name;
                break;
            }
            // A colon marks a parent:child name. Only such a name, and only when the exact-name
            // lookup finds nothing, is handed with the currency name to
            // GetCustomerExists_createInOnlineQBO before the record is built.
            if (coll.FullyQualifiedName != string.Empty)
            {
                if (coll.FullyQualifiedName.Contains(":")) // Create Filtered Customer
                {
                    if ((await CommonUtilities.GetCustomerExistsInOnlineQBO(coll.FullyQualifiedName)).Count == 0)
                    {
                        // If this call leaves a customer under the full name, the lookup inside
                        // the try block finds it, and the save becomes an Update of that record.
                        await CommonUtilities.GetCustomerExists_createInOnlineQBO(coll.FullyQualifiedName, CurrencyRefs, false);
                    }
                }
            }
            // A context is fetched on every call, and the DataService built on it performs the
            // final Add or Update.
            ServiceContext objSettings = await CommonUtilities.GetQBOServiceContext(null);
            DataService dataService = new DataService(objSettings);
            Customer customerAdded = null;
            Customer addedCustomer = new Customer();
            OnlineCustomerQBEntry customer = new OnlineCustomerQBEntry();
            // After this assignment customer and coll refer to the same object, so every read
            // below sees the caller's values.
            customer = coll;
            try
            {
                // This lookup trims the name, unlike the check above. When several customers
                // match, the loop keeps the last one's Id and SyncToken. A non-empty Id is what
                // later sends the save down the Update path.
                ReadOnlyCollection<Customer> existingCustomers = await CommonUtilities.GetCustomerExistsInOnlineQBO(customer.FullyQualifiedName.Trim());
                if (existingCustomers.Count > 0)
                {
                    foreach (Customer Customer in existingCustomers)
                    {
                        addedCustomer.Id = Customer.Id;
                        addedCustomer.SyncToken = Customer.SyncToken;
                    }

                }
                // Each scalar is copied only when non-null, so an unset property leaves the
                // Customer field unset. An empty string is still copied.
                if (customer.GivenName != null)
                {
                    addedCustomer.GivenName = customer.GivenName;
                }
                if (customer.MiddleName != null)
                {
                    addedCustomer.MiddleName = customer.MiddleName;
                }
                if (customer.Title != null)
                {
                    addedCustomer.Title = customer.Title;
                }
                if (customer.FamilyName != null)
                {
                    addedCustomer.FamilyName = customer.FamilyName;
                }
                if (customer.Suffix != null)
                {
                    addedCustomer.Suffix = customer.Suffix;
                }
                if (customer.FullyQualifiedName != null)
                {
                    addedCustomer.FullyQualifiedName = customer.FullyQualifiedName;
                }
                if (customer.CompanyName != null)
                {
                    addedCustomer.CompanyName = customer.CompanyName;
                }
                if (customer.DisplayName != null)
                {
                    addedCustomer.DisplayName = customer.DisplayName;
                }
                if (customer.IsActive != null)
                {
                    // Other text makes Convert.ToBoolean throw FormatException, and neither catch
                    // handles it, so the exception leaves the method. ActiveSpecified must be set,
                    // because the XML serializer writes Active only when its Specified flag is
                    // true.
                    addedCustomer.Active = Convert.ToBoolean(customer.IsActive);
                    addedCustomer.ActiveSpecified = true;
                }
                // A phone object is always created but is assigned only when the collection has
                // items. Each item overwrites FreeFormNumber, so with several items the last one
                // is sent.
                Intuit.Ipp.Data.TelephoneNumber PrimaryPhone = new Intuit.Ipp.Data.TelephoneNumber();

                if (customer.PrimaryPhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.PrimaryPhone)
                    {

                        PrimaryPhone.FreeFormNumber = Phone.PrimaryPhone;
                    }
                    addedCustomer.PrimaryPhone = PrimaryPhone;
                }
                
                Intuit.Ipp.Data.TelephoneNumber AlternatePhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (customer.AlternatePhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.AlternatePhone)
                    {

                        AlternatePhone.FreeFormNumber = Phone.AlternatePhone;
                    }
                    addedCustomer.AlternatePhone = AlternatePhone;
                }
                
                Intuit.Ipp.Data.TelephoneNumber Mobile = new Intuit.Ipp.Data.TelephoneNumber();

                if (customer.Mobile.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.Mobile)
                    {

                        Mobile.FreeFormNumber = Phone.Mobile;
                    }
                    addedCustomer.Mobile = Mobile;
                }
                
                // Fax follows the same pattern, reading each item's Fax member.
                Intuit.Ipp.Data.TelephoneNumber fax = new Intuit.Ipp.Data.TelephoneNumber();

                if (customer.Fax.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber fax1 in customer.Fax)
                    {

                        fax.FreeFormNumber = fax1.Fax;
                    }
                    addedCustomer.Fax = fax;
                }
                // Only the address text of the last email item is sent.
                EmailAddress PrimaryEmailAddr = new EmailAddress();

                if (customer.PrimaryEmailAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee Email in customer.PrimaryEmailAddr)
                    {

                        PrimaryEmailAddr.Address = Email.EmailAddress;
                    }
                    addedCustomer.PrimaryEmailAddr = PrimaryEmailAddr;
                }
                // Website addresses arrive on EmailAddressEmployee items and go out as
                // WebSiteAddress.URI.
                WebSiteAddress WebAddr = new WebSiteAddress();
                if (customer.WebAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee Email in customer.WebAddr)
                    {

                        WebAddr.URI = Email.WebAddress;
                    }
                    addedCustomer.WebAddr = WebAddr;
                }



                string Customervalue;
                // For each named tax code, the loop takes the Id of the last tax code the lookup
                // returns and leaves Value empty when nothing matches. DefaultTaxCodeRef is set
                // either way, and with several named items the last one wins. The lookup is
                // awaited once per item.
                if (customer.TaxCodeRef != null)
                {
                    foreach (TaxCodeRef tref in customer.TaxCodeRef)
                    {
                        Customervalue = string.Empty;
                        if (tref.Name != null)
                        {
                            foreach (TaxCode TaxCode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tref.Name.Trim()))
                            {
                                Customervalue = TaxCode.Id;
                            }
                            addedCustomer.DefaultTaxCodeRef = new ReferenceType() { name = tref.Name, Value = Customervalue };
                        }
                    }
                }
                if (customer.Taxable != null)
                {
                    // Same conversion rule as IsActive; TaxableSpecified makes the value part of
                    // the request.
                    addedCustomer.Taxable = Convert.ToBoolean(customer.Taxable);
                    addedCustomer.TaxableSpecified = true;
                }
                // Every field of each address item is copied, nulls included. A later item with
                // blank lines therefore replaces the earlier values rather than merging with them.
                PhysicalAddress BillAddr = new PhysicalAddress();
                if (customer.PrimaryAddr.Count > 0)
                {
                    foreach (OnlineEntities.BillAddr Address in customer.PrimaryAddr)
                    {
                        BillAddr.Line1 = Address.BillLine1;
                        BillAddr.Line2 = Address.BillLine2;
                        BillAddr.Line3 = Address.BillLine3;
                        BillAddr.City = Address.BillCity;
                        BillAddr.Country = Address.BillCountry;
                        BillAddr.CountrySubDivisionCode = Address.BillCountrySubDivisionCode;
                        BillAddr.PostalCode = Address.BillPostalCode;
                        BillAddr.Note = Address.BillNote;
                        BillAddr.Line4 = Address.BillLine4;
                        BillAddr.Line5 = Address.BillLine5;
                        BillAddr.Lat = Address.BillAddrLat;
                        BillAddr.Long = Address.BillAddrLong;
                        
                    }
                    addedCustomer.BillAddr = BillAddr;
                }
                // Shipping address, copied field by field with the same last-item-wins rule.
                PhysicalAddress ShipAddr = new PhysicalAddress();
                if (customer.PrimaryAddrship.Count > 0)
                {
                    foreach (OnlineEntities.ShipAddr Address in customer.PrimaryAddrship)
                    {
                        ShipAddr.Line1 = Address.ShipLine1;
                        ShipAddr.Line2 = Address.ShipLine2;
                        ShipAddr.Line3 = Address.ShipLine3;
                        ShipAddr.City = Address.ShipCity;
                        ShipAddr.Country = Address.ShipCountry;
                        ShipAddr.CountrySubDivisionCode = Address.ShipCountrySubDivisionCode;
                        ShipAddr.PostalCode = Address.ShipPostalCode;
                        ShipAddr.Note = Address.ShipNote;
                        ShipAddr.Line4 = Address.ShipLine4;
                        ShipAddr.Line5 = Address.ShipLine5;
                        ShipAddr.Lat = Address.ShipAddrLat;
                        ShipAddr.Long = Address.ShipAddrLong;
                    }
                    addedCustomer.ShipAddr = ShipAddr;
                }
                if (customer.Notes != null)
                {
                    addedCustomer.Notes = customer.Notes;
                }

                // Any ParentRef item makes this a sub-customer, and the parent's full name is
                // rebuilt from FullyQualifiedName by dropping its last colon-separated segment.
                // The name therefore needs at least one colon here.
                if (customer.ParentRef.Count > 0)
                {
                    string[] result = new string[15];
                    result = customer.FullyQualifiedName.Split(':');
                    Customervalue = string.Empty;
                    string resultstr;
                    resultstr = null;
                    // Example: A:B:C splits into A, B and C, and the loop runs for A and B. The
                    // first pass gives :A, which is trimmed to A; the second gives A:B, so the
                    // parent is looked up as A:B.
                    for (int i = 0; i < result.Length - 1; i++)
                    {
                        resultstr = resultstr + ":" + result[i];
                        StringBuilder s1 = new StringBuilder(resultstr);

                        resultstr = s1.ToString();
                        // Only the first pass starts from a null string, so only then does the
                        // result begin with a colon that must be stripped.
                        if (i == 0)
                        {
                            s1.Remove(0, 1);

                            resultstr = s1.ToString();
                        }
                    }
                    // The parent's Id is the last match's Id. With no match, Value stays empty
                    // while name still carries the parent path.
                    foreach (Customer Customer in await CommonUtilities.GetCustomerExistsInOnlineQBO(resultstr.Trim()))
                    {
                        Customervalue = Customer.Id;
                    }
                    addedCustomer.ParentRef = new ReferenceType() { name = resultstr, Value = Customervalue };
                    // Job and JobSpecified mark the record as a sub-customer. Without ParentRef
                    // items both are false, so the Job flag is left out of the request.
                    addedCustomer.Job = true;
                    addedCustomer.JobSpecified = true;
                }
                else
                {
                    addedCustomer.Job = false;
                    addedCustomer.JobSpecified = false;
                }

                if (customer.Level != null)
                {
                    // Text that is not an integer throws FormatException from Convert.ToInt32, and
                    // no catch here handles it.
                    addedCustomer.Level = Convert.ToInt32(customer.Level);
                    addedCustomer.LevelSpecified = true;
                }

                // Same pattern as the tax code: each named item is looked up, Value holds the last
                // matching term's Id or stays empty, and the last named item wins.
                foreach (SalesTermRef salesTermRef in customer.SalesTermRef)
                {
                    if (salesTermRef.Name != null)
                    {
                        string salestermrefvalue;
                        salestermrefvalue = string.Empty;
                        foreach (Term SalesTermRef in await CommonUtilities.GetTermDetailsExistsInOnlineQBO(salesTermRef.Name.Trim()))
                        {
                            salestermrefvalue = SalesTermRef.Id;
                        }
                        addedCustomer.SalesTermRef = new ReferenceType() { name = salesTermRef.Name, Value = salestermrefvalue };
                    }
                }
                if (customer.PaymentMethodRef != null)
                {
                    foreach (OnlineEntities.PaymentMethodRef paymentMethod in customer.PaymentMethodRef)
                    {
                        string Aalue;
                        Aalue = string.Empty;
                        if (paymentMethod.Name != null)
                        {
                            // Aalue is reset for each item and ends holding the Id of the last
                            // payment method the lookup returns.
                            foreach (PaymentMethod Payment in await CommonUtilities.GetPaymentMethodExistsInQuickBooks(paymentMethod.Name.Trim()))
                            {
                                Aalue = Payment.Id;
                            }
                            addedCustomer.PaymentMethodRef = new ReferenceType() { name = paymentMethod.Name, Value = Aalue };
                        }
                    }
                }
                // The last item's name serves as both name and Value. If the collection is empty
                // or its last name is empty, no currency is set.
                if (customer.CurrencyRef != null)
                {
                    string currrency = string.Empty;
                    foreach (CurrencyRef currencyref in customer.CurrencyRef)
                    {
                        currrency = currencyref.Name;
                    }
                    if (currrency != string.Empty)
                    {
                        addedCustomer.CurrencyRef = new ReferenceType() { name = currrency, Value = currrency };
                    }
                }


                if (customer.PreferredDeliveryMethod != null)
                {
                    addedCustomer.PreferredDeliveryMethod = customer.PreferredDeliveryMethod;
                }
                if (customer.OpenBalance != null)
                {
                    // Converted under the current culture; text that is not a number throws, and
                    // no catch here handles it.
                    addedCustomer.Balance = Convert.ToDecimal(customer.OpenBalance);
                    addedCustomer.BalanceSpecified = true;
                }

                // The getter has already turned unparseable or minimum dates into null. The empty
                // catch keeps any remaining conversion failure from stopping the save.
                if (customer.OpenBalanceDate != null)
                {
                    try
                    {
                        addedCustomer.OpenBalanceDate = Convert.ToDateTime(customer.OpenBalanceDate);
                        addedCustomer.OpenBalanceDateSpecified = true;
                    }
                    catch
                    {

                    }
                }

                if (customer.ResaleNum != null)
                {
                    addedCustomer.ResaleNum = customer.ResaleNum;
                }

                if (customer.SecondaryTaxIdentifier != null)
                {
                    addedCustomer.SecondaryTaxIdentifier = customer.SecondaryTaxIdentifier;
                }

                if (customer.GSTIN != null)
                {
                    addedCustomer.GSTIN = customer.GSTIN;
                }

                if (customer.BusinessNumber != null)
                {
                    addedCustomer.BusinessNumber = customer.BusinessNumber;
                }

                // A false value is not copied, so BillWithParent is only ever sent as true.
                if (customer.BillWithParent)
                {
                    addedCustomer.BillWithParent = customer.BillWithParent;

                    addedCustomer.BillWithParentSpecified = true;
                }

                // Text for BalanceWithJobs that does not parse is dropped silently here, unlike
                // OpenBalance, and the save goes ahead without it.
                if (customer.BalanceWithJobs != null)
                {
                    try
                    {
                        addedCustomer.BalanceWithJobs = Convert.ToDecimal(customer.BalanceWithJobs);
                        addedCustomer.BalanceWithJobsSpecified = true;
                    }
                    catch (Exception)
                    {

                    }
                }


                if (customer.IsProject)
                {
                    addedCustomer.IsProject = customer.IsProject;
                    addedCustomer.IsProjectSpecified = true;
                }

                if (customer.PrimaryTaxIdentifier != null)
                {
                    addedCustomer.PrimaryTaxIdentifier = customer.PrimaryTaxIdentifier;
                }

                if (customer.GSTRegistrationType != null)
                {
                    addedCustomer.GSTRegistrationType = customer.GSTRegistrationType;
                }

                if (customer.PrintOnCheckName != null)
                {
                    addedCustomer.PrintOnCheckName = customer.PrintOnCheckName;
                }

                if (customer.TaxExemptionReasonId != null)
                {
                    addedCustomer.TaxExemptionReasonId = customer.TaxExemptionReasonId;
                }

                // A non-empty Id, taken from the name lookup, selects Update; otherwise Add is
                // used. Both calls run synchronously inside this async method.
                customerAdded = new Customer();
                if (string.IsNullOrEmpty(addedCustomer.Id))
                {
                    customerAdded = dataService.Add(addedCustomer);
                }
                else
                {
                    customerAdded = dataService.Update(addedCustomer);
                }
            }
            catch (IdsException ex)
            {
                // When the IdsException message is Unauthorized-401,
                // TransactionImporter.isOnlineConnected is also set to false.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                CommonUtilities.GetInstance().getError = string.Empty;
                // The stored message is the Detail of the first inner error when the exception
                // carries any, otherwise the exception's own message.
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ex.InnerException.InnerExceptions[0].Detail.ToString() : ex.Message;
            }
            catch (System.Net.WebException)
            {
                // Network failures are reduced to a fixed message, and the exception itself is not
                // kept.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // When there is no error and the response's domain is QBO, the saved customer's Id
                // and SyncToken are published on the shared instance for the caller to read.
                if (CommonUtilities.GetInstance().getError == string.Empty && customerAdded.domain == "QBO")
                {
                    CommonUtilities.GetInstance().TxnId = customerAdded.Id;
                    CommonUtilities.GetInstance().SyncToken = customerAdded.SyncToken;
                }
            }

            // The result depends only on getError. When this returns false, callers read the
            // message from CommonUtilities.GetInstance().
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region AppendOnlineCustomer

        /// <summary>
        /// Saves changes to a customer whose Id and SyncToken the caller supplies, always through
        /// DataService.Update. When isAppend is true, PreviousData must be non-null: it is changed
        /// in place and marked sparse, so values this entry leaves unset are resent as they were
        /// fetched. Otherwise a fresh Customer holding only this entry's values is sent. Field
        /// mapping, name lookups, error handling and the result follow CreateQBOCustomer.
        /// </summary>
        public async Task<bool> UpdateQBOCustomer(OnlineCustomerQBEntry coll, string custid, string syncToken, Customer PreviousData = null)
        {
            // As in CreateQBOCustomer, only the first currency name goes to the helper below.
            string CurrencyRefs = "";

            foreach (CurrencyRef currencyref in coll.CurrencyRef)
            {
                CurrencyRefs = currencyref.Name;
                break;
            }
            if (coll.FullyQualifiedName != string.Empty)
            {
                if (coll.FullyQualifiedName.Contains(":")) // Create Filtered Customer
                {
                    if ((await CommonUtilities.GetCustomerExistsInOnlineQBO(coll.FullyQualifiedName)).Count == 0)
                    {
                        await CommonUtilities.GetCustomerExists_createInOnlineQBO(coll.FullyQualifiedName, CurrencyRefs, false);
                    }
                }
            }
            Customer customerAdded = null;
            ServiceContext objSettings = await CommonUtilities.GetQBOServiceContext(null);
            DataService dataService = new DataService(objSettings);
            Customer addedCustomer = new Customer();
            OnlineCustomerQBEntry customer = new OnlineCustomerQBEntry();
            // customer and coll are the same object from here on.
            customer = coll;
            QueryService<Customer> customerQueryService = new QueryService<Customer>(objSettings);
            try
            {
                // PreviousData belongs to the caller and is modified directly, so after the call
                // it holds the merged values and the sparse flag.
                if (customer.isAppend)
                {
                    addedCustomer = PreviousData;
                    addedCustomer.sparse = true;
                    addedCustomer.sparseSpecified = true;
                }
                // These are set after any copy from PreviousData, so custid and syncToken always
                // replace whatever the fetched object held.
                addedCustomer.Id = custid;
                addedCustomer.SyncToken = syncToken;
                if (customer.GivenName != null)
                {
                    addedCustomer.GivenName = customer.GivenName;
                }
                if (customer.MiddleName != null)
                {
                    addedCustomer.MiddleName = customer.MiddleName;
                }
                if (customer.Title != null)
                {
                    addedCustomer.Title = customer.Title;
                }
                if (customer.FamilyName != null)
                {
                    addedCustomer.FamilyName = customer.FamilyName;
                }
                if (customer.Suffix != null)
                {
                    addedCustomer.Suffix = customer.Suffix;
                }
                if (customer.FullyQualifiedName != null)
                {
                    addedCustomer.FullyQualifiedName = customer.FullyQualifiedName;
                }
                if (customer.CompanyName != null)
                {
                    addedCustomer.CompanyName = customer.CompanyName;
                }
                if (customer.DisplayName != null)
                {
                    addedCustomer.DisplayName = customer.DisplayName;
                }
                if (customer.IsActive != null)
                {
                    addedCustomer.Active = Convert.ToBoolean(customer.IsActive);
                    addedCustomer.ActiveSpecified = true;
                }
                Intuit.Ipp.Data.TelephoneNumber PrimaryPhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (customer.PrimaryPhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.PrimaryPhone)
                    {

                        PrimaryPhone.FreeFormNumber = Phone.PrimaryPhone;
                    }
                    addedCustomer.PrimaryPhone = PrimaryPhone;
                }
                
                Intuit.Ipp.Data.TelephoneNumber AlternatePhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (customer.AlternatePhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.AlternatePhone)
                    {

                        AlternatePhone.FreeFormNumber = Phone.AlternatePhone;
                    }
                    addedCustomer.AlternatePhone = AlternatePhone;
                }
                
                Intuit.Ipp.Data.TelephoneNumber Mobile = new Intuit.Ipp.Data.TelephoneNumber();
                if (customer.Mobile.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber Phone in customer.Mobile)
                    {

                        Mobile.FreeFormNumber = Phone.Mobile;
                    }
                    addedCustomer.Mobile = Mobile;
                }
                
                Intuit.Ipp.Data.TelephoneNumber fax = new Intuit.Ipp.Data.TelephoneNumber();
                if (customer.Fax.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber fax1 in customer.Fax)
                    {

                        fax.FreeFormNumber = fax1.Fax;
                    }
                    addedCustomer.Fax = fax;
                }
                EmailAddress PrimaryEmailAddr = new EmailAddress();
                if (customer.PrimaryEmailAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee Email in customer.PrimaryEmailAddr)
                    {

                        PrimaryEmailAddr.Address = Email.EmailAddress;
                    }
                    addedCustomer.PrimaryEmailAddr = PrimaryEmailAddr;
                }

                WebSiteAddress WebAddr = new WebSiteAddress();
                if (customer.WebAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee Email in customer.WebAddr)
                    {
                        WebAddr.URI = Email.WebAddress;
                    }
                    addedCustomer.WebAddr = WebAddr;
                }




                string Customervalue;
                if (customer.TaxCodeRef != null)
                {
                    foreach (TaxCodeRef tref in customer.TaxCodeRef)
                    {
                        Customervalue = string.Empty;
                        if (tref.Name != null)
                        {
                            foreach (TaxCode TaxCode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(tref.Name.Trim()))
                            {
                                Customervalue = TaxCode.Id;
                            }
                            addedCustomer.DefaultTaxCodeRef = new ReferenceType() { name = tref.Name, Value = Customervalue };
                        }
                    }
                }
                if (customer.Taxable != null)
                {
                    addedCustomer.Taxable = Convert.ToBoolean(customer.Taxable);
                    addedCustomer.TaxableSpecified = true;
                }
                PhysicalAddress BillAddr = new PhysicalAddress();
                if (customer.PrimaryAddr.Count > 0)
                {
                    foreach (OnlineEntities.BillAddr Address in customer.PrimaryAddr)
                    {
                        BillAddr.Line1 = Address.BillLine1;
                        BillAddr.Line2 = Address.BillLine2;
                        BillAddr.Line3 = Address.BillLine3;
                        BillAddr.City = Address.BillCity;
                        BillAddr.Country = Address.BillCountry;
                        BillAddr.CountrySubDivisionCode = Address.BillCountrySubDivisionCode;
                        BillAddr.PostalCode = Address.BillPostalCode;
                        BillAddr.Note = Address.BillNote;
                        BillAddr.Line4 = Address.BillLine4;
                        BillAddr.Line5 = Address.BillLine5;
                        BillAddr.Lat = Address.BillAddrLat;
                        BillAddr.Long = Address.BillAddrLong;
                    }
                    addedCustomer.BillAddr = BillAddr;
                }
                PhysicalAddress ShipAddr = new PhysicalAddress();
                if (customer.PrimaryAddrship.Count > 0)
                {
                    foreach (OnlineEntities.ShipAddr Address in customer.PrimaryAddrship)
                    {
                        ShipAddr.Line1 = Address.ShipLine1;
                        ShipAddr.Line2 = Address.ShipLine2;
                        ShipAddr.Line3 = Address.ShipLine3;
                        ShipAddr.City = Address.ShipCity;
                        ShipAddr.Country = Address.ShipCountry;
                        ShipAddr.CountrySubDivisionCode = Address.ShipCountrySubDivisionCode;
                        ShipAddr.PostalCode = Address.ShipPostalCode;
                        ShipAddr.Note = Address.ShipNote;
                        ShipAddr.Line4 = Address.ShipLine4;
                        ShipAddr.Line5 = Address.ShipLine5;
                        ShipAddr.Lat = Address.ShipAddrLat;
                        ShipAddr.Long = Address.ShipAddrLong;
                    }
                    addedCustomer.ShipAddr = ShipAddr;
                }
                if (customer.Notes != null)
                {
                    addedCustomer.Notes = customer.Notes;
                }

                // The parent path is derived as in CreateQBOCustomer, from the full name minus its
                // last segment.
                if (customer.ParentRef.Count > 0)
                {
                    string[] result = new string[15];
                    result = customer.FullyQualifiedName.Split(':');
                    Customervalue = string.Empty;
                    string resultstr;
                    resultstr = null;
                    for (int i = 0; i < result.Length - 1; i++)
                    {
                        resultstr = resultstr + ":" + result[i];
                        StringBuilder s1 = new StringBuilder(resultstr);

                        resultstr = s1.ToString();
                        if (i == 0)
                        {
                            s1.Remove(0, 1);

                            resultstr = s1.ToString();
                        }
                    }
                    foreach (Customer Customer in await CommonUtilities.GetCustomerExistsInOnlineQBO(resultstr.Trim()))
                    {
                        Customervalue = Customer.Id;
                    }
                    addedCustomer.ParentRef = new ReferenceType() { name = resultstr, Value = Customervalue };
                    addedCustomer.Job = true;
                    addedCustomer.JobSpecified = true;
                }
                else
                {
                    // In append mode this clears a JobSpecified flag carried over from
                    // PreviousData, so Job is left out even if the fetched customer had it set.
                    addedCustomer.Job = false;
                    addedCustomer.JobSpecified = false;
                }

                if (customer.Level != null)
                {
                    addedCustomer.Level = Convert.ToInt32(customer.Level);
                    addedCustomer.LevelSpecified = true;
                }

                foreach (SalesTermRef salesTermRef in customer.SalesTermRef)
                {
                    if (salesTermRef.Name != null)
                    {
                        string salestermrefvalue;
                        salestermrefvalue = string.Empty;
                        foreach (Term SalesTermRef in await CommonUtilities.GetTermDetailsExistsInOnlineQBO(salesTermRef.Name.Trim()))
                        {
                            salestermrefvalue = SalesTermRef.Id;
                        }
                        addedCustomer.SalesTermRef = new ReferenceType() { name = salesTermRef.Name, Value = salestermrefvalue };
                    }
                }
                if (customer.PaymentMethodRef != null)
                {
                    foreach (OnlineEntities.PaymentMethodRef paymentMethod in customer.PaymentMethodRef)
                    {
                        string Aalue;
                        Aalue = string.Empty;
                        if (paymentMethod.Name != null)
                        {
                            foreach (PaymentMethod Payment in await CommonUtilities.GetPaymentMethodExistsInQuickBooks(paymentMethod.Name.Trim()))
                            {
                                Aalue = Payment.Id;
                            }
                            addedCustomer.PaymentMethodRef = new ReferenceType() { name = paymentMethod.Name, Value = Aalue };
                        }
                    }
                }
                if (customer.CurrencyRef != null)
                {
                    string currrency = string.Empty;
                    foreach (CurrencyRef currencyref in customer.CurrencyRef)
                    {
                        currrency = currencyref.Name;
                    }
                    if (currrency != string.Empty)
                    {
                        addedCustomer.CurrencyRef = new ReferenceType() { name = currrency, Value = currrency };
                    }
                }


                if (customer.PreferredDeliveryMethod != null)
                {
                    addedCustomer.PreferredDeliveryMethod = customer.PreferredDeliveryMethod;
                }
                if (customer.OpenBalance != null)
                {
                    addedCustomer.Balance = Convert.ToDecimal(customer.OpenBalance);
                    addedCustomer.BalanceSpecified = true;
                }

                if (customer.OpenBalanceDate != null)
                {
                    try
                    {
                        addedCustomer.OpenBalanceDate = Convert.ToDateTime(customer.OpenBalanceDate);
                        addedCustomer.OpenBalanceDateSpecified = true;
                    }
                    catch
                    {

                    }
                }

                if (customer.ResaleNum != null)
                {
                    addedCustomer.ResaleNum = customer.ResaleNum;
                }

                if (customer.SecondaryTaxIdentifier != null)
                {
                    addedCustomer.SecondaryTaxIdentifier = customer.SecondaryTaxIdentifier;
                }

                if (customer.GSTIN != null)
                {
                    addedCustomer.GSTIN = customer.GSTIN;
                }

                if (customer.BusinessNumber != null)
                {
                    addedCustomer.BusinessNumber = customer.BusinessNumber;
                }

                // In append mode, a false BillWithParent leaves PreviousData's value untouched,
                // because only true is copied; the same holds for IsProject below.
                if (customer.BillWithParent)
                {
                    addedCustomer.BillWithParent = customer.BillWithParent;

                    addedCustomer.BillWithParentSpecified = true;
                }

                if (customer.BalanceWithJobs != null)
                {
                    // Unlike CreateQBOCustomer, no catch surrounds this conversion, so text that
                    // is not a number throws FormatException out of the method.
                    addedCustomer.BalanceWithJobs = Convert.ToDecimal(customer.BalanceWithJobs);
                    addedCustomer.BalanceWithJobsSpecified = true;
                }

                if (customer.IsProject)
                {
                    addedCustomer.IsProject = customer.IsProject;
                    addedCustomer.IsProjectSpecified = true;
                }

                if (customer.PrimaryTaxIdentifier != null)
                {
                    addedCustomer.PrimaryTaxIdentifier = customer.PrimaryTaxIdentifier;
                }

                if (customer.GSTRegistrationType != null)
                {
                    addedCustomer.GSTRegistrationType = customer.GSTRegistrationType;
                }

                if (customer.PrintOnCheckName != null)
                {
                    addedCustomer.PrintOnCheckName = customer.PrintOnCheckName;
                }

                if (customer.TaxExemptionReasonId != null)
                {
                    addedCustomer.TaxExemptionReasonId = customer.TaxExemptionReasonId;
                }

                customerAdded = new Customer();
                // There is no Add fallback here, so custid must name an existing customer.
                customerAdded = dataService.Update(addedCustomer);
            }
            catch (IdsException ex)
            {
                // Same handling as in CreateQBOCustomer: a 401 also marks the importer as offline.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                CommonUtilities.GetInstance().getError = string.Empty;
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? ex.InnerException.InnerExceptions[0].Detail.ToString() : ex.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // On success, the updated customer's Id and new SyncToken replace the shared
                // values, ready for a further update.
                if (CommonUtilities.GetInstance().getError == string.Empty && customerAdded.domain == "QBO")
                {
                    CommonUtilities.GetInstance().TxnId = customerAdded.Id;
                    CommonUtilities.GetInstance().SyncToken = customerAdded.SyncToken;
                }
            }

            // As with creation, the bool only reflects whether getError is empty.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
    }
}
