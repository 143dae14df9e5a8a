/*
 * Plain data classes for the address, ship-to, card, contact and note blocks. Their properties are
 * all strings with automatic getters and setters, and no values are checked.
 */
namespace QuickBookEntities
{
    /// <summary>
    /// The address block of qbXML; the derived types name the element it is sent as.
    /// </summary>
    public class BaseAddress
    {
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Addr3 { get; set; }
        public string Addr4 { get; set; }
        public string Addr5 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Note { get; set; }
    }

    public class BillAddress : BaseAddress
    {
    }

    public class ShipAddress : BaseAddress
    {
    }

    /// <summary>
    /// One of a customer's ship-to addresses; Name comes first in qbXML.
    /// </summary>
    public class ShipToAddress
    {
        public string Name { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Addr3 { get; set; }
        public string Addr4 { get; set; }
        public string Addr5 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// DefaultShipTo is a string, not a bool, so whatever text is set is carried through as it
        /// is.
        /// </summary>
        public string DefaultShipTo { get; set; }
    }

    public class CreditCardInfo
    {
        /// <summary>
        /// The card fields are all strings; the month and year are neither parsed nor range-checked
        /// here.
        /// </summary>
        public string CreditCardNumber { get; set; }
        public string ExpirationMonth { get; set; }
        public string ExpirationYear { get; set; }
        public string NameOnCard { get; set; }
        public string CreditCardAddress { get; set; }
        public string CreditCardPostalCode { get; set; }
    }

    public class AdditionalContactRef
    {
        public string ContactName { get; set; }
        public string ContactValue { get; set; }
    }

    public class AdditionalNotes
    {
        public AdditionalNotes() { }

        public AdditionalNotes(string note)
        {
            // Only the exact empty string is skipped. A null argument still leaves Note null, and
            // whitespace such as " " is stored, so new AdditionalNotes("") and new
            // AdditionalNotes() both end with Note null.
            if (note != string.Empty)
            {
                Note = note;
            }
        }

        public string Note { get; set; }
    }
}
