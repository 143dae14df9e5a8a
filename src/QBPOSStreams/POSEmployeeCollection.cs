using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The employees read from QuickBooks Point of Sale, one POSEmployeeList per EmployeeRet.
    /// </summary>
    public class POSEmployeeCollection : Collection<POSEmployeeList>
    {
        /// <summary>
        /// Loads all employees.
        /// </summary>
        public Collection<POSEmployeeList> PopulateEmployeeList(string QBFileName)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("EmployeeQueryRq", QBFileName), "EmployeeRet");
        }

        /// <summary>
        /// Loads the employees modified in the period.
        /// </summary>
        public Collection<POSEmployeeList> PopulateEmployeeList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("EmployeeQueryRq", QBFileName, FromDate, ToDate), "EmployeeRet");
        }
    }
}
