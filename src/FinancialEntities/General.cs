/*
 * Base class whose generic connect, disconnect and save hooks do nothing until a derived class
 * overrides them; the entity name property can only be set, never read.
 */
using System.Collections.ObjectModel;

namespace FinancialEntities
{
    public class General      
    {
     
        #region Variables
        private string m_FinancialEntityName;
        public string FinancialEntity
        {
            set
            {
                m_FinancialEntityName = value;
            }
        }
        #endregion

        #region Methods
        protected virtual void Connect<T>(T obj)
        {
        }

        protected virtual void DisConnect<T>(T obj)
        {
        }

        /// <summary>
        /// Returns true without looking at the collection, so callers see success unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual bool Save<T>(Collection<T> coll)
        {
            return true;
        }

        protected static void WriteErrorLog(string message)
        {
        }


        #endregion
    }
}
