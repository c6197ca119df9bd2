using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        /// <summary>
        /// Asks for confirmation in a modal dialog centered on the form; on OK it reloads the BVM,
        /// BVMx and BVM HX offset tables in that order and refreshes the shown offsets only if
        /// every reload succeeded.
        /// </summary>
        private void bVMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSelectOkorCancel dialog = new FormSelectOkorCancel(Properties.Resources.MAIN_FORM_ASK_OFFSET_VALUE_RESET_BVM, Properties.Resources.MAIN_FORM_FORM_TITLE);
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult rt = dialog.ShowDialog();
            if (DialogResult.OK == rt)
            {
                // Each helper has already shown its error box when it returns false; returning
                // here skips the remaining families and the offset refresh.
                if (!reset_offset_value_bvm()) return;
                if (!reset_offset_value_bvmx()) return;
                if (!reset_offset_value_bvmhx()) return;
                // Refreshes textBox_Offsetx/y from the freshly loaded tables;
                // set_auto_offset_value repeats the checkbox test itself.
                if (checkBox_AutoOffset.Checked) set_auto_offset_value();
            }
        }

        /// <summary>
        /// Reloads both the plain BVM table and the BVM XYZ table from program_data_file_save_path;
        /// the XYZ load runs only after the plain load succeeds, and either failure shows one
        /// reset-error box and yields false.
        /// </summary>
        private bool reset_offset_value_bvm()
        {
            if (!load_offset_value_bvm(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }
            else if (!load_offset_value_bvm_xyz(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same confirmation flow as the BVM menu, but for the PVM, PVMx and PVM xxx00 tables in
        /// that order.
        /// </summary>
        private void pVMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSelectOkorCancel dialog = new FormSelectOkorCancel(Properties.Resources.MAIN_FORM_ASK_OFFSET_VALUE_RESET_PVM, Properties.Resources.MAIN_FORM_FORM_TITLE);
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult rt = dialog.ShowDialog();
            if (DialogResult.OK == rt)
            {
                if (!reset_offset_value_pvm()) return;
                if (!reset_offset_value_pvmx()) return;
                if (!reset_offset_value_pvmxxx00()) return;
                if (checkBox_AutoOffset.Checked) set_auto_offset_value();
            }
        }

        /// <summary>
        /// Reloads only the PVM table; unlike the BVM reset there is no second table to load here.
        /// </summary>
        private bool reset_offset_value_pvm()
        {
            if (!load_offset_value_pvm(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reloads the BVMx table and reports failure with the shared reset-error message; the
        /// PVMx, BVM HX and PVM xxx00 helpers below follow the same pattern with their own loaders.
        /// </summary>
        private bool reset_offset_value_bvmx()
        {
            if (!load_offset_value_bvmx(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        private bool reset_offset_value_pvmx()
        {
            if (!load_offset_value_pvmx(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        private bool reset_offset_value_bvmhx()
        {
            if (!load_offset_value_bvmhx(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        private bool reset_offset_value_pvmxxx00()
        {
            if (!load_offset_value_pvmxxx00(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the LMD table after confirmation. The result of reset_offset_value_lmd is not
        /// checked, so the auto-offset refresh runs even after a failed load, whose error box has
        /// already been shown.
        /// </summary>
        private void lMDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSelectOkorCancel dialog = new FormSelectOkorCancel(Properties.Resources.MAIN_FORM_ASK_OFFSET_VALUE_RESET_LMD, Properties.Resources.MAIN_FORM_FORM_TITLE);
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult rt = dialog.ShowDialog();
            if (DialogResult.OK == rt)
            {
                reset_offset_value_lmd();
                if (checkBox_AutoOffset.Checked) set_auto_offset_value();
            }
        }

        private bool reset_offset_value_lmd()
        {
            if (!load_offset_value_lmd(program_data_file_save_path, true))
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_AUTO_OFFSET_VALUE_RESET_ERROR);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reloads every family after one confirmation, in the order BVM (with XYZ), PVM, LMD,
        /// BVMx, PVMx, BVM HX, PVM xxx00; a failure stops the chain, so the families after the
        /// failing one are not reloaded and the offsets are not refreshed.
        /// </summary>
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSelectOkorCancel dialog = new FormSelectOkorCancel(Properties.Resources.MAIN_FORM_ASK_OFFSET_VALUE_RESET_ALL, Properties.Resources.MAIN_FORM_FORM_TITLE);
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult rt = dialog.ShowDialog();
            if (DialogResult.OK == rt)
            {
                if (!reset_offset_value_bvm()) return;
                if (!reset_offset_value_pvm()) return;
                if (!reset_offset_value_lmd()) return;
                if (!reset_offset_value_bvmx()) return;
                if (!reset_offset_value_pvmx()) return;
                if (!reset_offset_value_bvmhx()) return;
                if (!reset_offset_value_pvmxxx00()) return;
                if (checkBox_AutoOffset.Checked) set_auto_offset_value();
            }
        }

        /// <summary>
        /// Handles NetworkChange.NetworkAddressChanged, which is raised off the UI thread. It
        /// closes any open adapter-selection form and, when the previously chosen adapter address
        /// is no longer on any interface and adapter setup had been completed, tears the network
        /// state down through resetNetworkSetting.
        /// </summary>
        private void systemEventIpAddrChanged(object sender, EventArgs e)
        {
            // Form controls may only be touched on the thread that created them, so the call
            // re-enters this same method through Invoke with the original arguments and blocks
            // until the UI thread has run it.
            if (this.InvokeRequired)
            {
                System.Net.NetworkInformation.NetworkAddressChangedEventHandler s = new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(systemEventIpAddrChanged);
                Invoke(s, new object[] { sender, e });
            }
            else
            {
                System.Net.NetworkInformation.NetworkInterface[] nis;
                bool change;

                // A fresh snapshot of the interfaces is taken on each event, so the check reflects
                // the addresses present right now.
                nis = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                // change starts true and is cleared as soon as any unicast address on any
                // interface matches the stored address. The break only leaves the inner loop; the
                // outer loop keeps scanning, but nothing there can set change back to true.
                change = true;
                foreach (System.Net.NetworkInformation.NetworkInterface ni in nis)
                {
                    System.Net.NetworkInformation.IPInterfaceProperties ip_prop = ni.GetIPProperties();
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation address in ip_prop.UnicastAddresses)
                    {
                        // The comparison is on strings, so the stored value must be in the same
                        // textual form that IPAddress.ToString produces.
                        if (global_status.selectNetworkAdapterIpAddr == address.Address.ToString())
                        {
                            change = false;
                            break;
                        }
                    }
                }

                // Any open adapter-selection form is closed on every address change, whether or
                // not the selected address survived.
                if (formNetworkAdaptor != null)
                {
                    if (formNetworkAdaptor.IsDisposed == false)
                    {
                        // This branch already runs on the UI thread, so Invoke executes
                        // closeSelectNetworkAdapterForm synchronously before the change test
                        // below.
                        Invoke(new MethodInvoker(closeSelectNetworkAdapterForm));
                    }
                }

                if (change)
                {
                    // A missing address only triggers a reset once adapter setup is done;
                    // resetNetworkSetting clears this flag, so further address changes do not
                    // reset again until the flag is set once more.
                    if (global_status.doneNetwrokAdapterSetting)
                    {
                        Invoke(new MethodInvoker(resetNetworkSetting));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the network side to its pre-setup state: closes the UDP channel, stops the
        /// timer, drops the discovered monitor list and puts the connection controls back to LAN
        /// mode with connecting disabled.
        /// </summary>
        private void resetNetworkSetting()
        {
            // Called with no null test, so global_status.sdapUdp must exist whenever this runs;
            // the address-change handler calls it only after setup has completed.
            global_status.sdapUdp.close();

            // Nulling after Dispose lets this method run again without disposing the same timer
            // twice.
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }

            // A new empty list replaces the old one rather than clearing it, so code still holding
            // the old list reference keeps its old contents.
            global_status.sdapList = new List<MonitorList>();

            // thread_remove_monitor_list must already exist here; manual_reset_remove_monitor is
            // reset only while that thread is still alive.
            if (thread_remove_monitor_list.IsAlive)
            {
                manual_reset_remove_monitor.Reset();
            }

            button_ShowList.Enabled = false;


            // Forces LAN mode and disables the peer-to-peer option; the flag cleared next stops
            // the address handler from resetting again.
            radioButton_Lan.Checked = true;
            radioButton_PeerToPeer.Enabled = false;
            global_status.doneNetwrokAdapterSetting = false;
            button_ConnectMonitor.Enabled = false;

            // The monitor selection form belongs to the old network state; it is disposed and
            // dropped only when it exists and has not already been disposed.
            if (formSelectMonitor != null)
            {
                if (formSelectMonitor.IsDisposed == false)
                {
                    formSelectMonitor.Dispose();
                    formSelectMonitor = null;
                }
            }
        }

        /// <summary>
        /// Runs through Invoke from the address handler, which has already checked that
        /// formNetworkAdaptor is non-null and not disposed; it does no check of its own.
        /// </summary>
        private void closeSelectNetworkAdapterForm()
        {
            formNetworkAdaptor.Dispose();
            formNetworkAdaptor = null;
        }

        private void MainFormAutoWhiteBalance_Load(object sender, EventArgs e)
        {
            // NetworkChange is static, so from here on the event holds a reference to this form
            // until the handler is removed in FormClosed.
            System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged += new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(systemEventIpAddrChanged);
        }

        private void MainFormAutoWhiteBalance_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal; without the removal the static event would keep calling
            // into a closed form.
            System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged -= new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(systemEventIpAddrChanged);
        }

        /// <summary>
        /// Rebuilds comboBox_DefaultTarget for the connected monitor family, then selects the first
        /// entry, shows the reference-device controls and clears the auto-offset checkbox.
        /// </summary>
        private void setDefaultTargetMenuList()
        {
            // Clearing first keeps entries of a previously connected family out of the list, since
            // every branch below only appends.
            this.comboBox_DefaultTarget.Items.Clear();

            if (global_status.connected_monitor == McLineupType.BVM)
            {
                // For BVM the monitor's signal format picks between the XYZ target list and the
                // plain one; set_auto_offset_value applies the same test to pick the matching
                // color map.
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    setBVMXYZDefaultTargetList();
                }
                else
                {
                    setBVMDefaultTargetList();
                }
            }
            else if ((global_status.connected_monitor == McLineupType.LMD_V2)
                || (global_status.connected_monitor == McLineupType.PVM_V2))
            {
                // LMD_V2 and PVM_V2 share one list, the display array DefaultColorListLmdPvmShow,
                // while the LMD and PVM CSV writers iterate DefaultColorListLmdPvm instead.
                setLmdPvmDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.PVM_A)
            {
                setPvmaDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.LMDa)
            {
                setLmdaDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.BVMx)
            {
                setBvmxDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.PVMx)
            {
                setPvmxDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.BVM_HX)
            {
                setBvmhxDefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
            {
                setPvmxxx00DefaultTargetList();
            }
            else if (global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
            {
                // BVM_HX_xxx10 has its own helper, but it fills the same DefaultColorListBvmhx
                // entries as BVM_HX, matching set_auto_offset_value, which looks BVM_HX_xxx10
                // targets up in bvmhx_default_color_list.
                setBvmhxxx10DefaultTargetList();
            }
            else
            {
                // Any other value, McLineupType.None included, falls back to the plain BVM list.
                setBVMDefaultTargetList();
            }

            // Setting SelectedIndex to 0 requires the chosen list to hold at least one entry; on
            // an empty list it throws ArgumentOutOfRangeException.
            this.comboBox_DefaultTarget.SelectedIndex = 0;
            this.comboBox_ReferenceMonitorDevice.Visible = true;
            this.label_Reference.Visible = true;
            // Auto offset is switched off after every rebuild, so it has to be checked again for
            // the new target set.
            this.checkBox_AutoOffset.Checked = false;
        }

        /// <summary>
        /// Each list helper appends its array in order; the array's first element becomes the
        /// default selection because setDefaultTargetMenuList then selects index 0.
        /// </summary>
        private void setLmdPvmDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListLmdPvmShow.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListLmdPvmShow[i]);
            }
        }

        private void setBVMXYZDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListBVMXYZ.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListBVMXYZ[i]);
            }
        }

        private void setBVMDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListBVM.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListBVM[i]);
            }
        }

        private void setPvmaDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListPVMA.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListPVMA[i]);
            }
        }

        private void setLmdaDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListLMDA.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListLMDA[i]);
            }
        }

        private void setBvmxDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListBvmx.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListBvmx[i]);
            }
        }

        private void setPvmxDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListPvmx.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListPvmx[i]);
            }
        }

        private void setBvmhxDefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListBvmhx.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListBvmhx[i]);
            }
        }

        private void setPvmxxx00DefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListPvmxxx00.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListPvmxxx00[i]);
            }
        }

        /// <summary>
        /// Fills the list from DefaultColorListBvmhx, the same array setBvmhxDefaultTargetList
        /// uses.
        /// </summary>
        private void setBvmhxxx10DefaultTargetList()
        {
            for (int i = 0; i < DefaultColorListBvmhx.Length; i++)
            {
                this.comboBox_DefaultTarget.Items.Add(DefaultColorListBvmhx[i]);
            }
        }

        /// <summary>
        /// Writes all eight offset tables, one CSV file per family, each to
        /// program_data_file_save_path plus its file-name constant. The writers run in sequence, so
        /// an exception in one propagates and the writers after it do not run.
        /// </summary>
        private void save_user_offset_file()
        {
            write_bvm_offset_file(program_data_file_save_path);
            write_bvm_xyz_offset_file(program_data_file_save_path);
            write_pvm_offset_file(program_data_file_save_path);
            write_lmd_offset_file(program_data_file_save_path);
            write_bvmx_offset_file(program_data_file_save_path);
            write_pvmx_offset_file(program_data_file_save_path);
            write_bvmhx_offset_file(program_data_file_save_path);
            write_pvmxxx00_offset_file(program_data_file_save_path);
        }

        /// <summary>
        /// Writes the BVM offset table as CSV: a header row of device names, a row of x/y column
        /// labels, then one row per target color and probe holding the rounded x and y offset of
        /// every device. Rows are grouped by color first, then by probe, following the loop order.
        /// </summary>
        private void write_bvm_offset_file(string path)
        {
            // The file name is appended directly to path, so path must already end with a
            // directory separator; StreamWriter(string) creates the file or overwrites an existing
            // one.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + BVM_OFFSET_FILE_NAME);
            // Both header strings start with one separator and gain another before each device, so
            // the probe and target columns stay empty in the header rows. With one device named A
            // and separator ',', line becomes ",,A," and line_title ",,x,y", while a data row
            // reads probe,target,x,y.
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < bvm_device_type_array.Count; i++)
            {
                line = line + csv_split_point + bvm_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            // The header rows hold no numbers, so with ';' as separator only the separator is
            // rewritten to ','.
            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            // DefaultColorListBVM supplies both the target label written to each row and the key
            // into bvm_default_color_list that yields the level index.
            for (int i = 0; i < DefaultColorListBVM.Length; i++)
            {
                // A probe's position j in probe_array is also its index into the offset table, so
                // probe_array's order must match the table's probe dimension.
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListBVM[i];
                    // The map value is parsed through its string form, so each stored value must
                    // print as an integer; a missing key or a non-integer value throws here and
                    // the file is left partly written.
                    int level_index = int.Parse(bvm_default_color_list[DefaultColorListBVM[i]].ToString());
                    for (int indentifier = 0; indentifier < bvm_device_type_array.Count; indentifier++)
                    {
                        // bvm_offset_list is indexed [device, probe, level, coordinate], with
                        // coordinate 0 for x and 1 for y; rounding to three decimals turns 0.31249
                        // into 0.312 before it is written.
                        double x = Math.Round(bvm_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(bvm_offset_list[indentifier, j, level_index, 1], 3);

                        // Each device adds an x and a y column, giving probe, target, x1, y1, x2,
                        // y2 and so on.
                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        // double.ToString uses the current culture, so under a comma decimal mark
                        // a row such as "P;T;0,312;0,305" becomes "P;T;0.312;0.305" after the
                        // first Replace and "P,T,0.312,0.305" after the second. The order matters:
                        // swapping the two calls would turn the separators into dots as well.
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// Same CSV layout as write_bvm_offset_file, but for the BVM XYZ device set, with targets
        /// from DefaultColorListBVMXYZ and values from bvm_xyz_offset_list.
        /// </summary>
        private void write_bvm_xyz_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + BVM_XYZ_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < bvm_xyz_device_type_array.Count; i++)
            {
                line = line + csv_split_point + bvm_xyz_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListBVMXYZ.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListBVMXYZ[i];
                    int level_index = int.Parse(bvm_xyz_default_color_list[DefaultColorListBVMXYZ[i]].ToString());
                    for (int indentifier = 0; indentifier < bvm_xyz_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(bvm_xyz_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(bvm_xyz_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// LMD table in the same layout; its targets come from DefaultColorListLmdPvm and its level
        /// indices from pvm_lmd_default_color_list, which the PVM writer shares.
        /// </summary>
        private void write_lmd_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + LMD_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < lmd_device_type_array.Count; i++)
            {
                line = line + csv_split_point + lmd_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListLmdPvm.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListLmdPvm[i];
                    int level_index = int.Parse(pvm_lmd_default_color_list[DefaultColorListLmdPvm[i]].ToString());
                    for (int indentifier = 0; indentifier < lmd_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(lmd_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(lmd_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// PVM counterpart of the LMD writer: same target list and color map, but the PVM device
        /// set and pvm_offset_list.
        /// </summary>
        private void write_pvm_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + PVM_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < pvm_device_type_array.Count; i++)
            {
                line = line + csv_split_point + pvm_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListLmdPvm.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListLmdPvm[i];
                    int level_index = int.Parse(pvm_lmd_default_color_list[DefaultColorListLmdPvm[i]].ToString());
                    for (int indentifier = 0; indentifier < pvm_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(pvm_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(pvm_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// BVMx table in the shared CSV layout, using the BVMx device names, targets, color map and
        /// offsets.
        /// </summary>
        private void write_bvmx_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + BVMX_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < bvmx_device_type_array.Count; i++)
            {
                line = line + csv_split_point + bvmx_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListBvmx.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListBvmx[i];
                    int level_index = int.Parse(bvmx_default_color_list[DefaultColorListBvmx[i]].ToString());
                    for (int indentifier = 0; indentifier < bvmx_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(bvmx_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(bvmx_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// PVMx table in the shared CSV layout, using the PVMx device names, targets, color map and
        /// offsets.
        /// </summary>
        private void write_pvmx_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + PVMX_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < pvmx_device_type_array.Count; i++)
            {
                line = line + csv_split_point + pvmx_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListPvmx.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListPvmx[i];
                    int level_index = int.Parse(pvmx_default_color_list[DefaultColorListPvmx[i]].ToString());
                    for (int indentifier = 0; indentifier < pvmx_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(pvmx_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(pvmx_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// BVM HX table in the shared CSV layout; set_auto_offset_value reads BVM_HX_xxx10 offsets
        /// from this same table.
        /// </summary>
        private void write_bvmhx_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + BVMHX_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < bvmhx_device_type_array.Count; i++)
            {
                line = line + csv_split_point + bvmhx_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListBvmhx.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListBvmhx[i];
                    int level_index = int.Parse(bvmhx_default_color_list[DefaultColorListBvmhx[i]].ToString());
                    for (int indentifier = 0; indentifier < bvmhx_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(bvmhx_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(bvmhx_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// PVM xxx00 table in the shared CSV layout, using its own device names, targets, color map
        /// and offsets.
        /// </summary>
        private void write_pvmxxx00_offset_file(string path)
        {
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + PVMXXX00_OFFSET_FILE_NAME);
            string line = csv_split_point;
            string line_title = csv_split_point;
            for (int i = 0; i < pvmxxx00_device_type_array.Count; i++)
            {
                line = line + csv_split_point + pvmxxx00_device_type_array[i].ToString() + csv_split_point;
                line_title = line_title + csv_split_point + "x" + csv_split_point + "y";
            }

            if (csv_split_point == ";")
            {
                line = line.Replace(';', ',');
                line_title = line_title.Replace(';', ',');
            }

            sw.WriteLine(line);
            sw.WriteLine(line_title);

            for (int i = 0; i < DefaultColorListPvmxxx00.Length; i++)
            {
                for (int j = 0; j < probe_array.Count; j++)
                {
                    string line_data = probe_array[j].ToString() + csv_split_point + DefaultColorListPvmxxx00[i];
                    int level_index = int.Parse(pvmxxx00_default_color_list[DefaultColorListPvmxxx00[i]].ToString());
                    for (int indentifier = 0; indentifier < pvmxxx00_device_type_array.Count; indentifier++)
                    {
                        double x = Math.Round(pvmxxx00_offset_list[indentifier, j, level_index, 0], 3);
                        double y = Math.Round(pvmxxx00_offset_list[indentifier, j, level_index, 1], 3);

                        line_data = line_data + csv_split_point + x.ToString() + csv_split_point;
                        line_data = line_data + y.ToString();
                    }

                    if (csv_split_point == ";")
                    {
                        line_data = line_data.Replace(',', '.');
                        line_data = line_data.Replace(';', ',');
                    }

                    sw.WriteLine(line_data);
                }
            }

            sw.Close();
        }

        /// <summary>
        /// Shows the stored offset for the current probe, target and reference device in
        /// textBox_Offsetx/y. It zeroes the fields through set_offset_value_zero when a selection
        /// is blank or no monitor is connected.
        /// </summary>
        private void set_auto_offset_value()
        {
            // Whatever the caller, the text boxes are left untouched while auto offset is off.
            if (!checkBox_AutoOffset.Checked)
            {
                return;
            }

            // Both the reference-device and the probe selection must be non-empty; if either is
            // blank the offsets are zeroed instead of looked up.
            if ((comboBox_ReferenceMonitorDevice.Text != "") 
                 && (comboBox_ReferenceMonitorDevice.Text != null) 
                 && (comboBox_SelectProbe.Text != "") 
                 && (comboBox_SelectProbe.Text != null))
            {
                // probe_list maps the probe's display text to its index in the offset tables'
                // probe dimension.
                int index_probe = int.Parse(probe_list[comboBox_SelectProbe.Text].ToString());
                bool rs = int.TryParse(probe_list[comboBox_SelectProbe.Text].ToString(), out index_probe);

                if (rs == false)
                {
                    set_offset_value_zero();
                }
                else
                {
                    // Each connected family maps the target text through its own color map and
                    // hands the probe and level indices to its setter; a monitor value with no
                    // branch here leaves the text boxes as they were.
                    if (global_status.connected_monitor == McLineupType.None)
                    {
                        set_offset_value_zero();
                    }
                    else if (global_status.connected_monitor == McLineupType.BVM)
                    {
                        int index_color;
                        if (global_status.select_monitor_setting.is_signal_format_xyz)
                        {
                            index_color = int.Parse(bvm_xyz_default_color_list[comboBox_DefaultTarget.Text].ToString());
                            set_bvm_xyz_offset_value(index_probe, index_color);
                        }
                        else
                        {
                            index_color = int.Parse(bvm_default_color_list[comboBox_DefaultTarget.Text].ToString());
                            set_bvm_offset_value(index_probe, index_color);
                        }
                    }
                    else if ((global_status.connected_monitor == McLineupType.LMD_V2) || (global_status.connected_monitor == McLineupType.LMDa))
                    {
                        // LMDa shares the LMD table and the LMD/PVM color map with LMD_V2, so each
                        // target text in DefaultColorListLMDA must also be a key in
                        // pvm_lmd_default_color_list.
                        int index_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_lmd_offset_value(index_probe, index_color);
                    }
                    else if ((global_status.connected_monitor == McLineupType.PVM_V2) || (global_status.connected_monitor == McLineupType.PVM_A))
                    {
                        // PVM_A likewise reads the PVM table through the shared LMD/PVM color map,
                        // although its target list comes from DefaultColorListPVMA.
                        int index_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_pvm_offset_value(index_probe, index_color);
                    }
                    else if (global_status.connected_monitor == McLineupType.BVMx)
                    {
                        int index_color = int.Parse(bvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_bvmx_offset_value(index_probe, index_color);
                    }
                    else if (global_status.connected_monitor == McLineupType.PVMx)
                    {
                        int index_color = int.Parse(pvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_pvmx_offset_value(index_probe, index_color);
                    }
                    else if ((global_status.connected_monitor == McLineupType.BVM_HX)
                             || (global_status.connected_monitor == McLineupType.BVM_HX_xxx10))
                    {
                        // Both BVM HX variants use the BVM HX color map and table.
                        int index_color = int.Parse(bvmhx_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_bvmhx_offset_value(index_probe, index_color);
                    }
                    else if (global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
                    {
                        int index_color = int.Parse(pvmxxx00_default_color_list[comboBox_DefaultTarget.Text].ToString());
                        set_pvmxxx00_offset_value(index_probe, index_color);
                    }
                }
            }
            else
            {
                set_offset_value_zero();
            }
        }

        /// <summary>
        /// Reads x and y for one reference device, probe and color level from pvm_offset_list,
        /// rounds them to three decimals and writes them as current-culture strings into the offset
        /// boxes.
        /// </summary>
        private void set_pvm_offset_value(int index_probe, int index_color)
        {
            // By default the second PVM device entry is the reference; only the measured-data
            // target uses the device picked in comboBox_ReferenceMonitorDevice.
            // pvm_device_type_array needs at least two entries.
            string reference_name = pvm_device_type_array[1].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                reference_name = comboBox_ReferenceMonitorDevice.Text;
            }

            // The chosen name is mapped back to its device index, so the reference combo text must
            // be a key in pvm_device_type_list.
            int reference_index = int.Parse(pvm_device_type_list[reference_name].ToString());
            // For example, a stored x of 0.31249 becomes 0.312 and is shown as "0.312", or as
            // "0,312" under a comma-decimal culture.
            double x = Math.Round(pvm_offset_list[reference_index, index_probe, index_color, 0], 3);
            double y = Math.Round(pvm_offset_list[reference_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x.ToString();
            textBox_Offsety.Text = y.ToString();
        }

        /// <summary>
        /// LMD version of set_pvm_offset_value, with the same default of device entry 1 and the
        /// same measured-data override, but using the LMD device map and table.
        /// </summary>
        private void set_lmd_offset_value(int index_probe, int index_color)
        {
            string reference_name = lmd_device_type_array[1].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                reference_name = comboBox_ReferenceMonitorDevice.Text;
            }

            int reference_index = int.Parse(lmd_device_type_list[reference_name].ToString());
            double x = Math.Round(lmd_offset_list[reference_index, index_probe, index_color, 0], 3);
            double y = Math.Round(lmd_offset_list[reference_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x.ToString();
            textBox_Offsety.Text = y.ToString();
        }

        /// <summary>
        /// BVM XYZ version with two special cases: measured data uses the user-chosen reference
        /// device and the calibration-white target uses device entry 3, while every other target
        /// uses entry 2. bvm_xyz_device_type_array therefore needs at least three entries, and four
        /// when calibration white is selected.
        /// </summary>
        private void set_bvm_xyz_offset_value(int index_probe, int index_color)
        {
            string reference_name = bvm_xyz_device_type_array[2].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                reference_name = comboBox_ReferenceMonitorDevice.Text;
            }
            else if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE)
            {
                reference_name = bvm_xyz_device_type_array[3].ToString();
            }

            int reference_index = int.Parse(bvm_xyz_device_type_list[reference_name].ToString());
            double x = Math.Round(bvm_xyz_offset_list[reference_index, index_probe, index_color, 0], 3);
            double y = Math.Round(bvm_xyz_offset_list[reference_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x.ToString();
            textBox_Offsety.Text = y.ToString();
        }
    }
}
