/*
 * Groups an employee's primary and secondary emergency contacts for XmlSerializer. The
 * EmployeeQBEntry send methods strip the REM array wrappers, so each contact element ends up
 * directly under EmergencyContacts.
 */
using System.Xml.Serialization;

using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    [XmlRoot("EmergencyContacts", Namespace = "", IsNullable = false)]
    public class EmergencyContacts
    {
        private  Collection<PrimaryContact> m_PrimaryContact = new Collection<PrimaryContact>();
        private Collection<SecondaryContact> m_SecondaryContact = new Collection<SecondaryContact>();

        public EmergencyContacts()
        {
            
        }

        /// <summary>
        /// Starts as an empty collection rather than null, so serialization always writes a
        /// PrimaryContactREM element, self-closing when empty, which the send methods then remove.
        /// </summary>
        [XmlArray("PrimaryContactREM")]
        public Collection<PrimaryContact> PrimaryContact
        {
            get { return m_PrimaryContact; }
            set { m_PrimaryContact = value; }
        }
        [XmlArray("SecondaryContactREM")]
        public Collection<SecondaryContact> SecondaryContact
        {
            get { return m_SecondaryContact; }
            set { m_SecondaryContact = value; }
        }
    }
}
