// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here): the Intuit.Ipp.Data entity types with the members the program uses. The local
// company store keeps them as JSON.
using System;
using Newtonsoft.Json;

namespace Intuit.Ipp.Data
{
    /// <summary>
    /// What the data service can add, change and find.
    /// </summary>
    public interface IEntity
    {
        string Id { get; set; }
        string SyncToken { get; set; }
    }

    /// <summary>
    /// The fields every QuickBooks Online record has.
    /// </summary>
    public abstract class IntuitEntity : IEntity
    {
        public string Id { get; set; }
        public string SyncToken { get; set; }
        public string domain { get; set; }
        public bool sparse { get; set; }
        public bool sparseSpecified { get; set; }
    }

    /// <summary>
    /// A reference to another record: its Id in Value and its name.
    /// </summary>
    public class ReferenceType
    {
        public string name { get; set; }
        public string type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A class (tracking category).
    /// </summary>
    public class Class : IntuitEntity
    {
        public string Name { get; set; }
        public bool SubClass { get; set; }
        public bool SubClassSpecified { get; set; }
        public ReferenceType ParentRef { get; set; }
        public string FullyQualifiedName { get; set; }
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
    }

    /// <summary>
    /// The company the connection is for.
    /// </summary>
    public class CompanyInfo : IntuitEntity
    {
        public string CompanyName { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// A sales receipt of the company.
    /// </summary>
    public class SalesReceipt : IntuitEntity
    {
    }

    /// <summary>
    /// A file attached to records; the store keeps the file's bytes with it.
    /// </summary>
    public class Attachable : IntuitEntity
    {
        public string FileName { get; set; }
        public string Note { get; set; }
        public string ContentType { get; set; }
        public long Size { get; set; }
        public bool SizeSpecified { get; set; }
        public AttachableRef[] AttachableRef { get; set; }

        /// <summary>
        /// The uploaded file, base64.
        /// </summary>
        [JsonProperty]
        internal string FileContent { get; set; }
    }

    /// <summary>
    /// A record an attachment belongs to.
    /// </summary>
    public class AttachableRef
    {
        public ReferenceType EntityRef { get; set; }
        public bool IncludeOnSend { get; set; }
        public bool IncludeOnSendSpecified { get; set; }
    }

    /// <summary>
    /// A line of a transaction.
    /// </summary>
    public class Line
    {
    }

    /// <summary>
    /// An account of the chart of accounts.
    /// </summary>
    public class Account : IntuitEntity
    {
        public string Name { get; set; }
        public string FullyQualifiedName { get; set; }
        public string AcctNum { get; set; }
    }
}
