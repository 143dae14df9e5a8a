/*
 * Holds QuickBooks refund receipts in an ordered collection and finds one by document number.
 */
using Intuit.Ipp.Data;

namespace OnlineDataProcessingsImportClass
{
    public class ImportOnlineRefundReceiptQBEntryCollection : System.Collections.ObjectModel.Collection<RefundReceipt>
    {
        internal RefundReceipt FindRefundReceiptNumberEntry(string docNumber)
        {
            foreach (RefundReceipt refundReceipt in this)
            {
                // Exact, case-sensitive match; with duplicate numbers the earliest added receipt
                // wins.
                if (refundReceipt.DocNumber == docNumber)
                {
                    return refundReceipt;
                }

            }

            // Returned when nothing matches, including an empty collection.
            return null;
        }
    }
}
