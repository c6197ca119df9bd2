using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Window for choosing the network adapter the tool listens on for monitors. The main window
    /// keeps one instance and disposes it when the network setting is reset.
    /// </summary>
    public class FormSelectNetworkAdapter : Form
    {
        public FormSelectNetworkAdapter()
        {
            Text = "Network adapter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
