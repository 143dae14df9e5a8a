/*
 * Keeps statement charge entries in insertion order and finds one by a linear scan: by the
 * calendar day of EstimateDate, by exact RefNumber, or by both. Each lookup returns the first
 * match, or null when nothing matches, and the time of day is ignored on both sides.
 */
using System;
using System.Collections.ObjectModel;
using DataProcessingBlocks;

namespace DataProcessingBlocks
{
    public class ChargeQBEntryCollection : Collection<StatementChargesQBEntry>
    {
        public StatementChargesQBEntry FindChargeEntry(DateTime date)
        {
            foreach (StatementChargesQBEntry oSRentry in this)
            {
                if (oSRentry.EstimateDate.Date == date.Date)
                    return oSRentry;
            }
            return null;
        }
        public StatementChargesQBEntry FindChargeEntry(string refNumber)
        {
            foreach (StatementChargesQBEntry oSRentry in this)
            {
                if (oSRentry.RefNumber == refNumber)
                    return oSRentry;
            }
            return null;
        }
        public StatementChargesQBEntry FindChargeEntry(DateTime date, string refNumber)
        {
            foreach (StatementChargesQBEntry oSRentry in this)
            {
                if (oSRentry.RefNumber == refNumber)
                {
                    // Both tests must hold. For example, an entry with RefNumber "1001" is still
                    // skipped if its EstimateDate falls on a different day.
                    if (oSRentry.EstimateDate.Date == date.Date)
                        return oSRentry;
                }
            }
            return null;
        }
    }
}
