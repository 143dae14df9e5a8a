// Replacement for the model types of Xero.NetStandard.OAuth2 (the Xero SDK is not served here):
// only the types and members the program calls.
using System;
using System.Collections.Generic;

namespace Xero.NetStandard.OAuth2.Model.Accounting
{
    /// <summary>
    /// Prices and account of the purchase or sales side of an item.
    /// </summary>
    public class Purchase
    {
        public decimal? UnitPrice { get; set; }
        public string AccountCode { get; set; }
    }

    /// <summary>
    /// A reason Xero refused a record.
    /// </summary>
    public class ValidationError
    {
        public string Message { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }

    /// <summary>
    /// An inventory or service item; its Code is unique in an organisation.
    /// </summary>
    public class Item
    {
        public Guid? ItemID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public Purchase PurchaseDetails { get; set; }
        public Purchase SalesDetails { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
    }

    public class Items
    {
        public List<Item> _Items { get; set; }
    }

    /// <summary>
    /// The organisation (tenant) a connection reaches.
    /// </summary>
    public class Organisation
    {
        public enum VersionEnum
        {
            AU,
            NZ,
            GLOBAL,
            UK,
            US
        }

        public Guid? OrganisationID { get; set; }
        public string Name { get; set; }
        public VersionEnum? Version { get; set; }
    }

    public class Organisations
    {
        public List<Organisation> _Organisations { get; set; }
    }
}

namespace Xero.NetStandard.OAuth2.Model.Accounting
{
    public class Address
    {
        public enum AddressTypeEnum
        {
            POBOX,
            STREET,
            DELIVERY
        }

        public AddressTypeEnum? AddressType { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string AttentionTo { get; set; }
    }

    public class Phone
    {
        public enum PhoneTypeEnum
        {
            DEFAULT,
            DDI,
            MOBILE,
            FAX,
            OFFICE
        }

        public PhoneTypeEnum? PhoneType { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneAreaCode { get; set; }
        public string PhoneCountryCode { get; set; }
    }

    /// <summary>
    /// A customer or supplier; its Name is unique in an organisation.
    /// </summary>
    public class Contact
    {
        public enum ContactStatusEnum
        {
            ACTIVE,
            ARCHIVED,
            GDPRREQUEST
        }

        public Guid? ContactID { get; set; }
        public ContactStatusEnum? ContactStatus { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string SkypeUserName { get; set; }
        public string BankAccountDetails { get; set; }
        public string TaxNumber { get; set; }
        public string AccountsReceivableTaxType { get; set; }
        public string AccountsPayableTaxType { get; set; }
        public List<Address> Addresses { get; set; }
        public List<Phone> Phones { get; set; }
        public bool? IsSupplier { get; set; }
        public bool? IsCustomer { get; set; }
        public string DefaultCurrency { get; set; }
    }

    public class Contacts
    {
        public List<Contact> _Contacts { get; set; }
    }
}

// The older Xero API SDK's enums that the contact import reads names from.
namespace Xero.Api.Core.Model.Status
{
    public enum ContactStatus
    {
        Active,
        Archived,
        GdprRequest
    }
}

namespace Xero.Api.Core.Model.Types
{
    public enum AddressType
    {
        PoBox,
        Street,
        Delivery
    }

    public enum PhoneType
    {
        Default,
        Ddi,
        Mobile,
        Fax,
        Office
    }
}
