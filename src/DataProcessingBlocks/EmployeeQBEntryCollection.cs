/*
 * A plain list of EmployeeQBEntry objects that adds nothing to Collection<T> behavior.
 */
using System.Xml.Serialization;

using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    public class EmployeeQBEntryCollection : Collection<EmployeeQBEntry>
    {
        public EmployeeQBEntryCollection()
        {
        }
    }
}
