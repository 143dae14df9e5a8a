/*
 * Holds price discount entries and finds one by PriceDiscountName, returning the first exact,
 * case-sensitive match, or null when none matches.
 */
namespace POSDataProcessingImportClass
{
    public class POSPriceDiscountQBEntryCollection : System.Collections.ObjectModel.Collection<POSPriceDiscountQBEntry>
    {
        /// <param name="priceDiscount"></param>
        public POSPriceDiscountQBEntry FindpriceDiscountNameEntry(string priceDiscount)
        {
            foreach (POSPriceDiscountQBEntry discountEntry in this)
            {
                if (discountEntry.PriceDiscountName == priceDiscount)
                {
                    return discountEntry;
                }
            }
            return null;
        }

 
    }
}
