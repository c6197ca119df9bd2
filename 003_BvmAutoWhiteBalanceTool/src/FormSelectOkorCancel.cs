using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Asks the user to confirm: shows the message and returns DialogResult.OK or Cancel.
    /// </summary>
    public class FormSelectOkorCancel : Form
    {
        private Label label_Message;
        private Button button_OK;
        private Button button_Cancel;

        public FormSelectOkorCancel(string message, string title)
        {
            label_Message = new Label { Text = message, AutoSize = true, MaximumSize = new System.Drawing.Size(400, 0) };
            button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Anchor = AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(button_Cancel);
            buttons.Controls.Add(button_OK);

            Text = title;
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 1, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(label_Message);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
