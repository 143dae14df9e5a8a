/*
 * Stores bill payments in insertion order and finds one by document number with a linear scan.
 */
namespace OnlineDataProcessingsImportClass
{
    using Intuit.Ipp.Data;
    using System.Collections.ObjectModel;

    public class OnlineBillPaymentQBEntryCollection : Collection<BillPayment>
    {
        public BillPayment FindPamentNumberEntry(string docNumber)
        {
            foreach (BillPayment cEntry in this)
            {
                // Exact, case-sensitive match; the first wins on duplicates, a null number matches
                // a null DocNumber, and null is returned when nothing matches.
                if ((cEntry.DocNumber == docNumber))
                {
                    return cEntry;
                }
            }
            return null;
        }
    }
}
