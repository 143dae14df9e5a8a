// Replacement for the API clients and sign-in of Xero.NetStandard.OAuth2 (the Xero SDK is not
// served here): the members the program calls, answering from the local organisation store
// (Store.cs) in place of Xero's servers; the identity server's token refresh is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Model.Accounting;

namespace Xero.NetStandard.OAuth2.Client
{
    /// <summary>
    /// The error of a refused call, with the HTTP status Xero answers with.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}

namespace Xero.NetStandard.OAuth2.Config
{
    /// <summary>
    /// The app's registration: client id and the identity server's address (from settings).
    /// </summary>
    public class XeroConfiguration
    {
        public string ClientId { get; set; }
        public string XeroIdentityBaseUri { get; set; }
    }
}

namespace Xero.NetStandard.OAuth2.Token
{
    public class XeroToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime ExpiresAtUtc { get; set; }
    }
}

namespace Xero.NetStandard.OAuth2.Client
{
    /// <summary>
    /// Sign-in stand-in: the organisation a user connects to is named; the tokens it hands out
    /// are fresh random values.
    /// </summary>
    public class XeroClient
    {
        private readonly Config.XeroConfiguration m_Configuration;

        public XeroClient(Config.XeroConfiguration configuration)
        {
            m_Configuration = configuration;
        }

        /// <summary>
        /// Connects to the organisation with the name (made new when it does not exist yet):
        /// its tenant id and a token.
        /// </summary>
        public Task<Token.XeroToken> ConnectAsync(string organisationName, out Guid tenantId)
        {
            tenantId = Api.TenantStore.Connect(organisationName);
            return Task.FromResult(NewToken());
        }

        /// <summary>
        /// A new access token (and refresh token) in place of the given one.
        /// </summary>
        public Task<Token.XeroToken> RefreshAccessTokenAsync(Token.XeroToken token)
        {
            if (token == null || string.IsNullOrEmpty(token.RefreshToken))
            {
                return Task.FromException<Token.XeroToken>(new ApiException(400, "invalid_grant"));
            }
            return Task.FromResult(NewToken());
        }

        private static Token.XeroToken NewToken()
        {
            return new Token.XeroToken { AccessToken = Guid.NewGuid().ToString("N"), RefreshToken = Guid.NewGuid().ToString("N"), ExpiresAtUtc = DateTime.UtcNow.AddMinutes(30) };
        }
    }
}

namespace Xero.NetStandard.OAuth2.Api
{
    /// <summary>
    /// The accounting API of an organisation.
    /// </summary>
    public partial class AccountingApi
    {
        public Task<Organisations> GetOrganisationsAsync(string accessToken, string xeroTenantId)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Organisations { _Organisations = new List<Organisation> { store.Organisation<Organisation>() } });
        }

        public Task<Items> GetItemsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Items { _Items = store.Query<Item>(where) });
        }

        /// <summary>
        /// Adds the items; a code another item has already is refused.
        /// </summary>
        public Task<Items> CreateItemsAsync(string accessToken, string xeroTenantId, Items items, bool? summarizeErrors = null, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Items
            {
                _Items = items._Items.Select(item =>
                {
                    CheckCode(store, item, null);
                    item.ItemID = Guid.NewGuid();
                    return store.Save(item, "ItemID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the item with the id by the values the given item sets.
        /// </summary>
        public Task<Items> UpdateItemAsync(string accessToken, string xeroTenantId, Guid itemID, Items items, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Item stored = store.Find<Item>("ItemID", itemID);
                Item item = items._Items.Single();
                item.ItemID = itemID;
                CheckCode(store, item, itemID);
                return new Items { _Items = new List<Item> { store.Save(store.Merge(stored, item), "ItemID") } };
            });
        }

        public Task<Contacts> GetContactsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, List<Guid> iDs = null, int? page = null, bool? includeArchived = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Contacts { _Contacts = store.Query<Contact>(where).Where(c => includeArchived == true || c.ContactStatus != Contact.ContactStatusEnum.ARCHIVED).ToList() });
        }

        /// <summary>
        /// Adds the contacts; a name another contact has already is refused.
        /// </summary>
        public Task<Contacts> CreateContactsAsync(string accessToken, string xeroTenantId, Contacts contacts, bool? summarizeErrors = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Contacts
            {
                _Contacts = contacts._Contacts.Select(contact =>
                {
                    CheckName(store, contact, null);
                    contact.ContactID = Guid.NewGuid();
                    contact.ContactStatus = contact.ContactStatus ?? Contact.ContactStatusEnum.ACTIVE;
                    return store.Save(contact, "ContactID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the contact with the id by the values the given contact sets.
        /// </summary>
        public Task<Contacts> UpdateContactAsync(string accessToken, string xeroTenantId, Guid contactID, Contacts contacts)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Contact stored = store.Find<Contact>("ContactID", contactID);
                Contact contact = contacts._Contacts.Single();
                contact.ContactID = contactID;
                CheckName(store, contact, contactID);
                return new Contacts { _Contacts = new List<Contact> { store.Save(store.Merge(stored, contact), "ContactID") } };
            });
        }

        private static void CheckName(TenantStore store, Contact contact, Guid? contactID)
        {
            if (string.IsNullOrEmpty(contact.Name) && contactID == null)
            {
                throw new ApiException(400, "A validation exception occurred: The contact name must be specified.");
            }
            if (!string.IsNullOrEmpty(contact.Name) && store.Query<Contact>("Name == \"" + contact.Name + "\"").Any(c => c.ContactID != contactID))
            {
                throw new ApiException(400, "A validation exception occurred: The contact name " + contact.Name + " is already assigned to another contact. The contact name must be unique across all active contacts.");
            }
        }

        private static void CheckCode(TenantStore store, Item item, Guid? itemID)
        {
            if (string.IsNullOrEmpty(item.Code))
            {
                throw new ApiException(400, "A validation exception occurred: Item Code must not be empty.");
            }
            if (store.Query<Item>("Code == \"" + item.Code + "\"").Any(i => i.ItemID != itemID))
            {
                throw new ApiException(400, "A validation exception occurred: Item code '" + item.Code + "' already exists.");
            }
        }
    }
}
