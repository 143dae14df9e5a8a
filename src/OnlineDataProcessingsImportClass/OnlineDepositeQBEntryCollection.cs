/*
 * Holds deposit entries in insertion order and finds one by DocNumber with a linear scan.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Intuit.Ipp.Data;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Exception;
using DataProcessingBlocks;
using OnlineEntities;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineDepositeQBEntryCollection : System.Collections.ObjectModel.Collection<OnlineDepositeQBEntry>
    {
        public OnlineDepositeQBEntry FindDepositeNumberEntry(string docNumber)
        {
            foreach (OnlineDepositeQBEntry item in this)
            {
                // The match is exact and case-sensitive; with duplicates the first wins, and no
                // match returns null.
                if (item.DocNumber == docNumber)
                    return item;
            }
            return null;
        }

    }
}
