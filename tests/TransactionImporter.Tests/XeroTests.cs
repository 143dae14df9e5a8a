/*
 * Imports Xero items and contacts from CSV text through a connected main window and reads them
 * back by filter to check the add, refuse and overwrite outcomes. Each import returns a summary
 * that starts with its added, updated and failed counts, and the tests match it by prefix.
 */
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
        /// <summary>
        /// The code is concatenated into the filter string. Single() throws unless exactly one item
        /// has that code, so a duplicate or missing item fails the test here.
        /// </summary>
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
                Assert.True(summary.StartsWith("1 added"), summary);
                Item item = FindItem(window, "BOLT");
                Assert.Equal(2.5m, item.SalesDetails.UnitPrice);
                Assert.Equal("200", item.SalesDetails.AccountCode);

                // With overwrite on, the row carries only Code and Description, so the unit price
                // from the first import is expected to stay.
                summary = window.ImportXero(XeroImportType.Items, "Code,Description\nBOLT,Zinc bolt\n", true);
                Assert.True(summary.StartsWith("0 added, 1 updated"), summary);
                Item updated = FindItem(window, "BOLT");
                // The same ItemID shows the record was updated in place.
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
                // Without overwrite, the repeated NUT code counts as failed and the stored
                // description stays Nut.
                string summary = window.ImportXero(XeroImportType.Items, "Code,Description\nNUT,Other nut\n");
                Assert.True(summary.StartsWith("0 added, 0 updated, 1 failed"), summary);
                Assert.Equal("Nut", FindItem(window, "NUT").Description);
            }
        }
    
        [Fact]
        public void ContactWithAddressAndPhoneIsAddedThenUpdated()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                // Lower-case values such as active, street and mobile are expected to map to the
                // upper-case enum members. The address columns and the phone columns each make a
                // single entry.
                string summary = window.ImportXero(XeroImportType.Contacts, "Name,FirstName,EmailAddress,ContactStatus,AddressType,AddressLine1,City,PhoneType,PhoneNumber,IsCustomer\nAcme Ltd,Ann,ann@acme.test,active,street,1 Main St,Leeds,mobile,555-0100,true\n");
                Assert.True(summary.StartsWith("1 added"), summary);
                Contact acme = window.XeroContacts("Name == \"Acme Ltd\"").Single();
                Assert.Equal(Contact.ContactStatusEnum.ACTIVE, acme.ContactStatus);
                Assert.Equal(Address.AddressTypeEnum.STREET, acme.Addresses.Single().AddressType);
                Assert.Equal("Leeds", acme.Addresses.Single().City);
                Assert.Equal(Phone.PhoneTypeEnum.MOBILE, acme.Phones.Single().PhoneType);
                Assert.True(acme.IsCustomer);

                // The overwrite matches by Name and changes only the e-mail; FirstName from the
                // first import must survive.
                Assert.StartsWith("0 added, 1 updated", window.ImportXero(XeroImportType.Contacts, "Name,EmailAddress\nAcme Ltd,sales@acme.test\n", true));
                Contact updated = window.XeroContacts("Name == \"Acme Ltd\"").Single();
                Assert.Equal("sales@acme.test", updated.EmailAddress);
                Assert.Equal("Ann", updated.FirstName);

                // IsSupplier text that is not a boolean, kept with Ignore, is left unset.
                Assert.StartsWith("1 added", window.Import(XeroImportType.Contacts, "Name,IsSupplier\nBeta Ltd,maybe\n"));
            }
        }
    }
}
