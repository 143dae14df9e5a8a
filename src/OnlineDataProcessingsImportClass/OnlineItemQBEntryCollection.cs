/*
 * Stores ItemClass entries in order and returns the first entry whose Name exactly matches the
 * requested one, or null when none does.
 */
using System.Drawing.Drawing2D;


namespace OnlineDataProcessingsImportClass
{
    public class OnlineItemQBEntryCollection : System.Collections.ObjectModel.Collection<ItemClass>
    {
        public ItemClass FindItemEntry(string Name)
        {
            foreach (ItemClass item in this)
            {
                // String == is ordinal and case-sensitive, so "Widget" will not match "widget"; a
                // null Name matches only items whose Name is null.
                if (item.Name == Name)
                    return item;
            }
            // Also reached when the collection is empty, so callers must check for null.
            return null;
        }
    }
}
