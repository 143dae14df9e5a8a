using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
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
        /// when the export is cancelled. An empty reply adds nothing. Each part "Element:Prefix"
        /// also reads the first child Element of the record into the text properties named
        /// Prefix + its children's names (UnitOfMeasure1:UOM gives UOMALU ...).
        /// </summary>
        public static Collection<T> Read<T>(Collection<T> collection, string responseXml, string retName, params string[] parts) where T : new()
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
                ReadParts(record, retNode, parts);
                collection.Add(record);
            }
            return collection;
        }

        /// <summary>
        /// Reads the transactions (retName) of a reply with their item lines (lineName): one slot
        /// per line in TxnLineID and in every array; the transaction's own values go to its text
        /// properties or to every slot of its arrays; the lines' values go to the arrays of the
        /// details object that every slot of the detailsName array refers to, under the child's
        /// name or linePrefix + the name. A transaction without lines gets one empty slot.
        /// Parts are read as in Read. Null when the export is cancelled.
        /// </summary>
        public static Collection<T> ReadTransactions<T>(Collection<T> collection, string responseXml, string retName, string lineName, string detailsName, string linePrefix, params string[] parts) where T : new()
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
                List<XmlNode> lines = new List<XmlNode>();
                foreach (XmlNode childNode in retNode.ChildNodes)
                {
                    if (childNode.Name == lineName)
                    {
                        lines.Add(childNode);
                    }
                }
                int slots = Math.Max(lines.Count, 1);
                PropertyInfo detailsProperty = typeof(T).GetProperty(detailsName);
                object details = Activator.CreateInstance(detailsProperty.PropertyType.GetElementType());
                Array detailsArray = Array.CreateInstance(detailsProperty.PropertyType.GetElementType(), slots);
                for (int slot = 0; slot < slots; slot++)
                {
                    detailsArray.SetValue(details, slot);
                }
                detailsProperty.SetValue(record, detailsArray, null);
                AllocateArrays(record, slots);
                AllocateArrays(details, slots);
                foreach (XmlNode childNode in retNode.ChildNodes)
                {
                    if (childNode.Name == lineName)
                    {
                        continue;
                    }
                    PropertyInfo property = typeof(T).GetProperty(childNode.Name);
                    if (property != null && property.PropertyType == typeof(string))
                    {
                        property.SetValue(record, childNode.InnerText, null);
                    }
                    for (int slot = 0; slot < slots; slot++)
                    {
                        SetSlot(record, property, slot, childNode.InnerText);
                    }
                }
                for (int slot = 0; slot < lines.Count; slot++)
                {
                    foreach (XmlNode childNode in lines[slot].ChildNodes)
                    {
                        if (childNode.Name == "TxnLineID")
                        {
                            SetSlot(record, typeof(T).GetProperty("TxnLineID"), slot, childNode.InnerText);
                            continue;
                        }
                        PropertyInfo property = details.GetType().GetProperty(childNode.Name) ?? details.GetType().GetProperty(linePrefix + childNode.Name);
                        SetSlot(details, property, slot, childNode.InnerText);
                    }
                }
                ReadParts(record, retNode, parts);
                collection.Add(record);
            }
            return collection;
        }

        /// <summary>
        /// Reads the first child Element of each "Element:Prefix" part into the text and number
        /// properties named Prefix + its children's names, or the children's own names.
        /// </summary>
        private static void ReadParts(object record, XmlNode retNode, string[] parts)
        {
            foreach (string part in parts)
            {
                string[] names = part.Split(':');
                XmlNode partNode = retNode[names[0]];
                if (partNode == null)
                {
                    continue;
                }
                foreach (XmlNode childNode in partNode.ChildNodes)
                {
                    PropertyInfo property = record.GetType().GetProperty(names[1] + childNode.Name) ?? record.GetType().GetProperty(childNode.Name);
                    if (property != null && property.PropertyType == typeof(string))
                    {
                        property.SetValue(record, childNode.InnerText, null);
                    }
                    else if (property != null && property.PropertyType == typeof(decimal))
                    {
                        property.SetValue(record, decimal.Parse(childNode.InnerText, CultureInfo.InvariantCulture), null);
                    }
                }
            }
        }

        /// <summary>
        /// Gives every text and number array property of the object the number of slots.
        /// </summary>
        private static void AllocateArrays(object target, int slots)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                if (property.PropertyType == typeof(string[]) || property.PropertyType == typeof(decimal?[]))
                {
                    property.SetValue(target, Array.CreateInstance(property.PropertyType.GetElementType(), slots), null);
                }
            }
        }

        /// <summary>
        /// Sets one slot of a text or number array property (numbers as qbposXML writes them).
        /// </summary>
        private static void SetSlot(object target, PropertyInfo property, int slot, string text)
        {
            if (property == null)
            {
                return;
            }
            if (property.PropertyType == typeof(string[]))
            {
                ((string[])property.GetValue(target, null))[slot] = text;
            }
            else if (property.PropertyType == typeof(decimal?[]))
            {
                ((decimal?[])property.GetValue(target, null))[slot] = decimal.Parse(text, CultureInfo.InvariantCulture);
            }
        }
    }
}
