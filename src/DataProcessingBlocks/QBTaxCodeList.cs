using System.Collections.Generic;

namespace DataProcessingBlocks
{
    /// <summary>
    /// This gives List of enums for Tax Code object list
    /// </summary>
    public class QBTaxCodeList
    {
        #region Private members

        string ticket1 = string.Empty;

        /// <summary>
        /// Backing field for Name; null until Name is set.
        /// </summary>
        private string m_Name;

        /// <summary>
        /// The tax code name, read and written unchanged.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion

        #region Constructor

        public QBTaxCodeList()
        {
        }

        #endregion
    } 
}
