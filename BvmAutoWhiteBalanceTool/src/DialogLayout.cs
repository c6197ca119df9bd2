using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Lays out the tool's small dialogs: the content above a right-aligned row of buttons, in a
    /// fixed dialog that sizes itself to them. The first button is the accept button and the last
    /// the cancel button.
    /// </summary>
    internal static class DialogLayout
    {
        public static void arrange(Form dialog, string title, Control content, params Button[] buttons)
        {
            FlowLayoutPanel button_row = new FlowLayoutPanel { Anchor = AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                button_row.Controls.Add(buttons[i]);
            }
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 1, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(content);
            layout.Controls.Add(button_row);

            dialog.Text = title;
            dialog.Controls.Add(layout);
            dialog.AcceptButton = buttons[0];
            dialog.CancelButton = buttons[buttons.Length - 1];
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.MaximizeBox = false;
            dialog.MinimizeBox = false;
            dialog.ShowInTaskbar = false;
            dialog.AutoSize = true;
            dialog.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
