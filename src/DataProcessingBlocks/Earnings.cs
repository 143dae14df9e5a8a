/*
 * Holds one wage line of an employee's payroll data, a wage-item reference plus rate values kept
 * as strings. XmlSerializer writes it as an Earnings element inside the employee request that
 * EmployeeQBEntry builds.
 */
using System.Xml.Serialization;


namespace DataProcessingBlocks
{
    [XmlRoot("Earnings", Namespace = "", IsNullable = false)]
    public class Earnings
    {
        private QuickBookEntities.PayrollItemWageRef m_PayrollItemWageRef;
        /// <summary>
        /// Kept as text, so the serializer writes whatever string is set, and a null value leaves
        /// the element out.
        /// </summary>
        private string m_Rate;
        private string m_RatePercent;
        public Earnings()
        {
        }

        public QuickBookEntities.PayrollItemWageRef PayrollItemWageRef
        {
            get { return m_PayrollItemWageRef; }
            set { m_PayrollItemWageRef = value; }
        }
        public string Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }
        public string RatePercent
        {
            get { return m_RatePercent; }
            set { m_RatePercent = value; }
        }
    }

}
