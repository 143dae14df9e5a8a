/*
 * Tests the message monitoring window end to end. Each test builds its own settings database,
 * opens a main window on it and opens the Monitoring window. New, Edit and Delete are then driven
 * through MainWindow helpers, and each test checks the message_monitor table, the rows listed in
 * the grid and the messages that were shown. Three tests delete the service executable that a
 * set-up leaves in the working folder, and one of them loads that executable and runs its folder
 * check.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DataProcessingBlocks;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Message monitoring services, from the main window's Monitoring menu, against a settings
    /// database of their own.
    /// </summary>
    public class MonitoringTests
    {
        /// <summary>
        /// Two seeded services: the first is active and the second inactive, so the grid and Delete
        /// tests can tell the rows apart.
        /// </summary>
        private const string Seed = "INSERT INTO message_monitor (Name, Folder, Period, IsActive) VALUES ('Orders', '/tmp', '1 minute', 1), ('Returns', '/tmp', '1 hour', 0);";

        [Fact]
        public void NewServiceIsBuiltSavedAndListedAndItsInstallFailureReported()
        {
            using (SettingsDatabase database = new SettingsDatabase())
            using (MainWindow window = new MainWindow(database))
            {
                Form monitoring = window.OpenMessageMonitoring();
                // A fresh database has no message_monitor rows, so the grid starts empty.
                Assert.Empty(MainWindow.ListedServices(monitoring));
                // The expected messages are looked up through MessageCodes rather than written
                // out. The final false is stored as IsActive 0, as the next assertion shows.
                var messages = MainWindow.SetUpService(monitoring, "buttonNew", "Inbox", database.Folder, "5 minute", false);
                Assert.Equal(new[] { MessageCodes.GetValue("Weltevia Axis MSG112"), MessageCodes.GetValue("Weltevia Axis MSG117") }, messages);
                // database.Sql returns columns joined by tabs, so this string is one row of four
                // values.
                Assert.Equal("Inbox\t" + database.Folder + "\t5 minute\t0", database.Sql("SELECT Name, Folder, Period, IsActive FROM message_monitor"));
                // The grid lists the same row with its cells joined by bars, and IsActive 0 is
                // shown as InActive.
                Assert.Equal(new[] { "Inbox|" + database.Folder + "|5 minute|InActive" }, MainWindow.ListedServices(monitoring));
                // The set-up leaves ServiceClass_ plus the service name plus cs.exe in the working
                // folder, and it is removed here.
                File.Delete("ServiceClass_Inboxcs.exe");
            }
        }

        [Fact]
        public void TheBuiltServiceRecordsEachFileOfItsFolderAsAMessage()
        {
            using (SettingsDatabase database = new SettingsDatabase())
            using (MainWindow window = new MainWindow(database))
            {
                Form monitoring = window.OpenMessageMonitoring();
                MainWindow.SetUpService(monitoring, "buttonNew", "Drop", database.Folder, "1 minute");
                File.WriteAllText(Path.Combine(database.Folder, "a.csv"), "Name\nAnna\n");
                File.WriteAllText(Path.Combine(database.Folder, "b.txt"), "hello");
                // The executable built for the Drop service is loaded by reflection so that its
                // folder check can run without installing it.
                Type service = Assembly.LoadFile(Path.GetFullPath("ServiceClass_Dropcs.exe")).GetType("ServiceClass");
                service.GetMethod("CheckFolder").Invoke(Activator.CreateInstance(service), new object[] { null });
                // Each file in the folder becomes one message, with the service name as sender,
                // the file name as subject, status 10 and the file's contents as an attachment.
                // Rows are ordered by subject, so a.csv comes first.
                Assert.Equal("Drop\ta.csv\t10\ta.csv\tName\\nAnna\\n\nDrop\tb.txt\t10\tb.txt\thello",
                    database.Sql("SELECT m.FromAddress, m.Subject, m.Status, a.AttachName, CONVERT(a.AttachFile USING utf8) FROM message_schema m JOIN mail_attachment a ON a.MessageID = m.MessageID ORDER BY m.Subject"));
                // After the check the watched folder is empty.
                Assert.Empty(Directory.GetFiles(database.Folder));
                // A processed file ends up in the LOG folder under the startup path with its
                // contents unchanged.
                Assert.Equal("hello", File.ReadAllText(Path.Combine(Application.StartupPath, "LOG", "b.txt")));
                File.Delete("ServiceClass_Dropcs.exe");
            }
        }

        [Fact]
        public void EditChangesTheService()
        {
            using (SettingsDatabase database = new SettingsDatabase(Seed))
            using (MainWindow window = new MainWindow(database))
            {
                Form monitoring = window.OpenMessageMonitoring();
                DataGridView grid = (DataGridView)monitoring.Controls["dataGridViewMessageServices"];
                // Row 0 is the seeded active service, and selecting a cell makes it the one Edit
                // opens.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                // A null name leaves the name field as it is, so only the folder and period change
                // and the name stays the seeded one.
                MainWindow.SetUpService(monitoring, "buttonEdit", null, database.Folder, "2 hour", false);
                Assert.Equal("Orders\t" + database.Folder + "\t2 hour\t0", database.Sql("SELECT Name, Folder, Period, IsActive FROM message_monitor WHERE Name = 'Orders'"));
                Assert.Equal("Orders|" + database.Folder + "|2 hour|InActive", MainWindow.ListedServices(monitoring)[0]);
                File.Delete("ServiceClass_Orderscs.exe");
            }
        }

        [Fact]
        public void DeleteRemovesTheService()
        {
            using (SettingsDatabase database = new SettingsDatabase(Seed))
            using (MainWindow window = new MainWindow(database))
            {
                Form monitoring = window.OpenMessageMonitoring();
                DataGridView grid = (DataGridView)monitoring.Controls["dataGridViewMessageServices"];
                // Row 1 is the seeded inactive service.
                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Delete asks for confirmation, and the helper answers it with Yes.
                MainWindow.AnswerMessageBoxes(() => MainWindow.Click(monitoring, "buttonDelete"), DialogResult.Yes);
                Assert.Equal("Orders", database.Sql("SELECT Name FROM message_monitor"));
                // Only the active seeded service remains, still with its seeded folder and period.
                Assert.Equal(new[] { "Orders|/tmp|1 minute|Active" }, MainWindow.ListedServices(monitoring));
            }
        }

        [Fact]
        public void ANameInUseAnEmptyNameOrAnEmptyFolderIsRefused()
        {
            using (SettingsDatabase database = new SettingsDatabase(Seed))
            using (MainWindow window = new MainWindow(database))
            {
                Form monitoring = window.OpenMessageMonitoring();
                // The name of a seeded service is refused with a single message.
                Assert.Equal(new[] { MessageCodes.GetValue("Weltevia Axis MSG110") }, MainWindow.SetUpService(monitoring, "buttonNew", "Orders", database.Folder, "1 hour"));
                Assert.Equal(new[] { MessageCodes.GetValue("Weltevia Axis MSG107") }, MainWindow.SetUpService(monitoring, "buttonNew", string.Empty, database.Folder, "1 hour"));
                // An empty folder brings two messages, and the first has the same code as the
                // first message of a successful set-up.
                Assert.Equal(new[] { MessageCodes.GetValue("Weltevia Axis MSG112"), MessageCodes.GetValue("Weltevia Axis MSG105") }, MainWindow.SetUpService(monitoring, "buttonNew", "Other", string.Empty, "1 hour"));
                // The count is still the two seeded rows, so none of the three refused set-ups was
                // saved.
                Assert.Equal("2", database.Sql("SELECT COUNT(*) FROM message_monitor"));
            }
        }
    }
}
