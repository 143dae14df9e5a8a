/*
 * Typed collection of ItemOtherChargeQBEntry adding only a public parameterless constructor.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    public class ItemOtherChargeQBEntryCollection : Collection<ItemOtherChargeQBEntry>
    {
        public ItemOtherChargeQBEntryCollection()
        { }

       
    }
}
