/*
 * Maps a vendor record read from import data onto an Intuit IPP Vendor object and sends it to
 * QuickBooks Online, either as a new vendor through CreateQBOVendor or as an update to an existing
 * one through UpdateQBOVendor. Both methods copy only non-null scalar fields and non-empty
 * collections, and they resolve term and AP account names through CommonUtilities lookups before
 * the single service call. They report service failures through shared state on the
 * CommonUtilities singleton rather than by throwing: getError holds the error text, and TxnId and
 * SyncToken receive the saved vendor's identity. Each returns true exactly when getError is empty
 * at the end.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// One vendor row held as text and collections before it is mapped. Active, Vendor1099 and
    /// Balance stay as strings until CreateQBOVendor or UpdateQBOVendor converts them.
    /// </summary>
    public class OnlineVendorQBEntry
    {
        private string m_Id;
        private string m_Title;
        private string m_GivenName;
        private string m_MiddleName;
        private string m_FamilyName;
        private string m_Suffix;
        private string m_DisplayName;
        private string m_CompanyName;
        private string m_PrintOnCheckName;
        /// <summary>
        /// Converted with Convert.ToBoolean, so only "true" or "false" parse, in any case and with
        /// surrounding spaces allowed. Text such as "yes" throws FormatException.
        /// </summary>
        private string m_Active;
        private string m_TaxIdentifier;
        /// <summary>
        /// Parsed with Convert.ToDecimal under the current culture when sent, so "1,234.50" reads
        /// as 1234.50 under en-US.
        /// </summary>
        private string m_Balance;
        private string m_AcctNum;
        private string m_Vendor1099;
        private string m_TaxReportingBasis;
        /// <summary>
        /// When true, CreateQBOVendor marks the outgoing vendor sparse, and UpdateQBOVendor starts
        /// from the previously fetched vendor instead of an empty one.
        /// </summary>
        private bool m_isAppend;

        /// <summary>
        /// Every collection starts empty rather than null, so the Count checks in the create and
        /// update methods only meet null if a setter assigns it.
        /// </summary>
        private Collection<OnlineEntities.TelephoneNumber> m_PrimaryPhone = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_AlternatePhone = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_Mobile = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.TelephoneNumber> m_Fax = new Collection<OnlineEntities.TelephoneNumber>();
        private Collection<OnlineEntities.EmailAddressEmployee> m_PrimaryEmailAddr = new Collection<OnlineEntities.EmailAddressEmployee>();
        private Collection<OnlineEntities.EmailAddressEmployee> m_WebAddr = new Collection<OnlineEntities.EmailAddressEmployee>();
        /// <summary>
        /// Backs the BillAddr property. Only its last entry is sent.
        /// </summary>
        private Collection<OnlineEntities.BillAddr> m_PrimaryAddr=new Collection<OnlineEntities.BillAddr>();
        private Collection<OnlineEntities.TelephoneNumber> m_OtherContactInfo = new Collection<OnlineEntities.TelephoneNumber>();
        /// <summary>
        /// Only each entry's Name is read, and it is looked up as a term name.
        /// </summary>
        private Collection<OnlineEntities.CustomerRef> m_TermRef = new Collection<OnlineEntities.CustomerRef>();
        private Collection<OnlineEntities.CurrencyRef> m_CurrencyRef = new Collection<OnlineEntities.CurrencyRef>();
        private Collection<OnlineEntities.APAccountRef> m_APAccountRef = new Collection<OnlineEntities.APAccountRef>();



        public OnlineVendorQBEntry()
        {
        }

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string GivenName
        {
            get { return m_GivenName; }
            set { m_GivenName = value; }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }

        public string FamilyName
        {
            get { return m_FamilyName; }
            set { m_FamilyName = value; }
        }

        public string Suffix
        {
            get { return m_Suffix; }
            set { m_Suffix = value; }
        }


        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public string PrintOnCheckName
        {
            get { return m_PrintOnCheckName; }
            set { m_PrintOnCheckName = value; }
        }


        public string Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        /// <summary>
        /// Collection properties can be replaced wholesale. Assigning null makes the later Count
        /// checks throw NullReferenceException.
        /// </summary>
        public System.Collections.ObjectModel.Collection<OnlineEntities.TelephoneNumber> PrimaryPhone
        {
            get { return m_PrimaryPhone; }
            set { m_PrimaryPhone = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.TelephoneNumber> AlternatePhone
        {
            get { return m_AlternatePhone; }
            set { m_AlternatePhone = value; }
        }


        public System.Collections.ObjectModel.Collection<OnlineEntities.TelephoneNumber> Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.TelephoneNumber> Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.EmailAddressEmployee> PrimaryEmailAddr
        {
            get { return m_PrimaryEmailAddr; }
            set { m_PrimaryEmailAddr = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.EmailAddressEmployee> WebAddr
        {
            get { return m_WebAddr; }
            set { m_WebAddr = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.BillAddr> BillAddr
        {
            get { return m_PrimaryAddr; }
            set { m_PrimaryAddr = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.TelephoneNumber> OtherContactInfo
        {
            get { return m_OtherContactInfo; }
            set { m_OtherContactInfo = value; }
        }

        public string TaxIdentifier
        {
            get { return m_TaxIdentifier; }
            set { m_TaxIdentifier = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.CustomerRef> TermRef
        {
            get { return m_TermRef; }
            set { m_TermRef = value; }
        }

        public string Balance
        {
            get { return m_Balance; }
            set { m_Balance = value; }
        }

        public string AcctNum
        {
            get { return m_AcctNum; }
            set { m_AcctNum = value; }
        }

        public string Vendor1099
        {
            get { return m_Vendor1099; }
            set { m_Vendor1099 = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.CurrencyRef> CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        public string TaxReportingBasis
        {
            get { return m_TaxReportingBasis; }
            set { m_TaxReportingBasis = value; }
        }

        public System.Collections.ObjectModel.Collection<OnlineEntities.APAccountRef> APAccountRef
        {
            get { return m_APAccountRef; }
            set { m_APAccountRef = value; }
        }

        public bool isAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }

        #region AddLine

        /// <summary>
        /// Resizes the array to linecount and puts line in the final slot. For example, a 2-element
        /// array with linecount 3 comes back with 3 elements and line at index 2. If linecount
        /// equals the current length, the last element is overwritten instead. A null array yields
        /// a new one. A linecount of 0 throws, because index -1 is written.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
            // Array.Resize swaps in a new array through the ref parameter, so only the returned
            // array holds the change; the caller's own reference is left untouched.
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;

            return lines;
        }
        #endregion

        /// <summary>
        /// Builds a Vendor from coll and adds it through DataService. If a vendor with the trimmed
        /// DisplayName is found, its Id is put on the object before the Add. getError is only
        /// written in the catch blocks, so a true result assumes it was empty on entry.
        /// </summary>
        public async Task<Boolean> CreateQBOVendor(OnlineVendorQBEntry coll)
        {

            ServiceContext serviceContext = null;

            // A fresh service context is fetched on every call, and the DataService built on it
            // serves only the single Add below.
            serviceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();
            DataService dataService = new DataService(serviceContext);
            Vendor addedVendor = new Vendor();
            Vendor VendorAdded = new Vendor();

            OnlineVendorQBEntry vendor = new OnlineVendorQBEntry();

           
            // vendor now refers to the same object as coll, so changes made below, such as escaped
            // term names, are visible to the caller.
            vendor = coll;

            try
            {

                // Append mode marks the outgoing vendor as sparse; otherwise the flag is left at
                // its default.
                if (vendor.isAppend == true)
                {
                    addedVendor.sparse = true;
                }

               // The existing-supplier lookup is skipped when no DisplayName is given.
               var get = vendor.DisplayName == null ? null : await DataProcessingBlocks.CommonUtilities.GetVendorExistsInOnlineQBO(vendor.DisplayName.Trim());

                // When several vendors match, the loop leaves the last match's Id. When none
                // match, or DisplayName was null, Id stays unset.
                if (get != null && get.Count > 0)
                {
                    foreach (var getval in get)
                    {
                        addedVendor.Id = getval.Id;
                    }

                }

                #region "Fill Values to online data"

                // Scalar fields are copied only when non-null. An empty string still overwrites,
                // while a missing value leaves the Vendor property at its default.
                if (vendor.Title != null)
                {
                    addedVendor.Title = vendor.Title;
                }
                if (vendor.GivenName != null)
                {
                    addedVendor.GivenName = vendor.GivenName;
                }

                if (vendor.MiddleName != null)
                {
                    addedVendor.MiddleName = vendor.MiddleName;
                }
                if (vendor.FamilyName != null)
                {
                    addedVendor.FamilyName = vendor.FamilyName;
                }

                if (vendor.Suffix != null)
                {
                    addedVendor.Suffix = vendor.Suffix;
                }

                if (vendor.DisplayName != null)
                {
                    addedVendor.DisplayName = vendor.DisplayName;
                }

                if (vendor.CompanyName != null)
                {
                    addedVendor.CompanyName = vendor.CompanyName;

                }

                if (vendor.PrintOnCheckName != null)
                {
                    addedVendor.PrintOnCheckName = vendor.PrintOnCheckName;
                }

                if (vendor.Active != null)
                {
                    // Text other than true or false throws FormatException here. Neither catch
                    // block handles it, so it leaves the method after finally has run.
                    addedVendor.Active = Convert.ToBoolean(vendor.Active);
                    addedVendor.ActiveSpecified = true;
                }


                // Each phone-type block fills one Intuit TelephoneNumber and overwrites
                // FreeFormNumber once per entry, so the last entry wins. For example, entries
                // "555-1000" then "555-2000" send "555-2000". Nothing is attached when the
                // collection is empty.
                Intuit.Ipp.Data.TelephoneNumber LineInPrimaryPhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.PrimaryPhone.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoPrimaryPhone in vendor.PrimaryPhone)
                    {

                        LineInPrimaryPhone.FreeFormNumber = InfoPrimaryPhone.PrimaryPhone;

                    }
                    addedVendor.PrimaryPhone = LineInPrimaryPhone;

                }

                Intuit.Ipp.Data.TelephoneNumber LineInAlternatePhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.AlternatePhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber InfoAlternatePhone in vendor.AlternatePhone)
                    {

                        LineInAlternatePhone.FreeFormNumber = InfoAlternatePhone.AlternatePhone;

                    }
                    addedVendor.AlternatePhone = LineInAlternatePhone;

                }


                Intuit.Ipp.Data.TelephoneNumber LineInMobile = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.Mobile.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoMobile in vendor.Mobile)
                    {

                        LineInMobile.FreeFormNumber = InfoMobile.Mobile;

                    }
                    addedVendor.Mobile = LineInMobile;

                }

                Intuit.Ipp.Data.TelephoneNumber LineInFax = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.Fax.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoFax in vendor.Fax)
                    {

                        LineInFax.FreeFormNumber = InfoFax.Fax;

                    }
                    addedVendor.Fax = LineInFax;

                }




                // Email follows the same last-entry rule. WebAddr below reads the WebAddress
                // property of the same EmailAddressEmployee type.
                Intuit.Ipp.Data.EmailAddress LineInEmailAddr = new Intuit.Ipp.Data.EmailAddress();
                if (vendor.PrimaryEmailAddr.Count > 0)
                {

                    foreach (OnlineEntities.EmailAddressEmployee InfoEmailAddr in vendor.PrimaryEmailAddr)
                    {

                        LineInEmailAddr.Address = InfoEmailAddr.EmailAddress;

                    }
                    addedVendor.PrimaryEmailAddr = LineInEmailAddr;

                }


                Intuit.Ipp.Data.WebSiteAddress LineInWebAddr = new Intuit.Ipp.Data.WebSiteAddress();
                if (vendor.WebAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee InfoWebAddr in vendor.WebAddr)
                    {

                        LineInWebAddr.URI = InfoWebAddr.WebAddress;

                    }
                    addedVendor.WebAddr = LineInWebAddr;

                }


                // Every address field is copied from each entry in turn, so the sent address is
                // wholly the last entry's, including its null fields. Nothing is merged across
                // entries.
                Intuit.Ipp.Data.PhysicalAddress LineBillAdd = new Intuit.Ipp.Data.PhysicalAddress();
                if (vendor.BillAddr.Count > 0)
                {

                    foreach (OnlineEntities.BillAddr BillAdd in vendor.BillAddr)
                    {

                        LineBillAdd.Line1 = BillAdd.BillLine1;
                        LineBillAdd.Line2 = BillAdd.BillLine2;
                        LineBillAdd.Line3 = BillAdd.BillLine3;
                        LineBillAdd.City = BillAdd.BillCity;
                        LineBillAdd.Country = BillAdd.BillCountry;
                        LineBillAdd.CountrySubDivisionCode = BillAdd.BillCountrySubDivisionCode;
                        LineBillAdd.PostalCode = BillAdd.BillPostalCode;
                        LineBillAdd.Note = BillAdd.BillNote;
                        LineBillAdd.Line4 = BillAdd.BillLine4;
                        LineBillAdd.Line5 = BillAdd.BillLine5;
                        LineBillAdd.Lat = BillAdd.BillAddrLat;
                        LineBillAdd.Long = BillAdd.BillAddrLong;

                    }
                    addedVendor.BillAddr = LineBillAdd;

                }

                // Unlike the single-value fields, every entry is kept. The array is sized to the
                // count and filled in order, and each item is typed as a telephone number, with
                // TypeSpecified set so the type is serialized.
                if (vendor.OtherContactInfo.Count > 0)
                {
                    int i = 0;
                    Intuit.Ipp.Data.ContactInfo[] phoneinfo = new Intuit.Ipp.Data.ContactInfo[vendor.OtherContactInfo.Count];

                    foreach (OnlineEntities.TelephoneNumber Notes in vendor.OtherContactInfo)
                    {
                        Intuit.Ipp.Data.ContactInfo line = new Intuit.Ipp.Data.ContactInfo();

                        // The entry's OtherContactInfo value goes into AnyIntuitObject unchanged.
                        line.AnyIntuitObject = Notes.OtherContactInfo;
                        line.Type = Intuit.Ipp.Data.ContactTypeEnum.TelephoneNumber;
                        line.TypeSpecified = true;
                        phoneinfo[i] = line;
                        i++;

                    }
                    addedVendor.OtherContactInfo = phoneinfo;

                }
                if (vendor.TaxIdentifier != null)
                {
                    addedVendor.TaxIdentifier = vendor.TaxIdentifier;
                }

                // Each named term is looked up and the reference rebuilt, so the last entry with a
                // non-null Name decides TermRef. Entries with a null Name are skipped.
                foreach (OnlineEntities.CustomerRef TermRef in vendor.TermRef)
                {
                    string classValue = string.Empty;
                    if (TermRef.Name != null)
                    {

                        // Apostrophes are escaped with a backslash before the lookup. The escaped
                        // text is written back to the input entry and also used as the reference
                        // name, so "Net 30's" becomes "Net 30\'s".
                        if (TermRef.Name.Contains("'"))
                        {
                            TermRef.Name = TermRef.Name.Replace("'", "\\'");
                        }

                        var get3 = await DataProcessingBlocks.CommonUtilities.GetTermDetailsExistsInOnlineQBO(TermRef.Name.Trim());

                        // When several terms match, the last one's Id is kept. When none match,
                        // classValue stays empty and the reference is still sent with an empty
                        // Value.
                        foreach (var termRef in get3)
                        {
                            classValue = termRef.Id;

                        }

                        addedVendor.TermRef = new Intuit.Ipp.Data.ReferenceType { name = TermRef.Name, Value = classValue };
                    }
                }

                if (vendor.Balance != null)
                {
                    // Convert.ToDecimal uses the current culture. Malformed text throws
                    // FormatException, which is not caught here.
                    addedVendor.Balance = Convert.ToDecimal(vendor.Balance);
                    addedVendor.BalanceSpecified = true;
                }

                if (vendor.AcctNum != null)
                {
                    addedVendor.AcctNum = vendor.AcctNum;
                }

                if (vendor.Vendor1099 != null)
                {
                    // Converted the same way as Active, with the same FormatException on other
                    // text.
                    addedVendor.Vendor1099 = Convert.ToBoolean(vendor.Vendor1099);
                    addedVendor.Vendor1099Specified = true;
                }

                // The last entry's Name is used as both the currency reference's name and its
                // Value. Nothing is set when the collection is empty.
                if (vendor.CurrencyRef != null)
                {
                    string credit = string.Empty;
                    foreach (OnlineEntities.CurrencyRef Wr in vendor.CurrencyRef)
                    {
                        credit = Wr.Name;
                    }
                    if (credit != string.Empty)
                    {
                        addedVendor.CurrencyRef = new Intuit.Ipp.Data.ReferenceType() { name = credit, Value = credit };
                    }
                }

                foreach (OnlineEntities.APAccountRef ap in vendor.APAccountRef)
                {

                    // Any entry with a non-empty Name triggers an account lookup, and the last
                    // such entry decides APAccountRef.
                    if (ap.Name != null && ap.Name != string.Empty && ap.Name != "")
                    {
                        // Only the name and Value of the lookup result are copied into the
                        // reference.
                        var accountApRef = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(ap.Name);

                        addedVendor.APAccountRef = new Intuit.Ipp.Data.ReferenceType { name = accountApRef.name, Value = accountApRef.Value };
                    }
                }

                #endregion

                VendorAdded = new Vendor();
                // Add is the only service call. The returned Vendor, not addedVendor, supplies the
                // Id and SyncToken that finally reads.
                VendorAdded = dataService.Add<Vendor>(addedVendor);
            }
            catch (IdsException ex)
            {
                // An exact "Unauthorized-401" message clears the shared isOnlineConnected flag on
                // TransactionImporter before the error text is recorded.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }

                // getError is cleared first so that it ends up holding only this exception's text.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;

                // When the exception carries inner errors, only the first one's Detail is kept;
                // with two validation errors, only the first detail reaches getError. Otherwise
                // the exception's own message is used.
                if (ex.InnerException != null && ex.InnerException.InnerExceptions != null && ex.InnerException.InnerExceptions.Any())
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.InnerException.InnerExceptions[0].Detail.ToString();
                else
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.Message;

            }

            catch (WebException exp)
            {
                // Network failures get a fixed message, so callers cannot tell them apart by text.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }

            finally
            {
                #region "MyRegion"
                // finally runs after success and after the handled errors alike. TxnId and
                // SyncToken change only when no error text is recorded and the returned vendor's
                // domain is "QBO"; otherwise they keep their earlier values.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (VendorAdded.domain == "QBO")
                    {
                        DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = VendorAdded.Id;
                        DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = VendorAdded.SyncToken;
                    }
                }
                #endregion
            }


            // The result reflects getError alone. Callers that need the reason read it from the
            // CommonUtilities singleton.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }

            return true;


        }

        /// <summary>
        /// Sends coll as an update to the vendor with the given Id and syncToken. When
        /// coll.isAppend is true, PreviousData becomes the base object and must not be null,
        /// because its sparse flags are set at once. Otherwise an empty Vendor is filled, so only
        /// coll's non-null fields are present. Reporting through getError, TxnId and SyncToken
        /// works as in CreateQBOVendor.
        /// </summary>
        public async Task<Boolean> UpdateQBOVendor(OnlineVendorQBEntry coll, string Id, string syncToken,Vendor PreviousData=null)
        {
            Vendor VendorAdded = null;

            ServiceContext serviceContext = null;

         
            serviceContext = await DataProcessingBlocks.CommonUtilities.GetQBOServiceContext();

            DataService dataService = new DataService(serviceContext);

            Vendor addedVendor = new Vendor();


            OnlineVendorQBEntry vendor = new OnlineVendorQBEntry();

            // As in the create path, vendor and coll are the same object from here on.
            vendor = coll;

            try
            {

                if (vendor.isAppend == true)
                {
                    // The previously fetched object itself is changed, not a copy, so the caller's
                    // PreviousData shows every assignment made below.
                    addedVendor = PreviousData;
                    addedVendor.sparse = true;
                    // sparse is set together with sparseSpecified so the flag is serialized.
                    addedVendor.sparseSpecified = true;

                }
                // Id and SyncToken are set after the base is chosen, so they override any values
                // carried in PreviousData.
                addedVendor.Id = Id;
                addedVendor.SyncToken = syncToken;

                #region "Fill Values to online data"

                // Field mapping below follows the create path: non-null scalars are copied, the
                // last entry of each single-value collection wins, and term and AP account names
                // are looked up.
                if (vendor.Title != null)
                {
                    addedVendor.Title = vendor.Title;
                }
                if (vendor.GivenName != null)
                {
                    addedVendor.GivenName = vendor.GivenName;
                }

                if (vendor.MiddleName != null)
                {
                    addedVendor.MiddleName = vendor.MiddleName;
                }
                if (vendor.FamilyName != null)
                {
                    addedVendor.FamilyName = vendor.FamilyName;
                }

                if (vendor.Suffix != null)
                {
                    addedVendor.Suffix = vendor.Suffix;
                }

                if (vendor.DisplayName != null)
                {
                    addedVendor.DisplayName = vendor.DisplayName;
                }

                if (vendor.CompanyName != null)
                {
                    addedVendor.CompanyName = vendor.CompanyName;

                }

                if (vendor.PrintOnCheckName != null)
                {
                    addedVendor.PrintOnCheckName = vendor.PrintOnCheckName;
                }

                if (vendor.Active != null)
                {
                    addedVendor.Active = Convert.ToBoolean(vendor.Active);
                    addedVendor.ActiveSpecified = true;
                }


                // In append mode these blocks replace PreviousData's values only when the import
                // supplied entries. Empty collections leave the earlier values in place.
                Intuit.Ipp.Data.TelephoneNumber LineInPrimaryPhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.PrimaryPhone.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoPrimaryPhone in vendor.PrimaryPhone)
                    {

                        LineInPrimaryPhone.FreeFormNumber = InfoPrimaryPhone.PrimaryPhone;

                    }
                    addedVendor.PrimaryPhone = LineInPrimaryPhone;

                }

                Intuit.Ipp.Data.TelephoneNumber LineInAlternatePhone = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.AlternatePhone.Count > 0)
                {
                    foreach (OnlineEntities.TelephoneNumber InfoAlternatePhone in vendor.AlternatePhone)
                    {

                        LineInAlternatePhone.FreeFormNumber = InfoAlternatePhone.AlternatePhone;

                    }
                    addedVendor.AlternatePhone = LineInAlternatePhone;

                }


                Intuit.Ipp.Data.TelephoneNumber LineInMobile = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.Mobile.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoMobile in vendor.Mobile)
                    {

                        LineInMobile.FreeFormNumber = InfoMobile.Mobile;

                    }
                    addedVendor.Mobile = LineInMobile;

                }

                Intuit.Ipp.Data.TelephoneNumber LineInFax = new Intuit.Ipp.Data.TelephoneNumber();
                if (vendor.Fax.Count > 0)
                {

                    foreach (OnlineEntities.TelephoneNumber InfoFax in vendor.Fax)
                    {

                        LineInFax.FreeFormNumber = InfoFax.Fax;

                    }
                    addedVendor.Fax = LineInFax;

                }




                Intuit.Ipp.Data.EmailAddress LineInEmailAddr = new Intuit.Ipp.Data.EmailAddress();
                if (vendor.PrimaryEmailAddr.Count > 0)
                {

                    foreach (OnlineEntities.EmailAddressEmployee InfoEmailAddr in vendor.PrimaryEmailAddr)
                    {

                        LineInEmailAddr.Address = InfoEmailAddr.EmailAddress;

                    }
                    addedVendor.PrimaryEmailAddr = LineInEmailAddr;

                }


                Intuit.Ipp.Data.WebSiteAddress LineInWebAddr = new Intuit.Ipp.Data.WebSiteAddress();
                if (vendor.WebAddr.Count > 0)
                {
                    foreach (OnlineEntities.EmailAddressEmployee InfoWebAddr in vendor.WebAddr)
                    {

                        LineInWebAddr.URI = InfoWebAddr.WebAddress;

                    }
                    addedVendor.WebAddr = LineInWebAddr;

                }


                Intuit.Ipp.Data.PhysicalAddress LineBillAdd = new Intuit.Ipp.Data.PhysicalAddress();
                if (vendor.BillAddr.Count > 0)
                {

                    foreach (OnlineEntities.BillAddr BillAdd in vendor.BillAddr)
                    {

                        LineBillAdd.Line1 = BillAdd.BillLine1;
                        LineBillAdd.Line2 = BillAdd.BillLine2;
                        LineBillAdd.Line3 = BillAdd.BillLine3;
                        LineBillAdd.City = BillAdd.BillCity;
                        LineBillAdd.Country = BillAdd.BillCountry;
                        LineBillAdd.CountrySubDivisionCode = BillAdd.BillCountrySubDivisionCode;
                        LineBillAdd.PostalCode = BillAdd.BillPostalCode;
                        LineBillAdd.Note = BillAdd.BillNote;
                        LineBillAdd.Line4 = BillAdd.BillLine4;
                        LineBillAdd.Line5 = BillAdd.BillLine5;
                        LineBillAdd.Lat = BillAdd.BillAddrLat;
                        LineBillAdd.Long = BillAdd.BillAddrLong;

                    }
                    addedVendor.BillAddr = LineBillAdd;

                }

                // Every entry is kept, as in the create path, and the new array replaces any
                // OtherContactInfo carried in PreviousData.
                if (vendor.OtherContactInfo.Count > 0)
                {
                    int i = 0;
                    Intuit.Ipp.Data.ContactInfo[] phoneinfo = new Intuit.Ipp.Data.ContactInfo[vendor.OtherContactInfo.Count];

                    foreach (OnlineEntities.TelephoneNumber Notes in vendor.OtherContactInfo)
                    {
                        phoneinfo[i] = new Intuit.Ipp.Data.ContactInfo();
                        phoneinfo[i].AnyIntuitObject = Notes.OtherContactInfo;
                        phoneinfo[i].Type = Intuit.Ipp.Data.ContactTypeEnum.TelephoneNumber;
                        phoneinfo[i].TypeSpecified = true;
                        i++;

                    }
                    addedVendor.OtherContactInfo = phoneinfo;

                }
                if (vendor.TaxIdentifier != null)
                {
                    addedVendor.TaxIdentifier = vendor.TaxIdentifier;
                }

                foreach (OnlineEntities.CustomerRef TermRef in vendor.TermRef)
                {
                    string classValue = string.Empty;
                    if (TermRef.Name != null)
                    {

                        if (TermRef.Name.Contains("'"))
                        {
                            // The escaped name replaces the input entry's Name. Calling this
                            // method again on the same entry escapes it once more, so "a\'b"
                            // becomes "a\\'b".
                            TermRef.Name = TermRef.Name.Replace("'", "\\'");
                        }

                        var get3 = await DataProcessingBlocks.CommonUtilities.GetTermDetailsExistsInOnlineQBO(TermRef.Name.Trim());

                        foreach (var termRef in get3)
                        {
                            classValue = termRef.Id;

                        }

                        addedVendor.TermRef = new Intuit.Ipp.Data.ReferenceType { name = TermRef.Name, Value = classValue };
                    }
                }

                if (vendor.Balance != null)
                {
                    // Same culture-dependent parsing as in the create path. Malformed text throws
                    // FormatException, which is not caught.
                    addedVendor.Balance = Convert.ToDecimal(vendor.Balance);
                    addedVendor.BalanceSpecified = true;
                }

                if (vendor.AcctNum != null)
                {
                    addedVendor.AcctNum = vendor.AcctNum;
                }

                if (vendor.Vendor1099 != null)
                {
                    addedVendor.Vendor1099 = Convert.ToBoolean(vendor.Vendor1099);
                    addedVendor.Vendor1099Specified = true;
                }

                // The last currency Name becomes both the reference's name and its Value. An empty
                // collection leaves any earlier CurrencyRef in place.
                if (vendor.CurrencyRef != null)
                {
                    string credit = string.Empty;
                    foreach (OnlineEntities.CurrencyRef Wr in vendor.CurrencyRef)
                    {
                        credit = Wr.Name;
                    }
                    if (credit != string.Empty)
                    {
                        addedVendor.CurrencyRef = new Intuit.Ipp.Data.ReferenceType() { name = credit, Value = credit };
                    }
                }

                foreach (OnlineEntities.APAccountRef ap in vendor.APAccountRef)
                {

                    if (ap.Name != null && ap.Name != string.Empty && ap.Name != "")
                    {
                        // Each non-empty AP account name is looked up, and the last one decides
                        // the reference.
                        var accountApRef = await DataProcessingBlocks.CommonUtilities.GetInstance().QBOGetAccountDetails(ap.Name);

                        addedVendor.APAccountRef = new Intuit.Ipp.Data.ReferenceType { name = accountApRef.name, Value = accountApRef.Value };
                    }
                }

                #endregion

                VendorAdded = new Vendor();
                // Update is the only service call. Its returned Vendor supplies TxnId and
                // SyncToken in finally.
                VendorAdded = dataService.Update<Vendor>(addedVendor);
            }
            catch (IdsException ex)
            {
                // Error handling matches CreateQBOVendor: an exact "Unauthorized-401" marks the
                // importer offline, and getError receives the first inner error's Detail or the
                // exception message.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }

                DataProcessingBlocks.CommonUtilities.GetInstance().getError = string.Empty;

                if (ex.InnerException != null && ex.InnerException.InnerExceptions != null && ex.InnerException.InnerExceptions.Any())
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.InnerException.InnerExceptions[0].Detail.ToString();
                else
                    DataProcessingBlocks.CommonUtilities.GetInstance().getError = ex.Message;

            }

            catch (WebException exp)
            {
                // Network failures get the same fixed message as in the create path.
                DataProcessingBlocks.CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";

            }

            finally
            {
                #region "MyRegion"
                // TxnId and SyncToken change only when no error text is recorded and the returned
                // vendor's domain is "QBO".
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (VendorAdded.domain == "QBO")
                    {
                        DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = VendorAdded.Id;
                        DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = VendorAdded.SyncToken;
                    }
                }
                #endregion
            }


            // As in CreateQBOVendor, a true result assumes getError was empty on entry, since only
            // the catch blocks write it.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }

            return true;

        }
    }



    /// <summary>
    /// Adds no members. It only gives a name to a list of vendor entries.
    /// </summary>
    public class OnlineVendorQBEntryCollection : System.Collections.ObjectModel.Collection<OnlineVendorQBEntry>
    {

    }


}
