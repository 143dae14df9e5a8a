using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The departments read from QuickBooks Point of Sale, one POSDepartmentList per DepartmentRet.
    /// </summary>
    public class POSDepartmentCollection : Collection<POSDepartmentList>
    {
    }
}
