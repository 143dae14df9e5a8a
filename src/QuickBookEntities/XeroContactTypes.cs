namespace QuickBookEntities
{
    #region Xero contact parts
    /// <summary>
    /// One address of a Xero contact, as the contact import reads it from a row.
    /// </summary>
    public class Addresses
    {
        public string AddressType { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Addr3 { get; set; }
        public string Addr4 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string AttentionTo { get; set; }
    }

    /// <summary>
    /// One phone of a Xero contact, as the contact import reads it from a row.
    /// </summary>
    public class Phones
    {
        public string PhoneType { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneAreaCode { get; set; }
        public string PhoneCountryCode { get; set; }
    }
    #endregion
}
