/*
 * Builds a confirmation dialog that shows the caller's message and title with OK and Cancel
 * buttons; each button's DialogResult closes the form and reports the choice, so no click handlers
 * are needed.
 */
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
            // With AutoSize on, a maximum width of 400 and height 0 wraps long messages at 400
            // pixels and lets the label grow downward without limit.
            label_Message = new Label { Text = message, AutoSize = true, MaximumSize = new System.Drawing.Size(400, 0) };
            button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            DialogLayout.arrange(this, title, label_Message, button_OK, button_Cancel);
        }
    }
}
