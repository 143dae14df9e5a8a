/*
 * Holds one primary emergency contact as three strings. XmlSerializer writes it as a
 * PrimaryContact element inside EmergencyContacts once the send code removes the PrimaryContactREM
 * wrapper around it. Null values are left out of the XML.
 */
using System.Xml.Serialization;


namespace DataProcessingBlocks
{
    [XmlRoot("PrimaryContact", Namespace = "", IsNullable = false)]
    public class PrimaryContact
    {
        private string m_ContactName;
        private string m_ContactValue;
        private string m_Relation;
        public PrimaryContact()
        {
        }

        public string ContactName
        {
            get { return m_ContactName; }
            set { m_ContactName = value; }
        }
        public string ContactValue
        {
            get { return m_ContactValue; }
            set { m_ContactValue = value; }
        }
        public string Relation
        {
            get { return m_Relation; }
            set { m_Relation = value; }
        }
    }
}
