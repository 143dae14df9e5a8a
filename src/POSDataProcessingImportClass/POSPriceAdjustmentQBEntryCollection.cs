/*
 * Holds price adjustment entries and finds one by PriceAdjustmentName, returning the first exact
 * match or null.
 */
namespace POSDataProcessingImportClass
{
    public class POSPriceAdjustmentQBEntryCollection : System.Collections.ObjectModel.Collection<POSPriceAdjustmentQBEntry>
    {
        /// <param name="priceAdjustmentName"></param>
        public POSPriceAdjustmentQBEntry FindpriceAdjustmentNameEntry(string priceAdjustmentName)
        {
            foreach (POSPriceAdjustmentQBEntry priceAdjustment in this)
            {
                if (priceAdjustment.PriceAdjustmentName== priceAdjustmentName)
                {
                    return priceAdjustment;
                }
            }
            return null;
        }

 
    }
}
