/*
 * Holds exchange-rate entries and finds one by its source currency code.
 */
namespace OnlineDataProcessingsImportClass
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// A collection class exposing an IEnumerator.
    /// </summary>
    public class OnlineExchangeRateQBEntryCollection : Collection<OnlineExchangeRateQBEntry>
    {
        /// <summary>
        /// Returns the first entry in insertion order whose SourceCurrencyCode equals Name exactly
        /// (case-sensitive), or null if none does.
        /// </summary>
        public OnlineExchangeRateQBEntry FindItemEntry(string Name)
        {
            foreach (OnlineExchangeRateQBEntry itemEntry in this)
            {
                if (itemEntry.SourceCurrencyCode == Name)
                {
                    return itemEntry;
                }
            }
            return null;
        }
    }
}
