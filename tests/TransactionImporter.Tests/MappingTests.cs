/*
 * Drives the column-mapping screen, the function screen, the message popup and several forms from
 * the main window, and checks the results in qbXML replies from the company file and in the XML
 * files that `AxisFile` reads. Each test opens its own `MainWindow`, which opens a new company
 * file. Saved mappings and functions outlive that window, so every name the tests save carries a
 * fresh GUID and cannot collide with a record left by another run. The first test depends on this
 * by reading a mapping back in a second window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Column mappings, replace functions and the small screens, driven from the main window.
    /// </summary>
    public class MappingTests
    {
        [Fact]
        public void AMappingIsSavedListedAfterARestartUsedForAnImportUpdatedAndDeleted()
        {
            // The GUID keeps the mapping name unique, so the listing, single-entry and delete
            // checks below see only the mapping this test saved.
            string name = "Classes " + Guid.NewGuid().ToString("N");
            // Consulting names Services as its parent, so after the import the child's full name
            // is "Services:Consulting", which the query below looks up.
            string csv = "Class Name,Parent\nServices,\nConsulting,Services\n";
            using (MainWindow window = new MainWindow())
            {
                window.ChooseFile(ImportType.Class, csv);
                Form screen = window.OpenFromMenu("menuItemColumnMappings", "Mappings");
                MainWindow.Map(screen, "Name", column: "Class Name");
                MainWindow.Map(screen, "ParentFullName", column: "Parent");
                screen.Controls["textBoxMappingName"].Text = name;
                MainWindow.Click(screen, "buttonSave");
                screen.Close();
            }
            // The first window has been disposed by now, so a mapping that appears here has
            // survived a new `TransactionImporter` instance.
            using (MainWindow window = new MainWindow())
            {
                window.Control<ComboBox>("comboBoxImportType").SelectedItem = ImportType.Class;
                Assert.Contains(name, window.MappingChoices());
                // Both CSV rows go in through the saved mapping, so the summary must start with "2
                // added".
                Assert.StartsWith("2 added", window.ImportWithMapping(ImportType.Class, csv, name));
                XmlNode child = window.Query("<ClassQueryRq><FullName>Services:Consulting</FullName></ClassQueryRq>").SelectSingleNode("//ClassRet");
                // The parent comes from the "Parent" column, mapped to `ParentFullName` before the
                // restart.
                Assert.Equal("Services", child["ParentRef"]["FullName"].InnerText);

                // Saving again under the same name changes the saved mapping.
                window.ChooseFile(ImportType.Class, csv);
                Form screen = window.OpenFromMenu("menuItemColumnMappings", "Mappings");
                ((ComboBox)screen.Controls["comboBoxSavedMappings"]).SelectedItem = name;
                MainWindow.Map(screen, "IsActive", constant: "false");
                MainWindow.Click(screen, "buttonSave");
                UserMappings saved = new UserMappingsCollection().GetUserMapping(name);
                // The earlier column mapping for `Name` must still be there alongside the new
                // constant.
                Assert.Equal("Class Name", saved.Mappings["Name"]);
                Assert.Equal("false", saved.ConstantMappings["IsActive"]);
                Assert.Equal("QuickBooks", window.AxisFile("Settings.xml").SelectSingleNode("//ConstantMappings/mapping[name='" + name + "']/MappingType").InnerText);
                // Exactly one loaded mapping may have the name; a second save that appended an
                // entry would fail here.
                Assert.Single(new UserMappingsCollection().Load().Cast<UserMappings>(), m => m.Name == name);

                MainWindow.Click(screen, "buttonDelete");
                screen.Close();
                // After Delete, the name must be gone from the choices of the main window.
                Assert.DoesNotContain(name, window.MappingChoices());
            }
        }

        [Fact]
        public void FunctionsMadeOnTheFunctionScreenChangeTheValuesImportedThroughAMapping()
        {
            // One id suffixes the three function names and the mapping name, so the XPath lookups
            // below find only this run's records.
            string id = Guid.NewGuid().ToString("N");
            string csv = "First,Last,Company,City\nAnn,Lee,Acme Ltd,Springfield\n";
            using (MainWindow window = new MainWindow())
            {
                window.ChooseFile(ImportType.Customer, csv);
                Form screen = window.OpenFromMenu("menuItemColumnMappings", "Mappings");
                // The index picks the kind of function; the files checked below show that 0 saves
                // to Function.xml, 1 to ConcatenateFunction.xml and 2 to RightAndLeft.xml.
                window.SaveFunction(screen, 0, "Replace " + id, "Ltd", "Limited");
                string preview = window.SaveFunction(screen, 1, "Concat " + id, "{First}&\" \"&{Last}");
                window.SaveFunction(screen, 2, "Left " + id, "LEFT(\"City\",[6])");
                // The preview is taken from the first row: "Ann" & " " & "Lee" gives "Ann Lee".
                Assert.Equal("Ann Lee", preview);

                XmlDocument functions = window.AxisFile("Function.xml");
                XmlNode replace = functions.SelectSingleNode("/Functions/Function[Name='Replace " + id + "']");
                // The replace function records the mapping type, the import type, the exact-match
                // flag, and the search and replace pair.
                Assert.Equal("QuickBooks|Customer|false|Ltd|Limited", string.Join("|", replace["MappingType"].InnerText, replace["ImportType"].InnerText,
                    replace["ExactMatch"].InnerText, replace["string"]["search"].InnerText, replace["string"]["replace"].InnerText));
                Assert.NotNull(window.AxisFile("ConcatenateFunction.xml").SelectSingleNode("/ConcatenateFunctions/ConcatenateFunction[Name='Concat " + id + "']/string[expression='{First}&\" \"&{Last}']"));
                Assert.NotNull(window.AxisFile("RightAndLeft.xml").SelectSingleNode("/RightAndLefts/RightAndLeft[Name='Left " + id + "']/string[expression='LEFT(\"City\",[6])']"));

                // A new function may not take a name already saved, whichever file holds it.
                MainWindow.Click(screen, "buttonNewFunction");
                Form again = Application.OpenForms["ReplaceFunction"];
                ((ComboBox)again.Controls["comboBoxType"]).SelectedIndex = 0;
                again.Controls["textboxFunctionName"].Text = "Replace " + id;
                Assert.Equal(new[] { "Function Name already exists." }, MainWindow.AnswerMessageBoxes(() => MainWindow.Click(again, "buttonOk")));
                again.Close();

                // A LEFT or RIGHT expression needs a length.
                MainWindow.Click(screen, "buttonNewFunction");
                Form left = Application.OpenForms["ReplaceFunction"];
                ((ComboBox)left.Controls["comboBoxType"]).SelectedIndex = 2;
                left.Controls["textboxFunctionName"].Text = "No length " + id;
                DataGridView grid = (DataGridView)left.Controls.Find("dataGridViewFunction", true).Single();
                MainWindow.TypeInto(grid, 0, "LEFT(\"City\")");
                // The grid marks the bad expression as soon as it is typed, before OK is pressed.
                Assert.Equal("Invalid Expression", grid.Rows[0].Cells[1].Value);
                Assert.Equal(new[] { "Invalid expression please try with correct syntax" }, MainWindow.AnswerMessageBoxes(() => MainWindow.Click(left, "buttonOk")));
                left.Close();

                // A function that cannot be saved keeps its screen open.
                MainWindow.Click(screen, "buttonNewFunction");
                Form unsaved = Application.OpenForms["ReplaceFunction"];
                unsaved.Controls["textboxFunctionName"].Text = "Unsaved " + id;
                grid = (DataGridView)unsaved.Controls.Find("dataGridViewFunction", true).Single();
                MainWindow.TypeInto(grid, 0, "Inc");
                MainWindow.TypeInto(grid, 1, "Incorporated");
                // Moving Function.xml aside and putting a directory at its path makes writing the
                // file fail; the finally block undoes both steps even when the assertion throws.
                string file = System.IO.Path.Combine(Constants.xpmsgPath, "Axis", "Function.xml");
                System.IO.File.Move(file, file + ".saved");
                System.IO.Directory.CreateDirectory(file);
                try
                {
                    MainWindow.AnswerMessageBoxes(() => MainWindow.Click(unsaved, "buttonOk"));
                    // A screen that is not disposed shows that the failed save left it open.
                    Assert.False(unsaved.IsDisposed);
                }
                finally
                {
                    // The directory must be removed before the file can be moved back to the same
                    // path.
                    System.IO.Directory.Delete(file);
                    System.IO.File.Move(file + ".saved", file);
                }
                unsaved.Close();

                // `Name` takes no column: the concatenate function builds it from First and Last,
                // giving "Ann Lee".
                MainWindow.Map(screen, "Name", function: "Concat " + id);
                // "Acme Ltd" from the Company column passes through the replace function and
                // becomes "Acme Limited".
                MainWindow.Map(screen, "CompanyName", column: "Company", function: "Replace " + id);
                // The LEFT function with length 6 turns "Springfield" into "Spring".
                MainWindow.Map(screen, "BillCity", function: "Left " + id);
                screen.Controls["textBoxMappingName"].Text = "Customers " + id;
                MainWindow.Click(screen, "buttonSave");
                screen.Close();

                Assert.StartsWith("1 added", window.ImportWithMapping(ImportType.Customer, csv, "Customers " + id));
                // The customer is found by the name that the concatenate function produced.
                XmlNode customer = window.Query("<CustomerQueryRq><FullName>Ann Lee</FullName></CustomerQueryRq>").SelectSingleNode("//CustomerRet");
                Assert.Equal("Acme Limited", customer["CompanyName"].InnerText);
                Assert.Equal("Spring", customer["BillAddress"]["City"].InnerText);

                // Delete removes the functions of the mapping too.
                screen = window.OpenFromMenu("menuItemColumnMappings", "Mappings");
                ((ComboBox)screen.Controls["comboBoxSavedMappings"]).SelectedItem = "Customers " + id;
                MainWindow.Click(screen, "buttonDelete");
                screen.Close();
                // Deleting the mapping must also remove its entry under `FunctionMappings` in
                // Settings.xml.
                Assert.Null(window.AxisFile("Settings.xml").SelectSingleNode("//FunctionMappings/mapping[MappingName='Customers " + id + "']"));
            }
        }

        [Fact]
        public void DeletingAMappingThatIsNotSavedSaysSo()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ChooseFile(ImportType.Class, "Name\nServices\n");
                Form screen = window.OpenFromMenu("menuItemColumnMappings", "Mappings");
                // A fresh GUID name can never have been saved, so Delete must raise exactly one
                // message box carrying the text of code ER021.
                screen.Controls["textBoxMappingName"].Text = "Never saved " + Guid.NewGuid().ToString("N");
                List<string> messages = MainWindow.AnswerMessageBoxes(() => MainWindow.Click(screen, "buttonDelete"));
                Assert.Equal(new[] { MessageCodes.GetValue("Weltevia Axis ER021") }, messages);
                screen.Close();
            }
        }

        [Fact]
        public void ThePopupGrowsToItsMessageAndSkipAnswersIgnore()
        {
            using (MainWindow window = new MainWindow())
            {
                // The sentence is repeated five times to make a message long enough to wrap.
                string message = string.Concat(Enumerable.Repeat("The invoice to apply this payment to was not found. ", 5));
                // The height stays 0 if the popup never becomes visible, which also fails the
                // check below.
                int labelHeight = 0;
                using (Timer answer = new Timer { Interval = 50 })
                {
                    answer.Tick += (sender, e) =>
                    {
                        Form popup = Application.OpenForms["MessagesPopup"];
                        if (popup != null && popup.Visible)
                        {
                            labelHeight = popup.Controls["growLabelMessags"].Height;
                            ((Button)popup.Controls["buttonSkip"]).PerformClick();
                        }
                    };
                    // The timer starts before the call, because `ShowMessagePopup` returns its
                    // result only once the popup has been answered.
                    answer.Start();
                    // Clicking Skip must make the popup return `DialogResult.Ignore`.
                    Assert.Equal(DialogResult.Ignore, CommonUtilities.ShowMessagePopup(message, MessageBoxIcon.Warning));
                }
                // The label's height, read while the popup was shown, must be at least 39 (3 *
                // 13).
                Assert.True(labelHeight >= 3 * 13, "the label did not grow: " + labelHeight);
            }
        }

        [Fact]
        public void EveryFormLoadsTheIconOfItsResources()
        {
            Assembly program = typeof(TransactionImporter).Assembly;
            // The forms are looked up by full type name in the program's assembly, so forms from
            // several namespaces are checked the same way.
            foreach (string form in new[] { "DataProcessingBlocks.MessagesPopup", "DataProcessingBlocks.ReplaceFunction", "TransactionImporter.ExportSplashScreen", "DataProcessingBlocks.MYOBAccountSettings", "MessageMonitoringService.SetupMonitoringService" })
            {
                Type type = program.GetType(form);
                if (type == null)
                {
                    // A form left out of the build: its resources are there under the name its
                    // ComponentResourceManager looks for.
                    Assert.IsType<Icon>(new ResourceManager(form, program).GetObject("$this.Icon"));
                    continue;
                }
                // Each form is built by its parameterless constructor and disposed after the
                // check.
                using (Form instance = (Form)Activator.CreateInstance(type))
                {
                    // The icon the form loaded must be 16 pixels wide.
                    Assert.Equal(16, instance.Icon.Width);
                }
            }
        }
    }
}
