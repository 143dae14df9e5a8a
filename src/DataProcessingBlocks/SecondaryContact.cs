/*
 * Holds one secondary emergency contact as three strings. XmlSerializer writes it as a
 * SecondaryContact element inside EmergencyContacts once the send code removes the
 * SecondaryContactREM wrapper around it. Null values are left out of the XML.
 */
using System.Xml.Serialization;


namespace DataProcessingBlocks
{
    [XmlRoot("SecondaryContact", Namespace = "", IsNullable = false)]
    public class SecondaryContact
    {
        private string m_ContactName;
        private string m_ContactValue;
        private string m_Relation;
        public SecondaryContact()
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
