using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Window listing the monitors heard on the LAN. The main window keeps one instance and
    /// disposes it when the network setting is reset.
    /// </summary>
    public class FormSelectMonitor : Form
    {
        public FormSelectMonitor()
        {
            Text = "Monitor list";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
