using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace QBPOSStreams
{
    /// <summary>
    /// Reads the XxxRet records of a QuickBooks Point of Sale query reply into a collection: each
    /// child element's text goes to the text property of the same name.
    /// </summary>
    internal static class POSListReader
    {
        /// <summary>
        /// Adds one T per retName element of the reply to the collection and returns it; null
        /// when the export is cancelled. An empty reply adds nothing.
        /// </summary>
        public static Collection<T> Read<T>(Collection<T> collection, string responseXml, string retName) where T : new()
        {
            BackgroundWorker bkgWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(responseXml))
            {
                return collection;
            }
            XmlDocument responseXmlDoc = new XmlDocument();
            responseXmlDoc.LoadXml(responseXml);
            foreach (XmlNode retNode in responseXmlDoc.GetElementsByTagName(retName))
            {
                if (bkgWorker.CancellationPending)
                {
                    return null;
                }
                T record = new T();
                foreach (XmlNode childNode in retNode.ChildNodes)
                {
                    PropertyInfo property = typeof(T).GetProperty(childNode.Name);
                    if (property != null && property.PropertyType == typeof(string))
                    {
                        property.SetValue(record, childNode.InnerText, null);
                    }
                }
                collection.Add(record);
            }
            return collection;
        }
    }
}
