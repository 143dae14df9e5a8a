using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The departments read from QuickBooks Point of Sale, one POSDepartmentList per DepartmentRet.
    /// </summary>
    public class POSDepartmentCollection : Collection<POSDepartmentList>
    {
        /// <summary>
        /// Loads all departments.
        /// </summary>
        public Collection<POSDepartmentList> PopulateDepartmentList(string QBFileName)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("DepartmentQueryRq", QBFileName), "DepartmentRet");
        }

        /// <summary>
        /// Loads the departments modified in the period.
        /// </summary>
        public Collection<POSDepartmentList> PopulateDepartmentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("DepartmentQueryRq", QBFileName, FromDate, ToDate), "DepartmentRet");
        }
    }
}
