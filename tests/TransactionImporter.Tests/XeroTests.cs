using System.Linq;
using EDI.Constant;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero imports through the main window into the local organisation store.
    /// </summary>
    public class XeroTests
    {
        private static Item FindItem(MainWindow window, string code)
        {
            return window.XeroItems("Code == \"" + code + "\"").Single();
        }

        [Fact]
        public void ItemIsAddedThenOverwriteUpdatesIt()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                string summary = window.ImportXero(XeroImportType.Items, "Code,Description,SalesDetailsUnitPrice,SalesDetailsAccountCode\nBOLT,Steel bolt,2.5,200\n");
                Assert.StartsWith("1 added", summary);
                Item item = FindItem(window, "BOLT");
                Assert.Equal(2.5m, item.SalesDetails.UnitPrice);
                Assert.Equal("200", item.SalesDetails.AccountCode);

                summary = window.ImportXero(XeroImportType.Items, "Code,Description\nBOLT,Zinc bolt\n", true);
                Assert.StartsWith("0 added, 1 updated", summary);
                Item updated = FindItem(window, "BOLT");
                Assert.Equal(item.ItemID, updated.ItemID);
                Assert.Equal("Zinc bolt", updated.Description);
                Assert.Equal(2.5m, updated.SalesDetails.UnitPrice);
            }
        }

        [Fact]
        public void ExistingCodeWithoutOverwriteIsRefused()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                Assert.StartsWith("1 added", window.ImportXero(XeroImportType.Items, "Code,Description\nNUT,Nut\n"));
                string summary = window.ImportXero(XeroImportType.Items, "Code,Description\nNUT,Other nut\n");
                Assert.StartsWith("0 added, 0 updated, 1 failed", summary);
                Assert.Equal("Nut", FindItem(window, "NUT").Description);
            }
        }
    }
}
