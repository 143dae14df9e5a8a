/*
 * Holds several POSDataExtQBEntry records as one typed list, adding no members.
 */
using System.Collections.ObjectModel;

namespace POSDataProcessingImportClass
{
    public class POSDataExtQBEntryCollection : Collection<POSDataExtQBEntry>
    {

    }
}
