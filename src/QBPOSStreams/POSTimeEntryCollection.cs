using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The time entries read from QuickBooks Point of Sale, one POSTimeEntryList per TimeEntryRet.
    /// </summary>
    public class POSTimeEntryCollection : Collection<POSTimeEntryList>
    {
    }
}
