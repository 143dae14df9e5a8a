/*
 * Holds parsed invoice entries and finds one by invoice calendar day, by reference number, or by
 * both. The reference-number lookup also writes two static fields that every instance shares. It
 * stores the number searched for, and it keeps a counter that grows on each hit and drops to zero
 * on a miss.
 */
using System;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class InVoiceQBEntryCollection : System.Collections.ObjectModel.Collection<InvoiceQBEntry>
    {
        /// <summary>
        /// Goes up by one on each successful reference-number lookup and goes back to 0 when a
        /// lookup finds nothing. For example, three hits in a row leave it at 3, and a miss then
        /// leaves it at 0.
        /// </summary>
        public static int inv_cnt=0;
        public static string inv_number="";
        /// <summary>
        /// Compares only the Date part, so time of day is ignored. Returns the first match, or
        /// null.
        /// </summary>
        public InvoiceQBEntry FindInvoiceEntry(DateTime  date)
        {
            foreach (InvoiceQBEntry Item in this)
            {
                if (Item.InvoiceDate.Date == date.Date)
                {
                    return Item;
                }
            }
            return null;
        }
        public InvoiceQBEntry FindInvoiceEntry(string refNumber)
        {
            string strcreateqb = string.Empty;
            try
            {
                inv_number = refNumber;
                foreach (InvoiceQBEntry Item in this)
                {
                    if (Item.RefNumber == refNumber)
                    {
                        inv_cnt++;
                        return Item;
                    }

                }
              // Runs only after the loop finds no match, so a miss clears the hit counter.
              inv_cnt = 0;
            }
            catch (Exception ex)
            {
                strcreateqb = "\r\nFindInvoiceEntry " + ex.Message;
                CommonUtilities.GetInstance().writeInvoiceErrorLog(strcreateqb);
                return null;
            }
            return null;
        }

        /// <summary>
        /// An entry matches only if both the reference number and the calendar day are equal. The
        /// first such entry wins.
        /// </summary>
        public InvoiceQBEntry FindInvoiceEntry(DateTime date, string refNumber)
        {
            foreach (InvoiceQBEntry Item in this)
            {
                if (Item.RefNumber == refNumber)
                {
                    if (Item.InvoiceDate.Date == date.Date)
                    {
                        return Item;
                    }

                }

            }
            return null;
        }
    }
}
