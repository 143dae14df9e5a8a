using System.Collections.ObjectModel;
using System.Xml.Serialization;
using EDI.Constant;
using QuickBookEntities;
using Intuit.Ipp.Data;
using Intuit.Ipp.Core;
using Intuit.Ipp.Exception;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using Intuit.Ipp.Utility;
using Intuit.Ipp.LinqExtender;
using Intuit.Ipp.DataService;

namespace DataProcessingBlocks
{
    /// <summary>
    /// This is a collection class of Inventory Site 
    /// </summary>
    public class InventorySiteQBEntryCollection : Collection<InventorySiteQBEntry>
    {
    }
}
