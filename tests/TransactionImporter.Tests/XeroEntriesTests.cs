/*
 * Imports Xero customer invoices, supplier invoices and manual journals from CSV text through a
 * connected main window. It then reads the stored records back through filter strings to check
 * grouping, overwrite and balance rules. Each test opens its own window and connects before
 * importing, and the returned summary is checked by its leading counts.
 */
using System.Linq;
using EDI.Constant;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero invoice and journal imports through the main window into the local organisation store.
    /// </summary>
    public class XeroEntriesTests
    {
        [Fact]
        public void CustomerInvoiceRowsWithOneNumberMakeOneInvoice()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                // The new organisation has no items yet: the lines' item code is created with them.
                string summary = window.ImportXero(XeroImportType.InvoiceCustomer, "InvoiceNumber,ContactName,LineItemsDescription,LineItemsQuantity,LineItemsUnitAmount,LineItemsAccountCode,LineItemsItemCode\nINV-1,Acme Ltd,Bolts,2,3.5,200,HW\nINV-1,Acme Ltd,Nuts,1,4,200,HW\n");
                // Both rows share INV-1, so they are expected to merge into one invoice that is
                // counted once.
                Assert.True(summary.StartsWith("1 added"), summary);
                Invoice invoice = window.XeroInvoices("InvoiceNumber == \"INV-1\"").Single();
                Assert.Equal(Invoice.TypeEnum.ACCREC, invoice.Type);
                // Line amounts are quantity × unit amount: 2 × 3.5 = 7 and 1 × 4 = 4.
                Assert.Equal(new[] { 7m, 4m }, invoice.LineItems.Select(l => l.LineAmount.Value));
                // Two lines use HW, yet only one item with that code must exist.
                Assert.Single(window.XeroItems("Code == \"HW\""));
                Assert.Equal(invoice.Contact.ContactID, window.XeroContacts("Name == \"Acme Ltd\"").Single().ContactID);
            }
        }

        [Fact]
        public void SupplierInvoiceIsOverwrittenByNumber()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                Assert.StartsWith("1 added", window.ImportXero(XeroImportType.InvoiceSupplier, "InvoiceNumber,ContactName,LineItemsDescription,LineItemsUnitAmount\nB-7,Bolt Co,Steel,10\n"));
                // The trailing true asks for overwrite, so the repeated number B-7 is counted as
                // updated instead of added.
                string summary = window.ImportXero(XeroImportType.InvoiceSupplier, "InvoiceNumber,ContactName,LineItemsDescription,LineItemsUnitAmount\nB-7,Bolt Co,Steel,12\n", true);
                Assert.True(summary.StartsWith("0 added, 1 updated"), summary);
                Invoice invoice = window.XeroInvoices("InvoiceNumber == \"B-7\"").Single();
                Assert.Equal(Invoice.TypeEnum.ACCPAY, invoice.Type);
                Assert.Equal(12m, invoice.LineItems.Single().UnitAmount);
            }
        }

        [Fact]
        public void JournalIsAddedAndAnUnbalancedOneFails()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                // The row whose date is refused with Cancel leaves its line out.
                string summary = window.Import(XeroImportType.Journal, "Narration,JournalLinesAccountCode,JournalLinesLineAmount,Date\nRent,400,100,\nRent,477,50,someday\nRent,090,-100,\n", dialogButton: "buttonCancel");
                Assert.True(summary.StartsWith("1 added"), summary);
                // Only the first and third rows remain, and 100 + -100 = 0, which lets the journal
                // be added.
                Assert.Equal(new[] { 100m, -100m }, window.XeroJournals("Narration == \"Rent\"").Single().JournalLines.Select(l => l.LineAmount.Value));

                // These lines give 50 + -40 = 10, so the journal does not balance and must not be
                // stored.
                summary = window.ImportXero(XeroImportType.Journal, "Narration,JournalLinesAccountCode,JournalLinesLineAmount\nWages,477,50\nWages,090,-40\n");
                Assert.True(summary.StartsWith("0 added, 0 updated, 1 failed"), summary);
                Assert.Empty(window.XeroJournals("Narration == \"Wages\""));
            }
        }
    }
}
