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
