/*
 * Stores online purchase order entries and finds one by document number through a linear scan.
 */
namespace OnlineDataProcessingsImportClass
{
    public class OnlinePurchaseOrderQBEntryCollection:System.Collections.ObjectModel.Collection<OnlinePurchaseOrderEntry>
    {
        public OnlinePurchaseOrderEntry FindPurchaseOrderNumberEntry(string docNumber)
        {
            foreach (OnlinePurchaseOrderEntry entry in this)
            {
                // Case-sensitive ordinal match; the first hit wins, and null is returned when none
                // matches.
                if (entry.DocNumber == docNumber)
                {
                    return entry;
                }
            }

            return null;
        }

    }

}
