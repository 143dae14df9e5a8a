using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The members of CommonUtilities that the QuickBooks Online imports call: the results of
    /// the last request and the lookups of existing records.
    /// </summary>
    public partial class CommonUtilities
    {
        #region QuickBooks Online results
        private string m_getError = string.Empty;
        private string m_SyncToken;

        /// <summary>
        /// The error of the last QuickBooks Online request; empty when it went through.
        /// </summary>
        public string getError
        {
            get { return m_getError; }
            set { m_getError = value; }
        }

        /// <summary>
        /// The SyncToken of the record the last request added or changed.
        /// </summary>
        public string SyncToken
        {
            get { return m_SyncToken; }
            set { m_SyncToken = value; }
        }
        #endregion

        #region QuickBooks Online lookups
        /// <summary>
        /// Puts a value into a query text: quotes in it are escaped with a backslash.
        /// </summary>
        private static string QueryValue(string value)
        {
            return "'" + (value ?? string.Empty).Trim().Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        /// <summary>
        /// Runs "select * from T where field = 'value'" on the connected company.
        /// </summary>
        private static async Task<ReadOnlyCollection<T>> QueryOnlineQBO<T>(string field, string value)
        {
            ServiceContext context = await GetQBOServiceContext();
            QueryService<T> queryService = new QueryService<T>(context);
            return queryService.ExecuteIdsQuery("select * from " + typeof(T).Name + " where " + field + " = " + QueryValue(value));
        }

        /// <summary>
        /// The classes with the given name.
        /// </summary>
        public static Task<ReadOnlyCollection<Class>> GetClassDetailsExistsInOnlineQBO(string name)
        {
            return QueryOnlineQBO<Class>("Name", name);
        }

        /// <summary>
        /// The classes with the given full name (parent:child).
        /// </summary>
        public static async Task<List<Class>> GetClassDExistsInOnlineQBO(string fullyQualifiedName)
        {
            return (await QueryOnlineQBO<Class>("FullyQualifiedName", fullyQualifiedName)).ToList();
        }
        #endregion
    }
}
