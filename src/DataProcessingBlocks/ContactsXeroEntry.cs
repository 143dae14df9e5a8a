/*
 * Holds one contact row and sends it to Xero through the accounting API, either as a new contact
 * or as an update of one that already exists. The import calls CheckAndGetNameExistsInXeroAsync
 * first. That method clears and then sets the shared refnoflag and existTxnId, which
 * ExportToXeroAsync reads to choose between update and create. ExportToXeroAsync maps the row onto
 * a Xero Contact and turns the status, address and phone types from text into Xero's enums. It
 * leaves its outcome in testFlag, xeroMessage and xeroTxnId. Both methods load the saved Xero
 * connection on each call and write caught exceptions to the error log.
 */
namespace DataProcessingBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml.Serialization;
    using DataProcessingBlocks.XeroConnection;
    using QuickBookEntities;
    using Xero.NetStandard.OAuth2.Api;
    using Xero.NetStandard.OAuth2.Model.Accounting;
    using Address = Xero.NetStandard.OAuth2.Model.Accounting.Address;

    /// <summary>
    /// One contact (customer or supplier) of a Xero contact import, sent to Xero as a Contact.
    /// </summary>
    [XmlRootAttribute("ContactsXeroEntry", Namespace = "", IsNullable = false)]
    public class ContactsXeroEntry
    {
        #region Properties
        public Guid? ContactID { get; set; }
        public string ContactStatus { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string SkypeUserName { get; set; }
        public string BankAccountDetails { get; set; }
        public string TaxNumber { get; set; }
        public string AccountsReceivableTaxType { get; set; }
        public string AccountsPayableTaxType { get; set; }
        public List<Addresses> Addresses { get; set; } = new List<Addresses>();
        public List<Phones> Phones { get; set; } = new List<Phones>();
        public bool? IsSupplier { get; set; }
        public bool? IsCustomer { get; set; }
        public string DefaultCurrency { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Looks the contact up by name (or by its ContactID when the row gave one): sets the shared
        /// refnoflag and existTxnId that ExportToXeroAsync reads.
        /// </summary>
        public async Task<bool> CheckAndGetNameExistsInXeroAsync(string name)
        {
            // Both flags are cleared first, so a failed or empty lookup leaves refnoflag false and
            // existTxnId empty rather than carrying over the result of the previous row.
            TransactionImporter.TransactionImporter.refnoflag = false;
            CommonUtilities.GetInstance().existTxnId = Guid.Empty;
            try
            {
                XeroConnectionDetails xeroConnectionDetails = await new XeroConnectionInfo().GetXeroConnectionDetailsFromXml();
                // An id given by the row takes precedence over the name: with ContactID set the
                // filter reads ContactID == "<id>", otherwise Name == "<name>".
                string where = this.ContactID.HasValue ? "ContactID == \"" + this.ContactID.Value + "\"" : "Name == \"" + name + "\"";
                Contacts found = await new AccountingApi().GetContactsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, null, where, null, null, null, true);
                if (found._Contacts.Count > 0)
                {
                    TransactionImporter.TransactionImporter.refnoflag = true;
                    // Only the first match is kept when several contacts match; a match without an
                    // id leaves existTxnId as Guid.Empty.
                    CommonUtilities.GetInstance().existTxnId = found._Contacts[0].ContactID ?? Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is logged and counts as not found, so the export that follows
                // creates a new contact.
                CommonUtilities.WriteErrorLog(ex.Message);
            }
            // The result is the shared flag, so it is true exactly when the lookup found a
            // contact.
            return TransactionImporter.TransactionImporter.refnoflag;
        }

        /// <summary>
        /// Adds the contact, or with overwrite set updates the one the last lookup found. The
        /// status message and the new id are left on CommonUtilities (xeroMessage, xeroTxnId).
        /// </summary>
        public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
        {
            // The plain fields are copied here; status, addresses and phones are set inside the
            // try because their text conversions can throw.
            Contact contact = new Contact
            {
                Name = this.Name,
                FirstName = this.FirstName,
                LastName = this.LastName,
                EmailAddress = this.EmailAddress,
                SkypeUserName = this.SkypeUserName,
                BankAccountDetails = this.BankAccountDetails,
                TaxNumber = this.TaxNumber,
                AccountsReceivableTaxType = this.AccountsReceivableTaxType,
                AccountsPayableTaxType = this.AccountsPayableTaxType,
                IsSupplier = this.IsSupplier,
                IsCustomer = this.IsCustomer,
                DefaultCurrency = this.DefaultCurrency
            };
            // testFlag starts true and only the catch sets it false, so it becomes the method's
            // result.
            TransactionImporter.TransactionImporter.testFlag = true;
            try
            {
                if (!string.IsNullOrEmpty(this.ContactStatus))
                {
                    // The parse ignores case, so "active" and "ACTIVE" both match; text that names
                    // no status throws, and the catch then fails the row.
                    contact.ContactStatus = (Contact.ContactStatusEnum)Enum.Parse(typeof(Contact.ContactStatusEnum), this.ContactStatus, true);
                }
                // An empty AddressType is sent as no type; an unknown type throws in the same way
                // as the status does.
                contact.Addresses = this.Addresses.Select(a => new Address
                {
                    AddressType = string.IsNullOrEmpty(a.AddressType) ? (Address.AddressTypeEnum?)null : (Address.AddressTypeEnum)Enum.Parse(typeof(Address.AddressTypeEnum), a.AddressType, true),
                    AddressLine1 = a.Addr1,
                    AddressLine2 = a.Addr2,
                    AddressLine3 = a.Addr3,
                    AddressLine4 = a.Addr4,
                    City = a.City,
                    Region = a.Region,
                    PostalCode = a.PostalCode,
                    Country = a.Country,
                    AttentionTo = a.AttentionTo
                }).ToList();
                contact.Phones = this.Phones.Select(p => new Phone
                {
                    PhoneType = string.IsNullOrEmpty(p.PhoneType) ? (Phone.PhoneTypeEnum?)null : (Phone.PhoneTypeEnum)Enum.Parse(typeof(Phone.PhoneTypeEnum), p.PhoneType, true),
                    PhoneNumber = p.PhoneNumber,
                    PhoneAreaCode = p.PhoneAreaCode,
                    PhoneCountryCode = p.PhoneCountryCode
                }).ToList();
                Contacts contacts = new Contacts { _Contacts = new List<Contact> { contact } };

                XeroConnectionDetails xeroConnectionDetails = await new XeroConnectionInfo().GetXeroConnectionDetailsFromXml();
                AccountingApi accountingApi = new AccountingApi();
                CommonUtilities.GetInstance().Type = "Contact";
                Contacts xeroResult;
                // The contact is updated only when the user chose overwrite and the last lookup
                // found a match; in every other case a new contact is created, even if one of that
                // name exists.
                if (TransactionImporter.TransactionImporter.rdbuttonoverwrite && TransactionImporter.TransactionImporter.refnoflag)
                {
                    xeroResult = await accountingApi.UpdateContactAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId, contacts);
                }
                else
                {
                    xeroResult = await accountingApi.CreateContactsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, contacts);
                }
                // The id Xero returns replaces the txnid argument; on failure the caller's value
                // is kept.
                txnid = xeroResult._Contacts[0].ContactID.ToString();
            }
            catch (Exception ex)
            {
                // The exception text is added to the row's status between line breaks.
                statusMessage += "\n " + ex.Message + "\n ";
                TransactionImporter.TransactionImporter.testFlag = false;
                CommonUtilities.WriteErrorLog(ex.Message);
            }
            // An async method can not take ref parameters, so the status and the id are handed
            // back through the shared instance for the caller to read after the await.
            CommonUtilities.GetInstance().xeroMessage = statusMessage;
            CommonUtilities.GetInstance().xeroTxnId = txnid;
            return TransactionImporter.TransactionImporter.testFlag;
        }
        #endregion
    }

    /// <summary>
    /// The contacts of one import batch; each is sent separately.
    /// </summary>
    public class ContactsXeroEntryCollection : System.Collections.ObjectModel.Collection<ContactsXeroEntry>
    {
    }
}
