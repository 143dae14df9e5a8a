/*
 * Holds item group entries searchable by name: FindItemGroupEntry returns the first entry whose
 * Name exactly equals the given string, or null.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class ItemGroupQBEntryCollection : Collection<ItemGroupQBEntry>
    {
        public ItemGroupQBEntry FindItemGroupEntry(string name)
        {
            foreach (ItemGroupQBEntry source  in this)
            {
                if (source.Name == name)
                {
                    return source;
                }
            }
            return null;
        }
    }
}
