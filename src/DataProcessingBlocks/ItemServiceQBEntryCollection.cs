/*
 * Named collection type for service item entries, adding no behavior.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
	public class ItemServiceQBEntryCollection : Collection<ItemServiceQBEntry>
	{
		public ItemServiceQBEntryCollection()
		{
		}
	}
}
