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
            DialogLayout.arrange(this, "Luminance sensor calibration", label_Message, button_Yes, button_No);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
