/*
 * Holds purchase entries in insertion order and finds one by document number with a linear scan.
 */
namespace OnlineDataProcessingsImportClass
{
    using DataProcessingBlocks;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;

    public class OnlinePurchaseQBEntryCollection : Collection<OnlinePurchaseQBEntry>
    {
        public OnlinePurchaseQBEntry FindPurchaseNumberEntry(string docNumber)
        {
            foreach (OnlinePurchaseQBEntry entry in this)
            {
                // String equality here is ordinal and case-sensitive, and the first matching entry
                // wins if numbers repeat.
                if (entry.DocNumber == docNumber)
                {
                    return entry;
                }
            }
            // Null means no entry matched.
            return null;
        }
    }
}
