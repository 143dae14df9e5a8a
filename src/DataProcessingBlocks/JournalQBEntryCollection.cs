/*
 * Holds journal entries and finds one by calendar date, by reference number, or by both. Each
 * lookup scans the collection in insertion order and returns the first match, or null when nothing
 * matches.
 */
using System;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Represents a list of <see cref="JournalQBEntry"/> objects in QuickBooks.
    /// </summary>   
    public class JournalQBEntryCollection : System.Collections.ObjectModel.Collection<JournalQBEntry>
    {

        /// <summary>
        /// Compares only the Date parts, so the time of day is ignored: an entry stamped 3 PM
        /// matches a query for 9 AM on the same day.
        /// </summary>
        public JournalQBEntry FindJournalEntry(System.DateTime date)
        {
            foreach (JournalQBEntry journalQBEntry in this)
            {
                if (journalQBEntry.JournalDate.Date == date.Date)
                {
                    return journalQBEntry;
                }
            }
            return null;
        }

        /// <summary>
        /// String == is an exact, case-sensitive comparison, so "ref1" does not match "REF1", and a
        /// null refNumber matches only entries whose RefNumber is null.
        /// </summary>
        public JournalQBEntry FindJournalEntry(string refNumber)
        {
            foreach (JournalQBEntry journalQBEntry in this)
            {
                if (journalQBEntry.RefNumber == refNumber)
                {
                    return journalQBEntry;
                }
            }
            return null;
        }

        public JournalQBEntry FindJournalEntry(System.DateTime date, string refNumber)
        {
            foreach (JournalQBEntry journalQBEntry in this)
            {
                if (journalQBEntry.RefNumber == refNumber)
                {
                    if (journalQBEntry.JournalDate.Date == date.Date)
                    {
                        return journalQBEntry;
                    }
                }
            }
            return null;
        }
    }

}
