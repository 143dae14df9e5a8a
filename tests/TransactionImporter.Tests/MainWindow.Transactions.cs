using System;
using System.IO;
using System.Windows.Forms;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Driving the main window with a file of any kind (Excel, qbXML) and seeding the company
    /// file with records the transactions refer to.
    /// </summary>
    internal sealed partial class MainWindow
    {
        /// <summary>
        /// Imports the file as the given type and returns the summary shown at the end. A row
        /// dialog is answered by clicking the named button, a skip-or-cancel dialog by popupButton.
        /// </summary>
        public string ImportFile(Enum type, string file, bool overwrite = false, string dialogButton = "buttonIgnore", string popupButton = "buttonSkip")
        {
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms["MessageDialog"];
                    if (dialog != null && dialog.Visible)
                    {
                        Dialogs.Add(dialog.Controls["labelMessage"].Text);
                        ((Button)dialog.Controls[dialogButton]).PerformClick();
                    }
                    Form popup = Application.OpenForms["MessagesPopup"];
                    if (popup != null && popup.Visible)
                    {
                        Dialogs.Add(popup.Controls["growLabelMessags"].Text);
                        ((Button)popup.Controls[popupButton]).PerformClick();
                    }
                };
                answer.Start();
                return PressImport(type, file, overwrite);
            }
        }

        /// <summary>
        /// Sends qbXML add requests and returns the TxnID or ListID of the record added by each.
        /// </summary>
        public string[] AddRequests(params string[] addRequests)
        {
            string[] ids = new string[addRequests.Length];
            for (int i = 0; i < addRequests.Length; i++)
            {
                System.Xml.XmlNode ret = Query(addRequests[i]).SelectSingleNode("/QBXML/QBXMLMsgsRs/*/*[TxnID or ListID]");
                Assert.True(ret != null, "not added: " + addRequests[i]);
                ids[i] = (ret["TxnID"] ?? ret["ListID"]).InnerText;
            }
            return ids;
        }

        /// <summary>
        /// Adds list records of the type by their names (accounts, vendors ...) for the rows to refer to.
        /// </summary>
        public void Have(string listType, params string[] names)
        {
            foreach (string name in names)
            {
                AddRequests("<" + listType + "AddRq><" + listType + "Add><Name>" + name + "</Name></" + listType + "Add></" + listType + "AddRq>");
            }
        }

        /// <summary>
        /// Writes text to a new file of the extension in the temporary folder.
        /// </summary>
        public static string TempFile(string extension, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + extension);
            File.WriteAllText(file, text);
            return file;
        }
    }
}
