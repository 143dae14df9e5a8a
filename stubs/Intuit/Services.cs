// Replacement for the parts of the Intuit IPP .NET SDK that the program calls (the SDK is not
// served here): DataService, QueryService<T> and the IdsException family. They answer from the
// local company store (CompanyStore.cs) instead of QuickBooks Online.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;

namespace Intuit.Ipp.DataService
{
    /// <summary>
    /// Adds, changes and reads entities of the context's company.
    /// </summary>
    public class DataService
    {
        public DataService(ServiceContext serviceContext)
        {
            ServiceContext = serviceContext;
        }

        public ServiceContext ServiceContext { get; private set; }

        public T Add<T>(T entity) where T : IEntity
        {
            return CompanyStore.Use(ServiceContext, store => store.Add(entity));
        }

        public T Update<T>(T entity) where T : IEntity
        {
            return CompanyStore.Use(ServiceContext, store => store.Update(entity));
        }

        public T FindById<T>(T entity) where T : IEntity
        {
            return CompanyStore.Use(ServiceContext, store => store.FindById(entity));
        }

        /// <summary>
        /// Sends the transaction to the mail address: the record is marked as sent to it
        /// (EmailStatus EmailSent, BillEmail). No mail leaves this machine.
        /// </summary>
        public T SendEmail<T>(T entity, string sendTo) where T : IEntity
        {
            return CompanyStore.Use(ServiceContext, store => store.MarkSent(entity, sendTo));
        }

        /// <summary>
        /// Stores an attachment with its file: the bytes are kept beside the record (as base64)
        /// with their size.
        /// </summary>
        public Attachable Upload(Attachable attachable, Stream stream)
        {
            using (MemoryStream content = new MemoryStream())
            {
                stream.CopyTo(content);
                attachable.Size = content.Length;
                attachable.SizeSpecified = true;
                attachable.FileContent = Convert.ToBase64String(content.ToArray());
            }
            return Add(attachable);
        }
    }
}

namespace Intuit.Ipp.QueryFilter
{
    /// <summary>
    /// The kind of a query request.
    /// </summary>
    public enum QueryOperationType
    {
        query
    }

    /// <summary>
    /// Runs queries for entities of type T in the context's company. Understands the query
    /// language as the program writes it: select * | count(*) from Entity [where Field op value
    /// [and ...]] [orderby Field [asc|desc]] [startposition n] [maxresults n], with the operators
    /// =, !=, &lt;, &gt;, &lt;=, &gt;=, like ('%' wildcards) and in ('a', 'b'). Fields may be
    /// dotted (MetaData.LastUpdatedTime); a reference field compares its Value. Text compares
    /// without regard to case.
    /// </summary>
    public class QueryService<T>
    {
        public QueryService(ServiceContext serviceContext)
        {
            ServiceContext = serviceContext;
        }

        public ServiceContext ServiceContext { get; private set; }

        /// <summary>
        /// Runs a query; the operation type (query) changes nothing here.
        /// </summary>
        public ReadOnlyCollection<T> ExecuteIdsQuery(string idsQuery, QueryOperationType operationType)
        {
            return ExecuteIdsQuery(idsQuery);
        }

