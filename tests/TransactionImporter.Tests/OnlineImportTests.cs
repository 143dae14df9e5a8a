using System.Linq;
using EDI.Constant;
using Intuit.Ipp.Data;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Online imports through the main window into the local company store.
    /// </summary>
    public class OnlineImportTests
    {
        [Fact]
        public void ClassesWithTheirParentsLandAndOverwriteUpdates()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                string summary = window.ImportOnline(OnlineImportType.Class, "Name,FullyQualifiedName,Active\nEast,Region:East,true\n");
                Assert.StartsWith("1 added", summary);
                Class east = window.QueryOnline<Class>("select * from Class where FullyQualifiedName = 'Region:East'").Single();
                Class region = window.QueryOnline<Class>("select * from Class where Name = 'Region'").Single();
                Assert.Equal(region.Id, east.ParentRef.Value);

                summary = window.ImportOnline(OnlineImportType.Class, "Name,FullyQualifiedName,Active\nEast,Region:East,false\n", true);
                Assert.StartsWith("0 added, 1 updated", summary);
                Assert.False(window.QueryOnline<Class>("select * from Class where Id = '" + east.Id + "'").Single().Active);
            }
        }
    

        [Fact]
        public void CustomerJobGetsItsParentCreated()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                string summary = window.ImportOnline(OnlineImportType.Customer, "FullyQualifiedName,DisplayName,GivenName,FamilyName,BillCity\nAcme:Roof,Roof,Ann,Lee,Leeds\n");
                Assert.StartsWith("1 added", summary);
                Customer job = window.QueryOnline<Customer>("select * from Customer where FullyQualifiedName = 'Acme:Roof'").Single();
                Assert.Equal(window.QueryOnline<Customer>("select * from Customer where DisplayName = 'Acme'").Single().Id, job.ParentRef.Value);
                Assert.Equal("Leeds", job.BillAddr.City);
            }
        }

        [Fact]
        public void VendorIsAddedThenUpdated()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.Vendor, "DisplayName,CompanyName,PrimaryPhone\nBolt Ltd,Bolt,555-0100\n"));
                Assert.StartsWith("0 added, 1 updated", window.ImportOnline(OnlineImportType.Vendor, "DisplayName,CompanyName,PrimaryPhone\nBolt Ltd,Bolt,555-0199\n", true));
                Vendor vendor = window.QueryOnline<Vendor>("select * from Vendor where DisplayName = 'Bolt Ltd'").Single();
                Assert.Equal("555-0199", vendor.PrimaryPhone.FreeFormNumber);
                Assert.Equal("1", vendor.SyncToken);
            }
        }

        [Fact]
        public void EmployeeLands()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectOnline();
                Assert.StartsWith("1 added", window.ImportOnline(OnlineImportType.Employee, "DisplayName,GivenName,FamilyName,EmployeeNumber\nJo Park,Jo,Park,E7\n"));
                Assert.Equal("E7", window.QueryOnline<Employee>("select * from Employee where GivenName = 'Jo'").Single().EmployeeNumber);
            }
        }
    }
}
