using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One CreditCardChargeRet of a QuickBooks reply: the values it shares with a credit, and its custom
    /// fields, one entry per field.
    /// </summary>
    public class CreditCardChargeList : CreditCardTxnList
    {
        #region Private Members
        protected List<string> m_DataExtName = new List<string>();
        protected List<string> m_DataExtValue = new List<string>();
        #endregion

        #region Public Properties
        public List<string> DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public List<string> DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }
        #endregion
    }
}
