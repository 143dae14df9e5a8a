using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// The time entries read from QuickBooks Point of Sale, one POSTimeEntryList per TimeEntryRet.
    /// </summary>
    public class POSTimeEntryCollection : Collection<POSTimeEntryList>
    {
        /// <summary>
        /// Loads all time entries.
        /// </summary>
        public Collection<POSTimeEntryList> PopulateTimeEntryList(string QBFileName)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("TimeEntryQueryRq", QBFileName), "TimeEntryRet");
        }

        /// <summary>
        /// Loads the time entries clocked in during the period.
        /// </summary>
        public Collection<POSTimeEntryList> PopulateTimeEntryList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("TimeEntryQueryRq", QBFileName, FromDate, ToDate), "TimeEntryRet");
        }
    }
}
