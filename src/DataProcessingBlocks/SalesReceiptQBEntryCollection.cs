/*
 * Stores sales receipt entries and finds the first one that matches a date's calendar day, a
 * RefNumber, or both, returning null when nothing matches. The RefNumber lookup also updates two
 * static fields that every instance shares.
 */
using System;
using System.Collections.ObjectModel;
using DataProcessingBlocks;

namespace DataProcessingBlocks
{
    public class SalesReceiptQBEntryCollection : Collection<SalesReceiptQBEntry>
    {
        /// <summary>
        /// Counts successive RefNumber lookups that found a match. Three hits in a row give 3, and
        /// any miss resets it to 0.
        /// </summary>
        public static int salesreceipt_cnt = 0;
        public static string salesreceipt_number = "";
        public SalesReceiptQBEntry FindSalesReceiptEntry(DateTime date)
        {
            foreach (SalesReceiptQBEntry oSRentry in this)
            {
                if (oSRentry.SalesReceiptDate.Date == date.Date)
                    return oSRentry;
            }
            return null;
        }
        public SalesReceiptQBEntry FindSalesReceiptEntry(string refNumber)
        {
            // Set before the search, so it holds the last number asked for even when nothing is
            // found.
            SalesReceiptQBEntryCollection.salesreceipt_number = refNumber;
            foreach (SalesReceiptQBEntry oSRentry in this)
            {
                if (oSRentry.RefNumber == refNumber)
                {
                    SalesReceiptQBEntryCollection.salesreceipt_cnt++;
                    return oSRentry;
                }
            }
            SalesReceiptQBEntryCollection.salesreceipt_cnt = 0;
            return null;
        }
        public SalesReceiptQBEntry FindSalesReceiptEntry(DateTime date, string refNumber)
        {
            foreach (SalesReceiptQBEntry oSRentry in this)
            {
                if (oSRentry.RefNumber == refNumber)
                {
                    if (oSRentry.SalesReceiptDate.Date == date.Date)
                    {
                        return oSRentry;
                    }
                }
            }
            return null;
        }
    }
}
