/*
 * Carries one account full name, exposed as a serializable property over its backing field.
 */
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    public class QBAccountQueryList
    {
        private string m_FullName;
        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }
    }
}
