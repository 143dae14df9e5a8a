/*
 * Typed list of BuildAssemblyQBEntry objects with no behavior beyond Collection<T>.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class BuildAssemblyQBEntryCollection : Collection<BuildAssemblyQBEntry>
    {
    }
}
