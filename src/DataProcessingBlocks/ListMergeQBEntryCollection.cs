namespace DataProcessingBlocks
{
    /// <summary>
    /// Represents a list of <see cref="ListMergeQBEntry"/> objects in QuickBooks.
    /// </summary>
    public class ListMergeQBEntryCollection : System.Collections.ObjectModel.Collection<ListMergeQBEntry>
    { }
}
