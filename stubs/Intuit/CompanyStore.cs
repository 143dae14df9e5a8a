// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here). This file holds the local company store the data and query services answer from in
// place of QuickBooks Online: one JSON file per company (realm) in the folder that the setting
// TI_QBO_STORE names (default: the user's application-data folder, TransactionImporter\QBO).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.Core
{
    /// <summary>
    /// The records of one company, kept as a JSON file named after the realm:
    /// { "NextId": n, "Entities": { "Customer": [ ... ], ... } }.
    /// </summary>
    internal sealed class CompanyStore
    {
        private static readonly object m_Lock = new object();
        private static readonly JsonSerializerSettings m_Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            TypeNameHandling = TypeNameHandling.Auto,
            DefaultValueHandling = DefaultValueHandling.Include,
            Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
        };

        private readonly string m_FilePath;
        private JObject m_Data;

        private CompanyStore(string realmId)
        {
            if (string.IsNullOrEmpty(realmId))
            {
                throw new Intuit.Ipp.Exception.IdsException("Unauthorized-401", new Intuit.Ipp.Exception.IdsException("No company is connected.", "AuthenticationFailed"));
            }
            string folder = Environment.GetEnvironmentVariable("TI_QBO_STORE");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TransactionImporter", "QBO");
            }
            Directory.CreateDirectory(folder);
            string fileName = realmId;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }
            m_FilePath = Path.Combine(folder, fileName + ".json");
            if (File.Exists(m_FilePath))
            {
                m_Data = JObject.Parse(File.ReadAllText(m_FilePath));
            }
            else
            {
                // A new company starts with its company information, named after the realm.
                m_Data = new JObject { ["NextId"] = 1, ["Entities"] = new JObject() };
                Add(new Intuit.Ipp.Data.CompanyInfo { CompanyName = realmId, Country = "US" });
            }
        }

        /// <summary>
        /// Runs an action on the store of the context's company and saves what it changed.
        /// </summary>
        internal static TResult Use<TResult>(ServiceContext context, Func<CompanyStore, TResult> action)
        {
            lock (m_Lock)
            {
                CompanyStore store = new CompanyStore(context.RealmId);
                TResult result = action(store);
                File.WriteAllText(store.m_FilePath, store.m_Data.ToString(Formatting.Indented));
                return result;
            }
        }

        internal static JsonSerializer Serializer
        {
            get { return JsonSerializer.Create(m_Settings); }
        }

        private JArray Records(string entityName)
        {
            JObject entities = (JObject)m_Data["Entities"];
            if (entities[entityName] == null)
            {
                entities[entityName] = new JArray();
            }
            return (JArray)entities[entityName];
        }

        /// <summary>
        /// All records of an entity type, read as objects of the type.
        /// </summary>
        internal List<T> All<T>(string entityName)
        {
            return Records(entityName).Select(r => r.ToObject<T>(Serializer)).ToList();
        }

        /// <summary>
        /// All records of a type the store knows only by name.
        /// </summary>
        internal List<object> All(string entityName, Type type)
        {
            return Records(entityName).Select(r => r.ToObject(type, Serializer)).ToList();
        }

        private JObject Find(string entityName, string id)
        {
            return Records(entityName).OfType<JObject>().FirstOrDefault(r => (string)r["Id"] == id);
        }

        /// <summary>
        /// Adds a new record: a new Id, SyncToken 0 and the QBO domain. Names of list records are
        /// unique, as QuickBooks Online keeps them.
        /// </summary>
        internal T Add<T>(T entity) where T : Intuit.Ipp.Data.IEntity
        {
            string entityName = entity.GetType().Name;
            JObject record = JObject.FromObject(entity, Serializer);
            ComposeDisplayName(entityName, record);
            if (record["Active"] == null && entity.GetType().GetProperty("Active") != null)
            {
                // A new list record is active unless it is sent inactive.
                record["Active"] = true;
                record["ActiveSpecified"] = true;
            }
            JObject recurringInfo = record.SelectToken("AnyIntuitObject.RecurringInfo") as JObject;
            if (recurringInfo != null && recurringInfo["Active"] == null)
            {
                // So is a new recurring template.
                recurringInfo["Active"] = true;
                recurringInfo["ActiveSpecified"] = true;
            }
            CheckDuplicateName(entityName, record, null);
            int id = (int)m_Data["NextId"];
            m_Data["NextId"] = id + 1;
            record["Id"] = id.ToString();
            record["SyncToken"] = "0";
            record["domain"] = "QBO";
            record["MetaData"] = JObject.FromObject(new Intuit.Ipp.Data.ModificationMetaData { CreateTime = DateTime.Now, LastUpdatedTime = DateTime.Now }, Serializer);
            record.Remove("sparse");
            record.Remove("sparseSpecified");
            SetFullyQualifiedName(entityName, record);
            JObject repeated = record["AnyIntuitObject"] as JObject;
            if (entityName == "RecurringTransaction" && repeated != null)
            {
                // A template answers with the transaction it repeats, under the template's Id.
                repeated["Id"] = id.ToString();
                repeated["SyncToken"] = "0";
                repeated["domain"] = "QBO";
            }
            Records(entityName).Add(record);
            return (T)record.ToObject(entity.GetType(), Serializer);
        }

        /// <summary>
        /// Changes a record found by Id when the SyncToken is the current one: a sparse update
        /// keeps the fields not sent, a full update replaces the record. Without an Id the
        /// record is added.
        /// </summary>
        internal T Update<T>(T entity) where T : Intuit.Ipp.Data.IEntity
        {
            string entityName = entity.GetType().Name;
            JObject stored;
            if (string.IsNullOrEmpty(entity.Id) && entityName == "ExchangeRate")
            {
                // Exchange rates are known by their currencies and date: the rate of a day is
                // replaced, whatever SyncToken comes with it.
                JObject rate = JObject.FromObject(entity, Serializer);
                stored = Records(entityName).OfType<JObject>().FirstOrDefault(r => (string)r["SourceCurrencyCode"] == (string)rate["SourceCurrencyCode"] && (string)r["TargetCurrencyCode"] == (string)rate["TargetCurrencyCode"] && JToken.DeepEquals(r["AsOfDate"], rate["AsOfDate"]));
                if (stored != null)
                {
                    entity.Id = (string)stored["Id"];
                    entity.SyncToken = (string)stored["SyncToken"];
                }
            }
            if (string.IsNullOrEmpty(entity.Id))
            {
                return Add(entity);
            }
            stored = Find(entityName, entity.Id);
            if (stored == null)
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("Object Not Found", "Object Not Found : Something you're trying to use has been made inactive or is not found. " + entityName + " " + entity.Id);
            }
            if ((string)stored["SyncToken"] != entity.SyncToken)
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("Stale Object Error", "Stale Object Error : You and " + entityName + " " + entity.Id + " were working on this at the same time. SyncToken " + entity.SyncToken + " is not the current " + stored["SyncToken"] + ".");
            }
            JObject sent = JObject.FromObject(entity, Serializer);
            bool sparse = (bool?)sent["sparse"] == true;
            sent.Remove("sparse");
            sent.Remove("sparseSpecified");
            CheckDuplicateName(entityName, sent, entity.Id);
            JObject record;
            if (sparse)
            {
                record = (JObject)stored.DeepClone();
                record.Merge(sent, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            }
            else
            {
                record = sent;
            }
            record["Id"] = entity.Id;
            record["SyncToken"] = (Convert.ToInt32((string)stored["SyncToken"]) + 1).ToString();
            record["domain"] = "QBO";
            record["MetaData"] = JObject.FromObject(new Intuit.Ipp.Data.ModificationMetaData { CreateTime = stored["MetaData"] != null ? (DateTime)stored["MetaData"]["CreateTime"] : DateTime.Now, LastUpdatedTime = DateTime.Now }, Serializer);
            SetFullyQualifiedName(entityName, record);
            stored.Replace(record);
            return (T)record.ToObject(entity.GetType(), Serializer);
        }

        /// <summary>
        /// The record with the entity's Id, or null.
        /// </summary>
        internal T FindById<T>(T entity) where T : Intuit.Ipp.Data.IEntity
        {
            JObject stored = Find(entity.GetType().Name, entity.Id);
            return stored == null ? default(T) : (T)stored.ToObject(entity.GetType(), Serializer);
        }

        /// <summary>
        /// A name record added without a display name gets one from its title, given, middle and
        /// family names and suffix, or else its company name, as QuickBooks Online does.
        /// </summary>
        private static void ComposeDisplayName(string entityName, JObject record)
        {
            if (record["DisplayName"] != null || Type.GetType("Intuit.Ipp.Data." + entityName)?.GetProperty("DisplayName") == null)
            {
                return;
            }
            string name = string.Join(" ", new[] { "Title", "GivenName", "MiddleName", "FamilyName", "Suffix" }.Select(n => (string)record[n]).Where(n => !string.IsNullOrEmpty(n)));
            if (name.Length == 0)
            {
                name = (string)record["CompanyName"];
            }
            if (!string.IsNullOrEmpty(name))
            {
                record["DisplayName"] = name;
            }
        }

        /// <summary>
        /// Marks a transaction as mailed to the address.
        /// </summary>
        internal T MarkSent<T>(T entity, string sendTo) where T : Intuit.Ipp.Data.IEntity
        {
            JObject stored = Find(entity.GetType().Name, entity.Id);
            if (stored == null)
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("Object Not Found", "Object Not Found : " + entity.GetType().Name + " " + entity.Id);
            }
            if (string.IsNullOrEmpty(sendTo))
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("Invalid Email Address", "Invalid Email Address : no address to send " + entity.GetType().Name + " " + entity.Id + " to.");
            }
            stored["EmailStatus"] = "EmailSent";
            stored["BillEmail"] = new JObject { ["Address"] = sendTo };
            return (T)stored.ToObject(entity.GetType(), Serializer);
        }

        /// <summary>
        /// The name a list record is known by: DisplayName for people, else Name.
        /// </summary>
        private static string NameOf(JObject record)
        {
            return (string)(record["DisplayName"] ?? record["Name"]);
        }

        private void CheckDuplicateName(string entityName, JObject record, string id)
        {
            if (string.IsNullOrEmpty(NameOf(record)))
            {
                return;
            }
            string fullName = FullNameOf(entityName, record);
            foreach (JObject other in Records(entityName).OfType<JObject>())
            {
                if ((string)other["Id"] != id && string.Equals(FullNameOf(entityName, other), fullName, StringComparison.OrdinalIgnoreCase))
                {
                    throw Intuit.Ipp.Exception.IdsException.Validation("Duplicate Name Exists Error", "Duplicate Name Exists Error : The name supplied already exists. : " + fullName);
                }
            }
        }

        private string FullNameOf(string entityName, JObject record)
        {
            JToken parent = record["ParentRef"];
            string name = NameOf(record);
            if (parent != null && parent["Value"] != null)
            {
                JObject parentRecord = Find(entityName, (string)parent["Value"]);
                if (parentRecord != null)
                {
                    return FullNameOf(entityName, parentRecord) + ":" + name;
                }
            }
            return name;
        }

        /// <summary>
        /// Records with a FullyQualifiedName get it from their parents and name, as QuickBooks
        /// Online keeps it.
        /// </summary>
        private void SetFullyQualifiedName(string entityName, JObject record)
        {
            PropertyInfo property = Type.GetType("Intuit.Ipp.Data." + entityName)?.GetProperty("FullyQualifiedName");
            if (property != null && NameOf(record) != null)
            {
                record["FullyQualifiedName"] = FullNameOf(entityName, record);
            }
        }
    }
}
