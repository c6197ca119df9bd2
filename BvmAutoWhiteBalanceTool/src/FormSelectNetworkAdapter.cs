/*
 * Builds the adapter list once, in the constructor, so addresses that appear after the window
 * opens are not offered. The GlobalStatus reference is kept in a field and written only by the OK
 * handler, which double-click also runs. The stored value is the text form of the chosen address,
 * and the next opening compares the same text to preselect it.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// Window for choosing the network adapter the tool listens on for monitors. Lists this
    /// machine's IPv4 addresses (loopback included); OK stores the chosen address in
    /// global_status.selectNetworkAdapterIpAddr and returns DialogResult.OK. The main window keeps
    /// one instance and disposes it when the network setting is reset.
    /// </summary>
    public class FormSelectNetworkAdapter : Form
    {
        private GlobalStatus global_status;

        private ListBox listBox_Adapter;
        private Button button_OK;
        private Button button_Cancel;

        public FormSelectNetworkAdapter(ref GlobalStatus status)
        {
            // Copies the reference, so the OK handler's write lands in the caller's own
            // GlobalStatus object.
            this.global_status = status;

            listBox_Adapter = new ListBox { Width = 360, Height = 120 };
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
                {
                    // IPv6 addresses are skipped. An interface with several IPv4 addresses gives
                    // one entry per address.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        listBox_Adapter.Items.Add(new AdapterItem(ni.Name, address.Address.ToString()));
                    }
                }
            }
            // 前回選択したアダプタを選んでおく
            for (int i = 0; i < listBox_Adapter.Items.Count; i++)
            {
                // Plain string equality with the stored text. If the same address is listed under
                // two interfaces, the later entry ends up selected.
                if (((AdapterItem)listBox_Adapter.Items[i]).address == global_status.selectNetworkAdapterIpAddr)
                {
                    listBox_Adapter.SelectedIndex = i;
                }
            }
            // With no match, the first entry is preselected so OK always has something to store
            // while the list is not empty.
            if (listBox_Adapter.SelectedIndex < 0 && listBox_Adapter.Items.Count > 0)
            {
                listBox_Adapter.SelectedIndex = 0;
            }
            // Double-click runs the same handler as OK, so it also stores the address and closes
            // the window.
            listBox_Adapter.DoubleClick += new EventHandler(button_OK_Click);

            // The OK button has no DialogResult of its own. The handler sets it, which closes the
            // modal window.
            button_OK = new Button { Text = "OK" };
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            DialogLayout.arrange(this, "Network adapter", listBox_Adapter, button_OK, button_Cancel);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // アダプタ未選択はキャンセル扱い
            if (listBox_Adapter.SelectedItem == null)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            global_status.selectNetworkAdapterIpAddr = ((AdapterItem)listBox_Adapter.SelectedItem).address;
            DialogResult = DialogResult.OK;
        }

        // 一覧の1行(アダプタ名とアドレス)
        private class AdapterItem
        {
            public readonly string name;
            public readonly string address;

            public AdapterItem(string name, string address)
            {
                this.name = name;
                this.address = address;
            }

            public override string ToString()
            {
                // The list box displays items through ToString: the address, two spaces, then the
                // interface name in parentheses.
                return address + "  (" + name + ")";
            }
        }
    }
}
