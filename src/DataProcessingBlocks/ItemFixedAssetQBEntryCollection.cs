/*
 * Typed collection of fixed-asset entries, adding no behavior beyond Collection.
 */
namespace DataProcessingBlocks
{
    #region NameSpaces

    using System.Collections.ObjectModel;

    #endregion

	public class ItemFixedAssetQBEntryCollection : Collection<ItemFixedAssetQBEntry>
	{
        public ItemFixedAssetQBEntryCollection()
		{
		}
    }
}
