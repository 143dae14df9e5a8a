using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Class and customer imports into the QuickBooks Desktop stand-in.
    /// </summary>
    public class ListImportTests
    {
        /// <summary>
        /// The second row names the first as its parent, so the stored full name joins the two with
        /// a colon: Services:Consulting. The second import, with overwrite on, changes that class
        /// rather than adding another.
        /// </summary>
        [Fact]
        public void ClassesLandWithTheirParentsAndOverwriteUpdatesThem()
        {
            using (MainWindow window = new MainWindow())
            {
                string summary = window.Import(ImportType.Class, "Name,ParentFullName,IsActive\nServices,,\nConsulting,Services,\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                XmlNode child = window.Query("<ClassQueryRq><FullName>Services:Consulting</FullName></ClassQueryRq>").SelectSingleNode("//ClassRet");
                Assert.Equal("Consulting", child["Name"].InnerText);
                Assert.Equal("Services", child["ParentRef"]["FullName"].InnerText);

                summary = window.Import(ImportType.Class, "Name,ParentFullName,IsActive\nConsulting,Services,false\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                // ActiveStatus All is needed because the class just made inactive would be left
                // out of a qbXML query for active records only, which is the default. The count of
                // 2 shows that no duplicate was made.
                XmlNodeList classes = window.Query("<ClassQueryRq><ActiveStatus>All</ActiveStatus></ClassQueryRq>").SelectNodes("//ClassRet");
                Assert.Equal(2, classes.Count);
                XmlNode updated = window.Query("<ClassQueryRq><FullName>Services:Consulting</FullName></ClassQueryRq>").SelectSingleNode("//ClassRet");
                // The same ListID shows that the overwrite edited the stored class in place
                // instead of adding a new one.
                Assert.Equal(child["ListID"].InnerText, updated["ListID"].InnerText);
                Assert.Equal("false", updated["IsActive"].InnerText);
            }
        }

        [Fact]
        public void CustomersLandWithTheirParentsAndOverwriteUpdatesThem()
        {
            using (MainWindow window = new MainWindow())
            {
                // A parent that is not in QuickBooks yet is added while the rows are read.
                string summary = window.Import(ImportType.Customer, "Name,ParentFullName,CompanyName,BillAddr1,BillCity\nAcme,,Acme Ltd,1 Main St,Springfield\nRoof job,Builders,,,\n");
                // Both CSV rows count as added, but the parent Builders that was created for the
                // second row is not counted in the summary.
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                XmlNode job = window.Query("<CustomerQueryRq><FullName>Builders:Roof job</FullName></CustomerQueryRq>").SelectSingleNode("//CustomerRet");
                Assert.Equal("Builders", job["ParentRef"]["FullName"].InnerText);
                XmlNode acme = window.Query("<CustomerQueryRq><FullName>Acme</FullName></CustomerQueryRq>").SelectSingleNode("//CustomerRet");
                Assert.Equal("Springfield", acme["BillAddress"]["City"].InnerText);

                summary = window.Import(ImportType.Customer, "Name,ParentFullName,CompanyName\nAcme,,Acme Holdings\n", overwrite: true);
                Assert.StartsWith("0 added, 1 updated, 0 failed", summary);
                XmlNode updated = window.Query("<CustomerQueryRq><FullName>Acme</FullName></CustomerQueryRq>").SelectSingleNode("//CustomerRet");
                Assert.Equal(acme["ListID"].InnerText, updated["ListID"].InnerText);
                Assert.Equal("Acme Holdings", updated["CompanyName"].InnerText);
                // Three customers: Acme, Roof job, and the parent Builders added during the first
                // import.
                Assert.Equal(3, window.Query("<CustomerQueryRq />").SelectNodes("//CustomerRet").Count);
            }
        }

        [Fact]
        public void ATooLongNameBringsUpTheDialogAndIgnoreCutsIt()
        {
            using (MainWindow window = new MainWindow())
            {
                string name = new string('A', 120);
                string summary = window.Import(ImportType.Class, "Name\n" + name + "\n", dialogButton: "buttonIgnore");
                Assert.Contains("exceeded maximum length", Assert.Single(window.Dialogs));
                Assert.StartsWith("1 added", summary);
                // Ignore keeps the row but cuts the 120-character name to its first 100
                // characters.
                Assert.Equal(name.Substring(0, 100), window.Query("<ClassQueryRq />").SelectSingleNode("//ClassRet/Name").InnerText);
            }
        }

        [Fact]
        public void AnsweringNoToTheDialogStopsTheImport()
        {
            using (MainWindow window = new MainWindow())
            {
                // The second of three rows is too long, and buttonNo at its dialog ends the whole
                // run. The empty query shows that even the first row, Short, was not kept.
                string summary = window.Import(ImportType.Customer, "Name\nShort\n" + new string('B', 120) + "\nLater\n", dialogButton: "buttonNo");
                Assert.Single(window.Dialogs);
                Assert.Equal("The import was stopped.", summary.Trim());
                Assert.Null(window.Query("<CustomerQueryRq />").SelectSingleNode("//CustomerRet"));
            }
        }

        [Fact]
        public void ARowCancelledAtTheDialogAddsNoParent()
        {
            using (MainWindow window = new MainWindow())
            {
                // Cancel drops the too-long row, and its parent Builders is not created either,
                // unlike the parent added in the customer test above.
                string summary = window.Import(ImportType.Customer, "Name,ParentFullName\n" + new string('B', 120) + ",Builders\n", dialogButton: "buttonCancel");
                Assert.Single(window.Dialogs);
                Assert.Null(window.Query("<CustomerQueryRq />").SelectSingleNode("//CustomerRet"));
            }
        }

        [Fact]
        public void CancelStopsTheImport()
        {
            using (MainWindow window = new MainWindow())
            {
                Button cancel = window.Control<Button>("buttonCancel");
                // The handler clicks Cancel on each progress report of the loader worker, so fewer
                // than the 30 numbered classes get in. Afterwards Cancel is disabled and Import is
                // enabled again.
                window.Form.backgroundWorkerProcessLoader.ProgressChanged += (sender, e) => cancel.PerformClick();
                window.Import(ImportType.Class, "Name\n" + string.Join("\n", System.Linq.Enumerable.Range(1, 30)) + "\n");
                Assert.True(window.Query("<ClassQueryRq />").SelectNodes("//ClassRet").Count < 30);
                Assert.True(cancel.Enabled == false && window.Control<Button>("buttonImport").Enabled);
            }
        }
    }
}
