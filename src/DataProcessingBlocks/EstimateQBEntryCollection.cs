/*
 * Collection of estimate entries with linear lookups by date, by reference number, or by both,
 * each returning the first match in collection order or null. Dates are compared by calendar day
 * only. The reference-number lookup also updates two static fields shared across all collections.
 */
using System;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class EstimateQBEntryCollection : Collection<EstimateQBEntry>
    {

        /// <summary>
        /// Counts successful reference lookups in a row across all collections; any miss resets it
        /// to 0.
        /// </summary>
        public static int ref_count = 0;
        /// <summary>
        /// Holds the last reference number searched, set before the search whether or not a match
        /// is found.
        /// </summary>
        public static string number = "";
        public EstimateQBEntry FindEstimateEntry(DateTime date)
        {
            foreach (EstimateQBEntry entry in this)
            {
                if (entry.EstimateDate.Date == date.Date)
                {
                    return entry;
                }
            }
            return null;
        }

        public EstimateQBEntry FindEstimateEntry(string refNumber)
        {
            DataProcessingBlocks.EstimateQBEntryCollection.number = refNumber;
            foreach (EstimateQBEntry entry in this)
            {
                if (entry.RefNumber == refNumber)
                {
                    ref_count++;
                    return entry;
                }
            }
            ref_count = 0;
            return null;
        }

        /// <summary>
        /// Both must match; time of day is ignored, so entries dated 10:00 and 18:30 on the
        /// searched day both qualify.
        /// </summary>
        public EstimateQBEntry FindEstimateEntry(DateTime date, string refNumber)
        {
            foreach (EstimateQBEntry entry in this)
            {
                if (entry.RefNumber == refNumber)
                {
                    if (entry.EstimateDate.Date == date.Date)
                    {
                        return entry;
                    }
                }
            }
            return null;
        }
    }
}
