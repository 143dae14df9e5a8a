/*
 * A typed list of XeroTimesheetsEntry items with no behavior beyond Collection<T>.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class XeroTimesheetsEntryCollection : Collection<XeroTimesheetsEntry>
    {
        public XeroTimesheetsEntryCollection()
        { }
    }
}
