/*
 * Holds a list of entries and finds the first one matching a bill date, a reference number or
 * both, returning null when none match. Each lookup is a linear scan in insertion order, and dates
 * are compared without their time of day.
 */
using System;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class BillPaymentCheckQBEntryCollection : Collection<BillPaymentCheckQBEntry>
    {
        public BillPaymentCheckQBEntry FindBillPaymentCheckQBEntry(DateTime date)
        {
            foreach (BillPaymentCheckQBEntry qbEntry in this)
            {
                // Only the Date parts are compared, so entries at 09:00 and 17:30 on the same day
                // both match that day.
                if (qbEntry.BillDate.Date == date.Date)
                    return qbEntry;
            }
            return null;
        }

        public BillPaymentCheckQBEntry FindBillPaymentCheckQBEntry(string refNumber)
        {
            foreach (BillPaymentCheckQBEntry qbEntry in this)
            {
                // Ordinal string equality: case matters, and a null refNumber matches an entry
                // whose RefNumber is null.
                if (qbEntry.RefNumber == refNumber)
                    return qbEntry;
            }
            return null;
        }

        public BillPaymentCheckQBEntry FindBillPaymentCheckQBEntry(DateTime date, string refNumber)
        {
            foreach (BillPaymentCheckQBEntry qbEntry in this)
            {
                if (qbEntry.RefNumber == refNumber)
                {
                    // Both must match; a matching reference number with a different day is
                    // skipped.
                    if (qbEntry.BillDate.Date == date.Date)
                        return qbEntry;
                }
            }
            return null;
        }
    }
}
