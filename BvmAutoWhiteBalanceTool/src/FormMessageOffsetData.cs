/*
 * Shows a fixed English explanation of the offset values and Auto offset in a dialog with a single
 * OK button. DialogLayout.arrange lays it out, and the dialog opens centred on its parent.
 */
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Tells the user what the offset values are and where they are kept.
    /// </summary>
    public class FormMessageOffsetData : Form
    {
        private const string OFFSET_DATA_MESSAGE =
            "Offset x and y are added to the target so that the adjusted monitor matches the reference monitor " +
            "as the selected probe measures it.\n\n" +
            "With Auto offset on, the offset is taken from the table for the connected monitor, the probe, " +
            "the reference device and the target. Values typed in the offset boxes are stored in that table " +
            "and written to the offset files in the program's data folder when the program closes.\n\n" +
            "Maintenance > Restore default offset puts back the values of the DEFAULT offset files.";

        private Label label_Message;
        private Button button_OK;

        public FormMessageOffsetData()
        {
            // A MaximumSize of width 420 and height 0 makes the auto-sized label wrap the long
            // message at 420 pixels while still growing downward as far as the text needs.
            label_Message = new Label { Text = OFFSET_DATA_MESSAGE, AutoSize = true, MaximumSize = new System.Drawing.Size(420, 0) };
            button_OK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            DialogLayout.arrange(this, "Offset", label_Message, button_OK);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
