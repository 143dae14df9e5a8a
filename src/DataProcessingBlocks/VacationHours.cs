/*
 * Describes vacation-time accrual for one payroll record, with all values, dates and flags held as
 * strings. The serializer writes them unchanged, and no numeric or date checking happens in this
 * class. Items serialize as VacationHours elements inside EmployeePayrollInfo once the
 * VacationHoursREM wrapper is stripped.
 */
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    [XmlRoot("VacationHours", Namespace = "", IsNullable = false)]
    public class VacationHours
    {
        private string m_HoursAvailable;
        private string m_AccrualPeriod;
        private string m_HoursAccrued;
        private string m_MaximumHours;
        /// <summary>
        /// A string rather than a bool, so whatever text is set is written unchanged.
        /// </summary>
        private string m_IsResettingHoursEachNewYear;
        private string m_HoursUsed;
        /// <summary>
        /// The date is kept as text, in whatever format the caller supplies.
        /// </summary>
        private string m_AccrualStartDate;

        public VacationHours()
        {
        }

        public string HoursAvailable
        {
            get { return m_HoursAvailable; }
            set { m_HoursAvailable = value; }
        }

        public string AccrualPeriod
        {
            get { return m_AccrualPeriod; }
            set { m_AccrualPeriod = value; }
        }

        public string HoursAccrued
        {
            get { return m_HoursAccrued; }
            set { m_HoursAccrued = value; }
        }

        public string MaximumHours
        {
            get { return m_MaximumHours; }
            set { m_MaximumHours = value; }
        }


        public string IsResettingHoursEachNewYear
        {
            get { return m_IsResettingHoursEachNewYear; }
            set { m_IsResettingHoursEachNewYear = value; }
        }

        public string HoursUsed
        {
            get { return m_HoursUsed; }
            set { m_HoursUsed = value; }
        }

        public string AccrualStartDate
        {
            get { return m_AccrualStartDate; }
            set { m_AccrualStartDate = value; }
        }
    }

}
