using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The dialog that CommonUtilities.ShowMessage shows for a row with a value QuickBooks can not
    /// take. Its answers are the ones the import classes test: Cancel skips the row, No stops the
    /// import, Ignore goes on (with the value cut to size), Abort goes on and asks no more.
    /// </summary>
    public class MessageDialog : Form
    {
        public MessageDialog(string message, MessageBoxIcon icon)
        {
            Name = "MessageDialog";
            Text = MessageCodes.GetValue("ProductName");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 170);

            PictureBox picture = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
            picture.Image = (icon == MessageBoxIcon.Warning || icon == MessageBoxIcon.Exclamation ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
            Label label = new Label { Name = "labelMessage", Text = message, Location = new Point(56, 12), Size = new Size(450, 100) };
            Controls.Add(picture);
            Controls.Add(label);

            AddButton("buttonCancel", "Cancel", DialogResult.Cancel, 0);
            AddButton("buttonNo", "Stop import", DialogResult.No, 1);
            AddButton("buttonIgnore", "Ignore", DialogResult.Ignore, 2);
            AddButton("buttonAbort", "Ignore all", DialogResult.Abort, 3);
        }

        private void AddButton(string name, string text, DialogResult result, int index)
        {
            Button button = new Button { Name = name, Text = text, DialogResult = result, Size = new Size(110, 28) };
            button.Location = new Point(36 + index * 120, 125);
            Controls.Add(button);
            if (result == DialogResult.Cancel)
            {
                CancelButton = button;
            }
        }
    }
}
