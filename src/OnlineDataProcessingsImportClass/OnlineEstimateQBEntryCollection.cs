/*
 * Holds estimate entries in an ordered collection and looks one up by document number.
 */
namespace OnlineDataProcessingsImportClass
{
    // //A collection class exposing an IEnumerator.
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using DataProcessingBlocks;


    public class OnlineEstimateQBEntryCollection : Collection<OnlineEstimateQBEntry>
    {
        /// <summary>
        /// Scans in insertion order and returns the first entry whose DocNumber equals docNumber
        /// under case-sensitive string equality, or null when none matches or the collection is
        /// empty; a null docNumber matches an entry whose DocNumber is null.
        /// </summary>
        public OnlineEstimateQBEntry FindEstimateNumberEntry(string docNumber)
        {
            foreach (OnlineEstimateQBEntry estimateQBEntry in this)
            {
                if (estimateQBEntry.DocNumber == docNumber)
                {
                    return estimateQBEntry;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns this same collection without reading either argument or changing its contents.
        /// </summary>
        public Collection<OnlineEstimateQBEntry> PopulateEstimateEntryList(string QBOFileName, string docNumber)
        {
            return this;
        }
    }
}
