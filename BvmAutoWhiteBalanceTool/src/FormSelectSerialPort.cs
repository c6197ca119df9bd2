/*
 * Lists the serial port names the system reports, sorted, in a drop-down. It preselects
 * GlobalStatus.probe_serial_port when that port is present and the first port otherwise. The OK
 * handler is the only code that writes back to the shared GlobalStatus. The two shorter
 * constructors chain to the full one with a baud rate of 0, and the first also passes is_k10
 * false.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Lets the user pick the serial port of a probe. OK stores the chosen name ("COMn" on
    /// Windows) in global_status.probe_serial_port and returns DialogResult.OK; Cancel leaves it.
    /// </summary>
    public class FormSelectSerialPort : Form
    {
        private GlobalStatus global_status;
        private int baud_rate;              // 使用するボーレート(0: プローブの既定値)
        private bool is_k10;                // K-10 から開いた場合 true

        private Label label_Port;
        private ComboBox comboBox_Port;
        private Button button_OK;
        private Button button_Cancel;

        public FormSelectSerialPort(ref GlobalStatus status) : this(ref status, 0, false)
        {
        }

        public FormSelectSerialPort(ref GlobalStatus status, bool is_k10) : this(ref status, 0, is_k10)
        {
        }

        public FormSelectSerialPort(ref GlobalStatus status, int baud_rate, bool is_k10)
        {
            this.global_status = status;
            this.baud_rate = baud_rate;
            this.is_k10 = is_k10;

            label_Port = new Label { Text = "Serial port", AutoSize = true, Anchor = AnchorStyles.Left };
            comboBox_Port = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            string[] ports = SerialPort.GetPortNames();
            // Array.Sort compares the names as text, not as port numbers, so COM10 sorts before
            // COM2.
            Array.Sort(ports);
            comboBox_Port.Items.AddRange(ports);
            if (comboBox_Port.Items.Count > 0)
            {
                // DropDownList forbids typed text, so only a listed port can be chosen. A stored
                // port that is no longer reported falls back to index 0.
                comboBox_Port.SelectedIndex = comboBox_Port.Items.IndexOf(global_status.probe_serial_port) >= 0
                    ? comboBox_Port.Items.IndexOf(global_status.probe_serial_port) : 0;
            }
            button_OK = new Button { Text = "OK" };
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

            FlowLayoutPanel port = new FlowLayoutPanel { AutoSize = true };
            port.Controls.Add(label_Port);
            port.Controls.Add(comboBox_Port);
            DialogLayout.arrange(this, "Serial port", port, button_OK, button_Cancel);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // ポート未選択はキャンセル扱い
            if (comboBox_Port.SelectedItem == null)
            {
                // In practice only when no port exists, because a DropDownList keeps its selection
                // once one is set.
                DialogResult = DialogResult.Cancel;
                return;
            }
            global_status.probe_serial_port = comboBox_Port.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
