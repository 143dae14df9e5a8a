/*
 * Holds the fields of one employee record as a plain data object: each property reads and writes
 * its protected field directly, with no checks, conversion or events. Every scalar is a string
 * except Rate, a nullable decimal, so dates, flags and hour counts must be parsed by whatever code
 * uses them. The constructor sizes three arrays, and the custom-field pair
 * DataExtName/DataExtValue is matched by index. The getters return the arrays themselves, so code
 * that fills them by position changes this object's state directly.
 */
namespace Streams
{
    /// <summary>
    /// One EmployeeRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class EmployeeList
    {
        #region Private Members
        /// <summary>
        /// The fields are protected, so a subclass can read and write them without going through
        /// the properties. Every string field starts null until something assigns it, so null means
        /// not set rather than empty.
        /// </summary>
        protected string m_AccountNumber;
        protected string m_Addr1;
        protected string m_Addr2;
        protected string m_AltPhone;
        protected string m_BillingRateFullName;
        protected string m_BirthDate;
        protected string m_City;
        protected string m_ClassFullName;
        protected string m_ClearEarnings;
        /// <summary>
        /// DataExtName and DataExtValue are parallel: the name at index i belongs with the value at
        /// index i, so both must be written at the same position.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_Email;
        protected string m_EmployeeType;
        protected string m_ExternalGUID;
        protected string m_Fax;
        protected string m_FirstName;
        protected string m_Gender;
        protected string m_HiredDate;
        protected string m_IsActive;
        protected string m_IsUsingTimeDataToCreatePaychecks;
        protected string m_LastName;
        /// <summary>
        /// ListID is an array here, so a caller that wants this employee's own identifier reads
        /// ListID[0].
        /// </summary>
        protected string[] m_ListID;
        protected string m_MiddleName;
        protected string m_Mobile;
        protected string m_Name;
        protected string m_Notes;
        protected string m_OwnerID;
        protected string m_Pager;
        protected string m_PagerPin;
        protected string m_PayPeriod;
        protected string m_PayrollItemWageFullName;
        protected string m_Phone;
        protected string m_PostalCode;
        protected string m_PrintAs;
        /// <summary>
        /// Rate is the only numeric field. Null means no rate was set, which differs from a rate of
        /// 0.
        /// </summary>
        protected decimal? m_Rate;
        protected string m_ReleasedDate;
        protected string m_SSN;
        protected string m_Salutation;
        protected string m_SickAccrualPeriod;
        protected string m_SickAccrualStartDate;
        protected string m_SickHoursAccrued;
        protected string m_SickHoursAvailable;
        protected string m_SickHoursUsed;
        protected string m_SickIsResettingHoursEachNewYear;
        protected string m_SickMaximumHours;
        protected string m_State;
        protected string m_UseTimeDataToCreatePaychecks;
        protected string m_VacationAccrualPeriod;
        protected string m_VacationAccrualStartDate;
        protected string m_VacationHoursAccrued;
        protected string m_VacationHoursAvailable;
        protected string m_VacationHoursUsed;
        protected string m_VacationIsResettingHoursEachNewYear;
        protected string m_VacationMaximumHours;
        #endregion

        #region Constructor
        /// <summary>
        /// The table builder reads the first 200 places of ListID (the record's own ListID is the first),
        /// and the reader writes the custom fields by position without sizing the arrays: room for 100.
        /// </summary>
        public EmployeeList()
        {
            // Places 0 to 199 are usable. Writing index 200 or beyond throws
            // IndexOutOfRangeException, and places never written stay null.
            m_ListID = new string[200];
            // Both custom-field arrays get the same length, 100, so any index that is valid for a
            // name is also valid for its value.
            m_DataExtName = new string[100];
            m_DataExtValue = new string[100];
        }
        #endregion

        #region Properties
        /// <summary>
        /// AccountNumber and the other string properties store exactly what they are given,
        /// including null and empty strings, with no trimming or validation.
        /// </summary>
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }

        public string Addr1
        {
            get { return m_Addr1; }
            set { m_Addr1 = value; }
        }

        public string Addr2
        {
            get { return m_Addr2; }
            set { m_Addr2 = value; }
        }

        public string AltPhone
        {
            get { return m_AltPhone; }
            set { m_AltPhone = value; }
        }

        public string BillingRateFullName
        {
            get { return m_BillingRateFullName; }
            set { m_BillingRateFullName = value; }
        }

