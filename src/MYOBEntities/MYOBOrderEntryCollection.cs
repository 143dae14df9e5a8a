
namespace MYOBEntities
{
    /// <summary>
    /// This class holds order entry details
    /// </summary>
    public class MYOBOrderEntryCollection : System.Collections.ObjectModel.Collection<MYOBOrderEntry>
    {
        /// <summary>
        /// Finds Item based on the Invoice Number
        /// </summary>
        /// <param name="invoiceNumber">Invoice Number</param>
        /// <returns>MYOBOrderEntry</returns>
        public MYOBOrderEntry FindMYOBOrderEntry(string invoiceNumber)
        {
            // Linear scan in collection order; the first entry whose number matches wins, so
            // duplicates after it are never returned.
            foreach (MYOBOrderEntry orderEntry in this)
            {
                // Exact, case-sensitive string comparison with no trimming; a null argument
                // matches an entry whose InvoiceNumber is null.
                if (orderEntry.InvoiceNumber == invoiceNumber)
                    return orderEntry;
            }
            // Null means no entry matched, and also comes back from an empty collection.
            return null;
        }
    }
}
