/*
 * Named collection type for subtotal item entries, adding no behavior.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
	public class ItemSubtotalQBEntryCollection : Collection<ItemSubtotalQBEntry>
	{
		public ItemSubtotalQBEntryCollection()
		{
		}
	}
}
