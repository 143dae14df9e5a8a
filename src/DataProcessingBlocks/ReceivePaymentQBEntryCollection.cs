/*
 * Finds one ReceivePaymentQBEntry in an in-memory list by payment date, by reference number, or by
 * both. Each finder walks the entries in insertion order and returns the first match, or null when
 * none matches. Dates are compared by calendar day only.
 */
using System;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class ReceivePaymentQBEntryCollection : Collection<ReceivePaymentQBEntry>
    {
        /// <summary>
        /// Ignores the time of day. For example, 2020-03-01 09:00 matches an entry dated 2020-03-01
        /// 17:30. Entries whose date was never set hold DateTime.MinValue and match only a MinValue
        /// date.
        /// </summary>
        public ReceivePaymentQBEntry FindReceivePaymentEntry(DateTime date)
        {
            foreach (ReceivePaymentQBEntry ReceivePaymentQBEntry in this)
            {
                if (ReceivePaymentQBEntry.ReceivePaymentDate.Date == date.Date)
                {
                    return ReceivePaymentQBEntry;
                }
            }

            return null;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. A null refNumber matches entries whose RefNumber
        /// is null.
        /// </summary>
        public ReceivePaymentQBEntry FindReceivePaymentEntry(string refNumber)
        {
            string strLog = string.Empty;
            strLog = "\r\n------------------------------------- ";
            strLog = strLog + "\r\nSTART  :  FindReceivePaymentEntry_1: RecievePayment Finding Ref No.";
            try
            {
                foreach (ReceivePaymentQBEntry ReceivePaymentQBEntry in this)
                {
                    if (ReceivePaymentQBEntry.RefNumber == refNumber)
                    {
                        return ReceivePaymentQBEntry;
                    }
                }
            }
            catch (Exception ex)
            {
                strLog = "\r\nFindReceivePaymentEntry_2  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
            }
            return null;
        }

        /// <summary>
        /// Both the reference number and the calendar day have to match. Among entries sharing a
        /// RefNumber, the first one on that date is returned.
        /// </summary>
        public ReceivePaymentQBEntry FindReceivePaymentEntry(DateTime date, string refNumber)
        {
            foreach (ReceivePaymentQBEntry ReceivePaymentQBEntry in this)
            {
                if (ReceivePaymentQBEntry.RefNumber== refNumber)
                {
                    if (ReceivePaymentQBEntry.ReceivePaymentDate.Date == date.Date)
                    {
                        return ReceivePaymentQBEntry;
                    }
                }
            }
            return null;
        }

    }
}
