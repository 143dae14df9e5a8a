/*
 * Holds one employee record from a Point of Sale reply as text fields behind get/set properties,
 * with no parsing or validation. Each property writes straight to its protected field and reads it
 * back, so fields are null until set, and subclasses can write the fields without going through
 * the properties. Name, address and phone parts are separate fields that nothing here joins or
 * checks against each other.
 */
namespace QBPOSStreams
{
    /// <summary>
    /// One EmployeeRet of a QuickBooks Point of Sale reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class POSEmployeeList
    {
        #region Private Members
        protected string m_City;
        /// <summary>
        /// The percent is kept as text; a caller doing arithmetic must parse it and handle null or
        /// a value that does not parse.
        /// </summary>
        protected string m_CommissionPercent;
        protected string m_Country;
        protected string m_Email;
        protected string m_FirstName;
        /// <summary>
        /// The flag is stored as text rather than bool, so tests must compare the string and decide
        /// how to treat null.
        /// </summary>
        protected string m_IsTrackingHours;
        protected string m_LastName;
        protected string m_ListID;
        protected string m_LoginName;
        protected string m_Notes;
        /// <summary>
        /// The four numbered phone slots are independent fields; filling Phone3 does not require
        /// Phone2, and nothing moves values between slots.
        /// </summary>
        protected string m_Phone;
        protected string m_Phone2;
        protected string m_Phone3;
        protected string m_Phone4;
        protected string m_PostalCode;
        /// <summary>
        /// The security group is a plain text value with no link to any other field in this class.
        /// </summary>
        protected string m_SecurityGroup;
        protected string m_State;
        protected string m_Street;
        protected string m_Street2;
        /// <summary>
        /// Both times are text; parse them before comparing them as moments.
        /// </summary>
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion

        #region Properties
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string CommissionPercent
        {
            get { return m_CommissionPercent; }
            set { m_CommissionPercent = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string IsTrackingHours
        {
            get { return m_IsTrackingHours; }
            set { m_IsTrackingHours = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string LoginName
        {
            get { return m_LoginName; }
            set { m_LoginName = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Phone2
        {
            get { return m_Phone2; }
            set { m_Phone2 = value; }
        }

        public string Phone3
        {
            get { return m_Phone3; }
            set { m_Phone3 = value; }
        }

        public string Phone4
        {
            get { return m_Phone4; }
            set { m_Phone4 = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string SecurityGroup
        {
            get { return m_SecurityGroup; }
            set { m_SecurityGroup = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// Street and Street2 each return only their own field; a full address has to be built by
        /// the caller, for example Street, then Street2, City, State, PostalCode and Country.
        /// </summary>
        public string Street
        {
            get { return m_Street; }
            set { m_Street = value; }
        }

        public string Street2
        {
            get { return m_Street2; }
            set { m_Street2 = value; }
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
        #endregion
    }
}
