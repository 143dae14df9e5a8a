/*
 * Looks up credit memo entries in the list by date, by reference number, or by both, returning the
 * first match or null. The reference-number lookup also updates two static fields shared by every
 * instance: it records the last number searched and counts hits since the last miss.
 */
using System;
using System.Collections.ObjectModel; 

namespace DataProcessingBlocks
{
    public class CreditMemoQBEntryCollection : Collection<CreditMemoQBEntry>
    {
        /// <summary>
        /// Incremented on each successful FindCreditMemoEntry(string) call and reset to 0 on a
        /// failed one. Example: hit, hit leaves 2; hit, hit, miss leaves 0.
        /// </summary>
        public static int creditmemo_cnt = 0;
        public static string creditmemo_number = "";

        public CreditMemoQBEntry FindCreditMemoEntry(DateTime date)
        {
            foreach (CreditMemoQBEntry entry in this)
            {
                // Only the Date part is compared, so an entry on the same day at any time matches;
                // the first one in list order is returned.
                if (entry.CreditMemoDate.Date == date.Date ) return entry;
            }
            return null;
        }

        public CreditMemoQBEntry FindCreditMemoEntry(string refNumber)
        {
            creditmemo_number=refNumber;
            foreach (CreditMemoQBEntry entry in this)
            {
                if (entry.RefNumber == refNumber) { creditmemo_cnt++; 
                    return entry; }
            }
            creditmemo_cnt = 0;
            return null;
        }

        public CreditMemoQBEntry FindCreditMemoEntry(DateTime date, string refNumber)
        {
            foreach (CreditMemoQBEntry entry in this)
            {
                // Both the exact, case-sensitive reference number and the calendar day must match.
                if (entry.RefNumber == refNumber )
                    if (entry.CreditMemoDate.Date == date.Date)
                        return entry;
            }
            return null;
        }
    }
}
