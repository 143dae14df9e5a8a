/*
 * Carries an employee's payroll settings as strings, plus lists of earnings, sick hours and
 * vacation hours, serialized inside EmployeeQBEntry. The send methods remove the REM wrapper
 * around each list. The update method also renames this element to EmployeePayrollInfoMod and
 * drops it when it ends up empty.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    [XmlRoot("EmployeePayrollInfo", Namespace = "", IsNullable = false)]
    public class EmployeePayrollInfo
    {
        private string m_PayPeriod;
        private QuickBookEntities.ClassRef m_ClassRef;
        private string m_ClearEarning;
        private Collection<Earnings> m_Earnings = new Collection<Earnings>();
        private string m_IsUsingTimeDataToCreatePaychecks;
        private string m_UseTimeDataToCreatePaychecks;
        private Collection<SickHours> m_SickHours = new Collection<SickHours>();
        private Collection<VacationHours> m_VacationHours = new Collection<VacationHours>();

        public EmployeePayrollInfo()
        {
        }

        public string PayPeriod
        {
            get { return m_PayPeriod; }
            set { m_PayPeriod = value; }
        }

        public QuickBookEntities.ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        /// <summary>
        /// Backed by m_ClearEarning, but the serializer names the element after this property,
        /// ClearEarnings.
        /// </summary>
        public string ClearEarnings
        {
            get { return m_ClearEarning; }
            set { m_ClearEarning = value; }
        }

        /// <summary>
        /// The wrapper name ends in REM so the send methods can delete it by exact text, leaving
        /// the Earnings elements directly inside this element. An empty list serializes as a
        /// self-closing wrapper, which is deleted too.
        /// </summary>
        [XmlArray("EarningsREM")]
        public Collection<Earnings> Earnings
        {
            get { return m_Earnings; }
            set { m_Earnings = value; }
        }

        public string IsUsingTimeDataToCreatePaychecks
        {
            get { return m_IsUsingTimeDataToCreatePaychecks; }
            set { m_IsUsingTimeDataToCreatePaychecks = value; }
        }

        public string UseTimeDataToCreatePaychecks
        {
            get { return m_UseTimeDataToCreatePaychecks; }
            set { m_UseTimeDataToCreatePaychecks = value; }
        }

        /// <summary>
        /// Same REM wrapper handling as the earnings list. It is never null by default, so an empty
        /// SickHoursREM element is always written and then removed.
        /// </summary>
        [XmlArray("SickHoursREM")]
        public Collection<SickHours> SickHours
        {
            get
            {
                return m_SickHours;
            }
            set
            {
                m_SickHours = value;
            }
        }

        /// <summary>
        /// Same REM wrapper handling as the earnings and sick-hours lists.
        /// </summary>
        [XmlArray("VacationHoursREM")]
        public Collection<VacationHours> VacationHours
        {
            get
            {
                return m_VacationHours;
            }
            set
            {
                m_VacationHours = value;
            }
        }
    }
}
