/*
 * Builds a dialog in code that shows a message in a scrolling, read-only text box, with an OK
 * button that closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Shows the outcome of an import or a QuickBooks error text in a read-only box.
    /// </summary>
    public class ErrorSummary : Form
    {
        public ErrorSummary(string message)
        {
            Name = "ErrorSummary";
            Text = MessageCodes.GetValue("ProductName");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 360);
            // Line ends are made uniform: "\r\n" is first reduced to "\n", then each "\n" becomes
            // "\r\n", which the multiline TextBox needs to break lines. A null message shows as
            // empty.
            TextBox textBox = new TextBox
            {
                Name = "textBoxSummary",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Text = (message ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n"),
                Location = new Point(12, 12),
                Size = new Size(536, 300),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Button buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(473, 322), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(textBox);
            Controls.Add(buttonOk);
            // Pressing Enter clicks OK, and OK's DialogResult closes the form.
            AcceptButton = buttonOk;
        }
    }
}
