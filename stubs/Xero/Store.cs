// Replacement for the Xero organisations behind Xero.NetStandard.OAuth2's API clients (the Xero SDK
// is not served here): the records of each organisation (tenant) are kept as a JSON file named
// after the tenant id in the folder that the setting TI_XERO_STORE names (default: the user's
// application-data folder, TransactionImporter\Xero).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xero.NetStandard.OAuth2.Client;

namespace Xero.NetStandard.OAuth2.Api
{
    /// <summary>
    /// The records of one organisation: { "Organisation": {...}, "Item": [ ... ], ... }.
    /// </summary>
    internal sealed class TenantStore
    {
        private static readonly object m_Lock = new object();
        private static readonly JsonSerializer m_Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
        });

        private readonly string m_FilePath;
        private readonly JObject m_Data;

        private TenantStore(string filePath, JObject data)
        {
            m_FilePath = filePath;
            m_Data = data;
        }

        /// <summary>
        /// The folder the organisations are kept in.
        /// </summary>
        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("TI_XERO_STORE");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TransactionImporter", "Xero");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Runs an action on the tenant's store and saves what it changed. A call without an
        /// access token or with an unknown tenant is refused as Xero refuses it.
        /// </summary>
        internal static TResult Use<TResult>(string accessToken, string xeroTenantId, Func<TenantStore, TResult> action)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new ApiException(401, "AuthenticationUnsuccessful");
            }
            Guid tenant;
            string filePath = Guid.TryParse(xeroTenantId, out tenant) ? Path.Combine(Folder, tenant.ToString() + ".json") : null;
            if (filePath == null || !File.Exists(filePath))
            {
                throw new ApiException(403, "AuthorizationUnsuccessful: the tenant " + xeroTenantId + " is not connected.");
            }
            lock (m_Lock)
            {
                TenantStore store = new TenantStore(filePath, JObject.Parse(File.ReadAllText(filePath)));
                TResult result = action(store);
                File.WriteAllText(filePath, store.m_Data.ToString(Formatting.Indented));
                return result;
            }
        }

        /// <summary>
        /// Use as the API's async methods answer: a failure travels in the returned task, so
        /// Wait() and Result throw an AggregateException whose inner exception is the ApiException.
        /// </summary>
        internal static Task<TResult> UseAsync<TResult>(string accessToken, string xeroTenantId, Func<TenantStore, TResult> action)
        {
            try
            {
                return Task.FromResult(Use(accessToken, xeroTenantId, action));
            }
            catch (Exception ex)
            {
                return Task.FromException<TResult>(ex);
            }
        }

        /// <summary>
        /// The tenant id of the organisation with the name, made new when none has it yet.
        /// </summary>
        internal static Guid Connect(string organisationName)
        {
            lock (m_Lock)
            {
                foreach (string file in Directory.GetFiles(Folder, "*.json"))
                {
                    JObject data = JObject.Parse(File.ReadAllText(file));
                    if ((string)data["Organisation"]?["Name"] == organisationName)
                    {
                        return (Guid)data["Organisation"]["OrganisationID"];
                    }
                }
                Guid tenant = Guid.NewGuid();
                JObject created = new JObject
                {
                    ["Organisation"] = JObject.FromObject(new Model.Accounting.Organisation { OrganisationID = tenant, Name = organisationName, Version = Model.Accounting.Organisation.VersionEnum.AU }, m_Serializer)
                };
                File.WriteAllText(Path.Combine(Folder, tenant.ToString() + ".json"), created.ToString(Formatting.Indented));
                return tenant;
            }
        }

        internal T Organisation<T>()
        {
            return m_Data["Organisation"].ToObject<T>(m_Serializer);
        }

        /// <summary>
        /// The organisation's single record stored under the key (its payroll settings), or null.
        /// </summary>
        internal T Record<T>(string key) where T : class
        {
            return m_Data[key]?.ToObject<T>(m_Serializer);
        }

        /// <summary>
        /// The records of the type that meet the where filter: conditions "Field == value"
        /// (a quoted text, Guid("..."), a number, true/false or null) joined by AND or &amp;&amp;
        /// outside quotes;
        /// field names are matched in any case.
        /// </summary>
        internal List<T> Query<T>(string where)
        {
            List<T> records = ((JArray)m_Data[typeof(T).Name] ?? new JArray()).Select(r => r.ToObject<T>(m_Serializer)).ToList();
            if (string.IsNullOrWhiteSpace(where))
            {
                return records;
            }
            foreach (string condition in Regex.Split(where, @"\s+(?:AND|&&)\s+(?=(?:[^""]*""[^""]*"")*[^""]*$)", RegexOptions.IgnoreCase))
            {
                Match match = Regex.Match(condition.Trim(), @"^([\w.]+)\s*(==|!=)\s*(.+)$");
                if (!match.Success)
                {
                    throw new ApiException(400, "The where filter '" + condition + "' is not valid.");
                }
                string value = match.Groups[3].Value.Trim();
                value = Regex.Replace(value, @"^Guid\((.*)\)$", "$1");
                value = value == "null" ? null : value.StartsWith("\"") && value.EndsWith("\"") && value.Length > 1 ? value.Substring(1, value.Length - 2) : value;
                bool equal = match.Groups[2].Value == "==";
                records = records.Where(r => string.Equals(Field(r, match.Groups[1].Value), value, StringComparison.OrdinalIgnoreCase) == equal).ToList();
            }
            return records;
        }

        private static string Field(object record, string path)
        {
            object value = record;
            foreach (string name in path.Split('.'))
            {
                PropertyInfo property = value?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw new ApiException(400, "The field " + path + " can not be filtered on.");
                }
                value = property.GetValue(value);
            }
            return value is bool ? value.ToString().ToLowerInvariant() : value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stored record whose id (the property idName) is the id; refused when none is.
        /// </summary>
        internal T Find<T>(string idName, Guid? id)
        {
            T record = Query<T>(idName + " == \"" + id + "\"").FirstOrDefault();
            if (id == null || record == null)
            {
                throw new ApiException(404, "The " + typeof(T).Name + " " + id + " was not found.");
            }
            return record;
        }

        /// <summary>
        /// Stores a record, replacing the stored one whose id (the property idName) it has.
        /// </summary>
        internal T Save<T>(T record, string idName)
        {
            JArray records = (JArray)m_Data[typeof(T).Name] ?? (JArray)(m_Data[typeof(T).Name] = new JArray());
            JObject json = JObject.FromObject(record, m_Serializer);
            JToken stored = records.FirstOrDefault(r => (string)r[idName] == (string)json[idName]);
            if (stored != null)
            {
                stored.Replace(json);
            }
            else
            {
                records.Add(json);
            }
            return json.ToObject<T>(m_Serializer);
        }

        /// <summary>
        /// The stored record merged with the values the change sets (values it leaves out stay).
        /// </summary>
        internal T Merge<T>(T stored, T change)
        {
            JObject json = JObject.FromObject(stored, m_Serializer);
            json.Merge(JObject.FromObject(change, m_Serializer), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return json.ToObject<T>(m_Serializer);
        }
    }
}
