/*
 * Typed list of ClassQBEntry objects with no behavior beyond Collection<T>.
 */
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class ClassQBEntryCollection : Collection<ClassQBEntry>
    {
    }
}
