/*
 * Holds CustomerQBEntry objects as a plain list with no added behavior.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class CustomerQBEntryCollection : Collection<CustomerQBEntry>
    {
    }
}
