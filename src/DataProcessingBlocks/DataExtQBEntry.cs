using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The value of a custom field on a list record. Property order sets element order in the
    /// DataExtAdd and DataExtMod bodies.
    /// </summary>
    [XmlRoot("DataExtQBEntry", Namespace = "", IsNullable = false)]
    public class DataExtQBEntry
    {
        #region Private Members
        private string m_OwnerID;
        private string m_DataExtName;
        private string m_ListDataExtType;
        private Collection<ListObjRef> m_ListObjRef = new Collection<ListObjRef>();
        private string m_DataExtValue;
        #endregion

        #region Public Properties
        public string OwnerID
        {
            get { return m_OwnerID; }
            set { m_OwnerID = value; }
        }

        public string DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public string ListDataExtType
        {
            get { return m_ListDataExtType; }
            set { m_ListDataExtType = value; }
        }

        [XmlElement("ListObjRef")]
        public Collection<ListObjRef> ListObjRef
        {
            get { return m_ListObjRef; }
            set { m_ListObjRef = value; }
        }

        public string DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the custom field on the record for the first time (DataExtAddRq) and appends
        /// any error text to statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "DataExtAdd", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofDataExt(this));
        }

        /// <summary>
        /// Changes the value the record already has for the custom field (DataExtModRq).
        /// </summary>
        public bool UpdateDataExtInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "DataExtMod", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofDataExt(this));
        }
        #endregion
    }

    /// <summary>
    /// The custom field values read from a file.
    /// </summary>
    public class DataExtQBEntryCollection : Collection<DataExtQBEntry>
    {
    }
}
