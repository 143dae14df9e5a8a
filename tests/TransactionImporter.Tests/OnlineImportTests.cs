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
    }
}
