using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Window listing the monitors heard on the LAN (model, unit id, address). OK leaves the chosen
    /// one in selected_monitor and returns DialogResult.OK. The main window keeps one instance and
    /// disposes it when the network setting is reset.
    /// </summary>
    public class FormSelectMonitor : Form
    {
        /// <summary>
        /// The monitor chosen with OK; null until then.
        /// </summary>
        public MonitorList selected_monitor;

        private List<MonitorList> monitor_list;
        private ListView listView_Monitor;
        private Button button_OK;
        private Button button_Cancel;

        public FormSelectMonitor(List<MonitorList> monitors)
        {
            monitor_list = monitors;

            listView_Monitor = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Width = 360, Height = 160 };
            listView_Monitor.Columns.Add("Model", 140);
            listView_Monitor.Columns.Add("ID", 60);
            listView_Monitor.Columns.Add("IP address", 140);
            foreach (MonitorList monitor in monitor_list)
            {
                listView_Monitor.Items.Add(new ListViewItem(new string[] {
                    monitor.sdap.productName,
                    monitor.sdap.unitID.ToString(),
                    new IPAddress(monitor.sdap.ipAddress).ToString() }));
            }
            if (listView_Monitor.Items.Count > 0)
            {
                listView_Monitor.Items[0].Selected = true;
            }
            listView_Monitor.DoubleClick += new EventHandler(button_OK_Click);

            button_OK = new Button { Text = "OK" };
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            DialogLayout.arrange(this, "Monitor list", listView_Monitor, button_OK, button_Cancel);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // モニタ未選択はキャンセル扱い
            if (listView_Monitor.SelectedIndices.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            selected_monitor = monitor_list[listView_Monitor.SelectedIndices[0]];
            DialogResult = DialogResult.OK;
        }
    }
}
