/*
 * Holds one vehicle mileage record as a flat set of settable properties, each reading and writing
 * its own protected field with no checks or conversion. Every value is kept as a string in the
 * form it was stored: amounts, rates, odometer readings, miles and dates alike. Any parsing,
 * rounding or arithmetic is therefore left to the code that uses the record.
 */
namespace Streams
{
    /// <summary>
    /// One VehicleMileageRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class VehicleMileageList
    {
        #region Private Members
        /// <summary>
        /// Amounts and rates are separate strings, so no relation such as amount equals rate times
        /// miles is kept here; a caller that needs one must parse the values and compute it itself.
        /// </summary>
        protected string m_BillableAmount;
        protected string m_BillableRate;
        protected string m_BillableStatus;
        protected string m_ClassRefFullName;
        protected string m_CustomerRefFullName;
        protected string m_ItemRefFullName;
        protected string m_Notes;
        /// <summary>
        /// The odometer readings and TotalMiles are set independently. Nothing here derives one
        /// from the others or checks that the end reading is not below the start, so they stay
        /// consistent only if the caller sets them that way.
        /// </summary>
        protected string m_OdometerEnd;
        protected string m_OdometerStart;
        protected string m_StandardMileageRate;
        protected string m_StandardMileageTotalAmount;
        /// <summary>
        /// TimeCreated and TimeModified are text as well; comparing them as strings gives
        /// chronological order only if every value uses the same fixed-width format.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TotalMiles;
        /// <summary>
        /// The trip start and end dates are independent strings with no required pairing, so either
        /// one may be null when it was never set.
        /// </summary>
        protected string m_TripEndDate;
        protected string m_TripStartDate;
        protected string m_TxnID;
        protected string m_VehicleRefFullName;
        #endregion

        #region Properties
        public string BillableAmount
        {
            get { return m_BillableAmount; }
            set { m_BillableAmount = value; }
        }

        public string BillableRate
        {
            get { return m_BillableRate; }
            set { m_BillableRate = value; }
        }

        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }

        public string ClassRefFullName
        {
            get { return m_ClassRefFullName; }
            set { m_ClassRefFullName = value; }
        }

        public string CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public string ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            set { m_ItemRefFullName = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string OdometerEnd
        {
            get { return m_OdometerEnd; }
            set { m_OdometerEnd = value; }
        }

        public string OdometerStart
        {
            get { return m_OdometerStart; }
            set { m_OdometerStart = value; }
        }

        public string StandardMileageRate
        {
            get { return m_StandardMileageRate; }
            set { m_StandardMileageRate = value; }
        }

        public string StandardMileageTotalAmount
        {
            get { return m_StandardMileageTotalAmount; }
            set { m_StandardMileageTotalAmount = value; }
        }

        public string TimeCreated
        {
            get { return m_TimeCreated; }
            set { m_TimeCreated = value; }
        }

        public string TimeModified
        {
            get { return m_TimeModified; }
            set { m_TimeModified = value; }
        }

        public string TotalMiles
        {
            get { return m_TotalMiles; }
            set { m_TotalMiles = value; }
        }

        public string TripEndDate
        {
            get { return m_TripEndDate; }
            set { m_TripEndDate = value; }
        }

        public string TripStartDate
        {
            get { return m_TripStartDate; }
            set { m_TripStartDate = value; }
        }

        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        public string VehicleRefFullName
        {
            get { return m_VehicleRefFullName; }
            set { m_VehicleRefFullName = value; }
        }
        #endregion
    }
}
