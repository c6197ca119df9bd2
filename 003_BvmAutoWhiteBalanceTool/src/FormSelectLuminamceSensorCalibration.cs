using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Asks whether to run the monitor's built-in luminance sensor calibration: DialogResult.Yes
    /// runs it, No skips it.
    /// </summary>
    public class FormSelectLuminamceSensorCalibration : Form
    {
        private Label label_Message;
        private Button button_Yes;
        private Button button_No;

        public FormSelectLuminamceSensorCalibration()
        {
            label_Message = new Label { Text = "Calibrate the monitor's built-in luminance sensor now?", AutoSize = true };
            button_Yes = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            button_No = new Button { Text = "No", DialogResult = DialogResult.No };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Anchor = AnchorStyles.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(button_No);
            buttons.Controls.Add(button_Yes);

            Text = "Luminance sensor calibration";
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 1, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(label_Message);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
            AcceptButton = button_Yes;
            CancelButton = button_No;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }
    }
}
