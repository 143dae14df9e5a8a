/*
 * Holds Bill objects and finds the first one whose DocNumber equals a given number by exact,
 * case-sensitive comparison, returning null when none matches.
 */
using System.Collections.ObjectModel;

using Intuit.Ipp.Data;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Exception;

using DataProcessingBlocks;

namespace OnlineDataProcessingsImportClass
{
    //Multi Biil
    public class OnlineBillQBEntryCollection : Collection<Bill>
    {
        public Bill FindBillNumberEntry(string docNumber)
        {
            foreach (Bill searchBillEntry in this)
            {
                if (searchBillEntry.DocNumber == docNumber)
                {
                    return searchBillEntry;
                }
            }

            return null;
        }


    }
}
