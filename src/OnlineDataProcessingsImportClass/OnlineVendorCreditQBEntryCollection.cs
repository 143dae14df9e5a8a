/*
 * A list of vendor credit entries with one lookup: it returns the first entry whose DocNumber
 * matches, or null when none does.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
using System.Collections.ObjectModel;


namespace OnlineDataProcessingsImportClass
{
    public class OnlineVendorCreditQBEntryCollection : System.Collections.ObjectModel.Collection<OnlineVendorCreditQBEntry>
    {

        public OnlineVendorCreditQBEntry FindVendorCreditNumberEntry(string docNumber)
        {
            foreach (OnlineVendorCreditQBEntry lineItems in this)
            {
                // String == compares ordinally and case-sensitively, so "VC-1" does not match
                // "vc-1", and a null docNumber matches an entry whose DocNumber is null.
                if (lineItems.DocNumber == docNumber)
                {
                    return lineItems;
                }
            }
            return null;
        }
    }
}
