/*
 * Keeps recurring entries in insertion order and looks one up by document number with a linear
 * scan.
 */
using System.Collections.ObjectModel;

using DataProcessingBlocks;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineRecurringQBEntryCollection : Collection<OnlineRecurringQBEntry>
    {
        public OnlineRecurringQBEntry FindInvoiceNumberEntry(string docNumber)
        {
            // The earliest-added match wins when numbers repeat; no match or an empty collection
            // gives null.
            foreach (OnlineRecurringQBEntry entry in this)
            {
                if (entry.DocNumber == docNumber)
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