        public ReadOnlyCollection<T> ExecuteIdsQuery(string idsQuery)
        {
            Match query = Regex.Match(idsQuery.Trim(), @"^select\s+(?<what>\*|count\(\*\))\s+from\s+(?<entity>\w+)(?<rest>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!query.Success)
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("QueryParserError", "QueryParserError: Encountered an error while parsing the query: " + idsQuery);
            }
            string entity = query.Groups["entity"].Value;
            Type type = typeof(T);
            if (!string.Equals(type.Name, entity, StringComparison.OrdinalIgnoreCase))
            {
                type = typeof(IEntity).Assembly.GetType("Intuit.Ipp.Data." + entity, false, true) ?? typeof(T);
            }
            string rest = query.Groups["rest"].Value;
            int? start = null, max = null;
            Match paging;
            while ((paging = Regex.Match(rest, @"\s+(startposition|maxresults)\s+(\d+)\s*$", RegexOptions.IgnoreCase)).Success)
            {
                if (paging.Groups[1].Value.ToLowerInvariant() == "startposition")
                {
                    start = int.Parse(paging.Groups[2].Value);
                }
                else
                {
                    max = int.Parse(paging.Groups[2].Value);
                }
                rest = rest.Substring(0, paging.Index);
            }
            string orderBy = null;
            bool descending = false;
            Match order = Regex.Match(rest, @"\s+order\s*by\s+([\w.]+)(\s+(asc|desc))?\s*$", RegexOptions.IgnoreCase);
            if (order.Success)
            {
                orderBy = order.Groups[1].Value;
                descending = order.Groups[3].Value.ToLowerInvariant() == "desc";
                rest = rest.Substring(0, order.Index);
            }
            List<Func<object, bool>> conditions = new List<Func<object, bool>>();
            Match where = Regex.Match(rest, @"^\s+where\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (where.Success)
            {
                conditions = ParseConditions(where.Groups[1].Value, idsQuery);
            }
            else if (rest.Trim().Length > 0)
            {
                throw Intuit.Ipp.Exception.IdsException.Validation("QueryParserError", "QueryParserError: Encountered \"" + rest.Trim() + "\" in " + idsQuery);
            }

            List<object> records = CompanyStore.Use(ServiceContext, store => store.All(type.Name, type));
            IEnumerable<object> found = records.Where(r => conditions.All(c => c(r)));
            if (orderBy != null)
            {
                found = descending ? found.OrderByDescending(r => ValueOf(r, orderBy), Comparer<object>.Create(Compare)) : found.OrderBy(r => ValueOf(r, orderBy), Comparer<object>.Create(Compare));
            }
            if (start.HasValue)
            {
                found = found.Skip(start.Value - 1);
            }
            if (max.HasValue)
            {
                found = found.Take(max.Value);
            }
            return new ReadOnlyCollection<T>(found.OfType<T>().ToList());
        }

        private static List<Func<object, bool>> ParseConditions(string text, string idsQuery)
        {
            List<Func<object, bool>> conditions = new List<Func<object, bool>>();
            Regex condition = new Regex(@"^\s*(?<field>[\w.]+)\s*(?<op><=|>=|!=|<>|=|<|>|\blike\b|\bin\b)\s*(?<value>'(?:[^'\\]|\\.|'')*'|\((?:[^)'\\]|'(?:[^'\\]|\\.)*')*\)|[^\s']+)\s*(\band\b|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            while (text.Trim().Length > 0)
            {
                Match m = condition.Match(text);
                if (!m.Success)
                {
                    throw Intuit.Ipp.Exception.IdsException.Validation("QueryParserError", "QueryParserError: Encountered an error while parsing the query: " + idsQuery);
                }
                string field = m.Groups["field"].Value;
                string op = m.Groups["op"].Value.ToLowerInvariant();
                string value = m.Groups["value"].Value;
                if (op == "in")
                {
                    List<string> values = Regex.Matches(value, @"'((?:[^'\\]|\\.)*)'").Cast<Match>().Select(v => Unquote("'" + v.Groups[1].Value + "'")).ToList();
                    conditions.Add(r => AsList(ValueOf(r, field)).Any(v => values.Any(w => Compare(v, w) == 0)));
                }
                else
                {
                    string literal = Unquote(value);
                    conditions.Add(r => AsList(ValueOf(r, field)).Any(v => Test(v, op, literal)));
                }
                text = text.Substring(m.Length);
            }
            return conditions;
        }

        private static string Unquote(string value)
        {
            if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
            {
                value = value.Substring(1, value.Length - 2);
                return Regex.Replace(value.Replace("''", "'"), @"\\(.)", "$1");
            }
            return value;
        }

        private static bool Test(object actual, string op, string literal)
        {
            if (op == "like")
            {
                string pattern = "^" + Regex.Escape(literal).Replace("%", ".*") + "$";
                return actual != null && Regex.IsMatch(Convert.ToString(actual, CultureInfo.InvariantCulture), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int compared = Compare(actual, literal);
            switch (op)
            {
                case "=": return compared == 0;
                case "!=":
                case "<>": return compared != 0;
                case "<": return actual != null && compared < 0;
                case ">": return actual != null && compared > 0;
                case "<=": return actual != null && compared <= 0;
                default: return actual != null && compared >= 0;
            }
        }

        private static IEnumerable<object> AsList(object value)
        {
            if (value is IEnumerable && !(value is string))
            {
                return ((IEnumerable)value).Cast<object>();
            }
            return new[] { value };
        }

        /// <summary>
        /// Compares a field's value with a literal or another value: numbers as numbers, dates as
        /// dates, everything else as text without regard to case.
        /// </summary>
        private static int Compare(object actual, object other)
        {
            if (actual == null || other == null)
            {
                return actual == null && other == null ? 0 : (actual == null ? -1 : 1);
            }
            string right = Convert.ToString(other, CultureInfo.InvariantCulture);
            if (actual is DateTime)
            {
                DateTime date;
                if (DateTime.TryParse(right, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return ((DateTime)actual).CompareTo(date);
                }
            }
            if (actual is decimal || actual is int || actual is long || actual is double)
            {
                decimal number;
                if (decimal.TryParse(right, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    return Convert.ToDecimal(actual, CultureInfo.InvariantCulture).CompareTo(number);
                }
            }
            if (actual is bool)
            {
                return string.Compare(actual.ToString(), right, StringComparison.OrdinalIgnoreCase);
            }
            return string.Compare(Convert.ToString(actual, CultureInfo.InvariantCulture), right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value of a (dotted) field of a record; a reference gives its Value, a list of
        /// objects gives the field of each.
        /// </summary>
        private static object ValueOf(object record, string path)
        {
            object value = record;
            foreach (string part in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }
                if (value is IEnumerable && !(value is string))
                {
                    value = ((IEnumerable)value).Cast<object>().Select(v => ValueOf(v, part)).ToList();
                    continue;
                }
                PropertyInfo property = value.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw Intuit.Ipp.Exception.IdsException.Validation("QueryValidationError", "QueryValidationError: property '" + part + "' is not queryable");
                }
                value = property.GetValue(value, null);
            }
            ReferenceType reference = value as ReferenceType;
            return reference != null ? reference.Value : value;
        }
    }
}

namespace Intuit.Ipp.Exception
{
    /// <summary>
    /// An error QuickBooks Online answered; its InnerException carries the errors' details.
    /// </summary>
    public class IdsException : System.Exception
    {
        private readonly List<IdsError> m_InnerExceptions = new List<IdsError>();

        public IdsException(string message)
            : base(message)
        {
        }

        public IdsException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public IdsException(string message, string errorCode)
            : base(message)
        {
            m_InnerExceptions.Add(new IdsError(message, errorCode, message));
        }

        /// <summary>
        /// The validation fault that holds the errors' details.
        /// </summary>
        public new IdsException InnerException
        {
            get { return base.InnerException as IdsException; }
        }

        public List<IdsError> InnerExceptions
        {
            get { return m_InnerExceptions; }
        }

        /// <summary>
        /// A refused request, as QuickBooks Online reports it: a ValidationException with one error.
        /// </summary>
        internal static IdsException Validation(string message, string detail)
        {
            IdsException fault = new IdsException("ValidationException was thrown.");
            fault.InnerExceptions.Add(new IdsError(message, "6000", detail));
            return new IdsException("ValidationException was thrown.", fault);
        }
    }

    /// <summary>
    /// One error of a refused request.
    /// </summary>
    public class IdsError
    {
        public IdsError(string message, string errorCode, string detail)
        {
            Message = message;
            ErrorCode = errorCode;
            Detail = detail;
        }

        public string Message { get; private set; }
        public string ErrorCode { get; private set; }
        public string Detail { get; private set; }
    }
}
