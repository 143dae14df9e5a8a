using Intuit.Ipp.Data;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineInvoiceQBEntryCollection : System.Collections.ObjectModel.Collection<OnlineInvoiceQBEntry>
    {
        /// <summary>
        /// Is used to find Invoice Entry in a Collection assiciated with invoice number
        /// </summary>
        /// <param name="docNumber"> invoice Number to search</param>
        public OnlineInvoiceQBEntry FindInvoiceNumberEntry(string docNumber)
        {
            foreach (OnlineInvoiceQBEntry entry in Items)
            {
                // Ordinal string equality, case-sensitive; a null docNumber matches only entries
                // whose DocNumber is null.
                if (entry.DocNumber == docNumber)
                {
                    // With duplicate numbers, the earliest added entry wins.
                    return entry;
                }
            }
            // Null means no match.
            return null;
        }
    }
}
