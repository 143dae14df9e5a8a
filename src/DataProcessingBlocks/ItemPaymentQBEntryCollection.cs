/*
 * Typed collection of ItemPaymentQBEntry adding only a public parameterless constructor.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    public class ItemPaymentQBEntryCollection : Collection<ItemPaymentQBEntry>
    {
        public ItemPaymentQBEntryCollection()
        { }

       
    }
}