        /// <summary>
        /// BirthDate is held as text, with no date parsing or format check here. The same holds for
        /// HiredDate, ReleasedDate and the accrual start dates.
        /// </summary>
        public string BirthDate
        {
            get { return m_BirthDate; }
            set { m_BirthDate = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string ClassFullName
        {
            get { return m_ClassFullName; }
            set { m_ClassFullName = value; }
        }

        public string ClearEarnings
        {
            get { return m_ClearEarnings; }
            set { m_ClearEarnings = value; }
        }

        /// <summary>
        /// The getter returns the array itself, not a copy, so writing DataExtName[i] changes this
        /// object. The setter swaps in a new array; if that array is shorter than 100, later writes
        /// by position past its end throw.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        /// <summary>
        /// Replacing only one of the two custom-field arrays can leave them with different lengths,
        /// which breaks the index pairing with DataExtName.
        /// </summary>
        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        public string EmployeeType
        {
            get { return m_EmployeeType; }
            set { m_EmployeeType = value; }
        }

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string Gender
        {
            get { return m_Gender; }
            set { m_Gender = value; }
        }

        public string HiredDate
        {
            get { return m_HiredDate; }
            set { m_HiredDate = value; }
        }

        /// <summary>
        /// IsActive is a string, not a bool, so callers compare its text. A null value means it was
        /// never set.
        /// </summary>
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string IsUsingTimeDataToCreatePaychecks
        {
            get { return m_IsUsingTimeDataToCreatePaychecks; }
            set { m_IsUsingTimeDataToCreatePaychecks = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        /// <summary>
        /// The getter shares the 200-place array itself. Assigning a shorter array through the
        /// setter makes any read of the first 200 places run past its end and throw.
        /// </summary>
        public string[] ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }

        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string OwnerID
        {
            get { return m_OwnerID; }
            set { m_OwnerID = value; }
        }

        public string Pager
        {
            get { return m_Pager; }
            set { m_Pager = value; }
        }

        public string PagerPin
        {
            get { return m_PagerPin; }
            set { m_PagerPin = value; }
        }

        public string PayPeriod
        {
            get { return m_PayPeriod; }
            set { m_PayPeriod = value; }
        }

        public string PayrollItemWageFullName
        {
            get { return m_PayrollItemWageFullName; }
            set { m_PayrollItemWageFullName = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string PrintAs
        {
            get { return m_PrintAs; }
            set { m_PrintAs = value; }
        }

        /// <summary>
        /// Rate is nullable, so read it with HasValue or GetValueOrDefault. Being a decimal, it
        /// keeps amounts such as 12.50 exactly, without binary rounding.
        /// </summary>
        public decimal? Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        public string ReleasedDate
        {
            get { return m_ReleasedDate; }
            set { m_ReleasedDate = value; }
        }

        public string SSN
        {
            get { return m_SSN; }
            set { m_SSN = value; }
        }

        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }

        /// <summary>
        /// The sick-leave values from here to SickMaximumHours are strings. To compute with hours
        /// such as SickHoursAvailable, parse them first, and expect null where a value was never
        /// set.
        /// </summary>
        public string SickAccrualPeriod
        {
            get { return m_SickAccrualPeriod; }
            set { m_SickAccrualPeriod = value; }
        }

        public string SickAccrualStartDate
        {
            get { return m_SickAccrualStartDate; }
            set { m_SickAccrualStartDate = value; }
        }

        public string SickHoursAccrued
        {
            get { return m_SickHoursAccrued; }
            set { m_SickHoursAccrued = value; }
        }

        public string SickHoursAvailable
        {
            get { return m_SickHoursAvailable; }
            set { m_SickHoursAvailable = value; }
        }

        public string SickHoursUsed
        {
            get { return m_SickHoursUsed; }
            set { m_SickHoursUsed = value; }
        }

        public string SickIsResettingHoursEachNewYear
        {
            get { return m_SickIsResettingHoursEachNewYear; }
            set { m_SickIsResettingHoursEachNewYear = value; }
        }

        public string SickMaximumHours
        {
            get { return m_SickMaximumHours; }
            set { m_SickMaximumHours = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// UseTimeDataToCreatePaychecks and IsUsingTimeDataToCreatePaychecks are separate fields,
        /// so setting one does not change the other.
        /// </summary>
        public string UseTimeDataToCreatePaychecks
        {
            get { return m_UseTimeDataToCreatePaychecks; }
            set { m_UseTimeDataToCreatePaychecks = value; }
        }

        /// <summary>
        /// The vacation values mirror the sick-leave block: all are strings, stored unchanged and
        /// null until assigned.
        /// </summary>
        public string VacationAccrualPeriod
        {
            get { return m_VacationAccrualPeriod; }
            set { m_VacationAccrualPeriod = value; }
        }

        public string VacationAccrualStartDate
        {
            get { return m_VacationAccrualStartDate; }
            set { m_VacationAccrualStartDate = value; }
        }

        public string VacationHoursAccrued
        {
            get { return m_VacationHoursAccrued; }
            set { m_VacationHoursAccrued = value; }
        }

        public string VacationHoursAvailable
        {
            get { return m_VacationHoursAvailable; }
            set { m_VacationHoursAvailable = value; }
        }

        public string VacationHoursUsed
        {
            get { return m_VacationHoursUsed; }
            set { m_VacationHoursUsed = value; }
        }

        public string VacationIsResettingHoursEachNewYear
        {
            get { return m_VacationIsResettingHoursEachNewYear; }
            set { m_VacationIsResettingHoursEachNewYear = value; }
        }

        /// <summary>
        /// Like every property here, this one has a public setter, so any code holding the object
        /// can overwrite the value at any time.
        /// </summary>
        public string VacationMaximumHours
        {
            get { return m_VacationMaximumHours; }
            set { m_VacationMaximumHours = value; }
        }
        #endregion
    }
}
