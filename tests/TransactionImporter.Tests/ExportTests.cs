using System;
using System.Data;
using System.Linq;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Every QuickBooks Desktop export type, exported through the main window from records held
    /// by the stand-in, and the filter paths and the save.
    /// </summary>
    public class ExportTests
    {
        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
        }

        [Fact]
        public void InvoicesExportOneRowPerLine()
        {
            using (MainWindow window = new MainWindow())
            {
                window.Add("<CustomerAdd><Name>Acme</Name></CustomerAdd>", "<ItemServiceAdd><Name>Labour</Name></ItemServiceAdd>",
                    "<InvoiceAdd><CustomerRef><FullName>Acme</FullName></CustomerRef><TxnDate>2024-03-05</TxnDate><RefNumber>INV-1</RefNumber>"
                    + "<InvoiceLineAdd><ItemRef><FullName>Labour</FullName></ItemRef><Desc>Day one</Desc><Quantity>2</Quantity><Rate>50</Rate></InvoiceLineAdd>"
                    + "<InvoiceLineAdd><ItemRef><FullName>Labour</FullName></ItemRef><Desc>Day two</Desc><Quantity>1</Quantity><Rate>50</Rate></InvoiceLineAdd></InvoiceAdd>");
                DataTable table = window.Export(QBExportType.Invoice);
                Assert.NotNull(table);
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(new[] { "Day one", "Day two" }, Column(table, "Desc"));
                Assert.Equal(new[] { "Acme", "Acme" }, Column(table, "CustomerRefFullName"));
            }
        }
    }
}
