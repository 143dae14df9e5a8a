using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The employees read from QuickBooks Point of Sale, one POSEmployeeList per EmployeeRet.
    /// </summary>
    public class POSEmployeeCollection : Collection<POSEmployeeList>
    {
    }
}
