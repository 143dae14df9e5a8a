/*
 * Keeps Employee records in insertion order and finds one by EmployeeNumber with a linear scan.
 */
using System.Collections.ObjectModel;
using System.Web;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Intuit.Ipp.Data;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Exception;
using DataProcessingBlocks;

namespace OnlineDataProcessingsImportClass
{
    public class OnlineEmployeeQBEntryCollection : System.Collections.ObjectModel.Collection<Employee>
    {
        public Employee FindEmployeeNumberEntry(string employeeNumber)
        {
            foreach (Employee item in this)
            {
                // The match is exact and case-sensitive; the first duplicate is returned, and no
                // match returns null.
                if (item.EmployeeNumber == employeeNumber)
                    return item;
            }
            return null;
        }
    }
}
