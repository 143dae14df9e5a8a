using System.Collections.ObjectModel;
using System.Xml.Serialization;
using EDI.Constant;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// This is a collection class of Inventory Site 
    /// </summary>
    public class InventorySiteQBEntryCollection : Collection<InventorySiteQBEntry>
    {
    }
}
