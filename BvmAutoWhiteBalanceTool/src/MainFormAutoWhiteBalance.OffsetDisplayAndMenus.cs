/*
 * Shows the calibration offset for the chosen probe and colour in the two offset text boxes, and
 * wires up the main form's menus and drop-down controls. Each monitor family has its own offset
 * table and its own map from device-type name to table index. The name comes from the
 * reference-monitor combo box when the default target is measured data, and from a fixed family
 * default otherwise. Closing the target drop-down sets which reference controls are visible and
 * the auto-offset checkbox first, then applies the target and refreshes the offsets. Manuals and
 * the log folder open through the system shell, using xdg-open on Unix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        #region offsetClasses

        #region SetOffsetValue

        /// <summary>
        /// The device name defaults to entry 2 of the BVM type array, becomes the reference combo
        /// text for measured data, or entry 3 for DCINE. The list maps that name to an index
        /// string, which is parsed and used as the first table index. The last index picks x (0) or
        /// y (1), and the value is rounded to three decimals, so 0.31271 shows as 0.313.
        /// </summary>
        private void set_bvm_offset_value(int index_probe, int index_color)
        {
            var device_type = bvm_device_type_array[2].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                device_type = comboBox_ReferenceMonitorDevice.Text;
            }
            else if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCINE)
            {
                device_type = bvm_device_type_array[3].ToString();
            }

            var dev_index = int.Parse(bvm_device_type_list[device_type].ToString());
            var x_val = Math.Round(bvm_offset_list[dev_index, index_probe, index_color, 0], 3);
            var y_val = Math.Round(bvm_offset_list[dev_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x_val.ToString();
            textBox_Offsety.Text = y_val.ToString();
        }

        /// <summary>
        /// Works like the BVM version with this family's tables, but has no DCINE case: any target
        /// other than measured data uses entry 2.
        /// </summary>
        private void set_bvmx_offset_value(int index_probe, int index_color)
        {
            var device_type = bvmx_device_type_array[2].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                device_type = comboBox_ReferenceMonitorDevice.Text;
            }

            var dev_index = int.Parse(bvmx_device_type_list[device_type].ToString());
            var x_val = Math.Round(bvmx_offset_list[dev_index, index_probe, index_color, 0], 3);
            var y_val = Math.Round(bvmx_offset_list[dev_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x_val.ToString();
            textBox_Offsety.Text = y_val.ToString();
        }

        /// <summary>
        /// Same lookup as the other families, except the default device name is entry 1 of the PVMX
        /// type array, not entry 2.
        /// </summary>
        private void set_pvmx_offset_value(int index_probe, int index_color)
        {
            var device_type = pvmx_device_type_array[1].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                device_type = comboBox_ReferenceMonitorDevice.Text;
            }

            var dev_index = int.Parse(pvmx_device_type_list[device_type].ToString());
            var x_val = Math.Round(pvmx_offset_list[dev_index, index_probe, index_color, 0], 3);
            var y_val = Math.Round(pvmx_offset_list[dev_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x_val.ToString();
            textBox_Offsety.Text = y_val.ToString();
        }

        /// <summary>
        /// Same lookup against the BVMHX tables, with entry 2 as the default device name.
        /// </summary>
        private void set_bvmhx_offset_value(int index_probe, int index_color)
        {
            var device_type = bvmhx_device_type_array[2].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                device_type = comboBox_ReferenceMonitorDevice.Text;
            }

            var dev_index = int.Parse(bvmhx_device_type_list[device_type].ToString());
            var x_val = Math.Round(bvmhx_offset_list[dev_index, index_probe, index_color, 0], 3);
            var y_val = Math.Round(bvmhx_offset_list[dev_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x_val.ToString();
            textBox_Offsety.Text = y_val.ToString();
        }

        /// <summary>
        /// Same lookup against the PVMXXX00 tables, with entry 2 as the default device name.
        /// </summary>
        private void set_pvmxxx00_offset_value(int index_probe, int index_color)
        {
            var device_type = pvmxxx00_device_type_array[2].ToString();
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                device_type = comboBox_ReferenceMonitorDevice.Text;
            }

            var dev_index = int.Parse(pvmxxx00_device_type_list[device_type].ToString());
            var x_val = Math.Round(pvmxxx00_offset_list[dev_index, index_probe, index_color, 0], 3);
            var y_val = Math.Round(pvmxxx00_offset_list[dev_index, index_probe, index_color, 1], 3);

            textBox_Offsetx.Text = x_val.ToString();
            textBox_Offsety.Text = y_val.ToString();
        }

        /// <summary>
        /// Joins the zeros with the configured arithmeticPoint separator, so a '.' setting gives
        /// "0.0" and a ',' setting gives "0,0".
        /// </summary>
        private void set_offset_value_zero()
        {
            textBox_Offsetx.Text = "0" + global_status.target_value_setting.arithmeticPoint + "0";
            textBox_Offsety.Text = "0" + global_status.target_value_setting.arithmeticPoint + "0";
        }

        #endregion
        #endregion

        /// <summary>
        /// Committing a reference monitor changes which device row the offsets come from, so the
        /// offsets are recomputed.
        /// </summary>
        private void comboBox_ReferenceMonitorDevice_SelectionChangeCommitted(object sender, EventArgs e)
        {
            set_auto_offset_value();
        }

        #region OpenPDFMenu
        /// <summary>
        /// If the file does not exist, nothing happens and no message is shown; the returned
        /// process is not used.
        /// </summary>
        private void open_pdf_file(string file_path)
        {
            if (File.Exists(file_path))
            {
                Process process = open_with_shell(file_path);
            }
        }

        private static Process open_with_shell(string path)
        {
            // Mono does not hand a document or folder to the desktop, so on Unix xdg-open is
            // started with the path.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The path is wrapped in quotes so that spaces stay within a single argument.
                return Process.Start("xdg-open", "\"" + path + "\"");
            }
            return Process.Start(path);
        }

        /// <summary>
        /// Drops the last two parts of the executable path, the file name and its folder, then
        /// appends doc and the file name. For example, C:\app\bin\Tool.exe splits into C:, app,
        /// bin, Tool.exe; the loop keeps C: and app, giving C:\app\doc\ followed by the name.
        /// </summary>
        private void open_pdf_manual(string file_name)
        {
            var path = Application.ExecutablePath;
            string folderPath = "";
            var splitdata = path.Split(Path.DirectorySeparatorChar);

            for (int i = 0; i < splitdata.Length - 2; i++)
            {
                folderPath += splitdata[i];
                folderPath += Path.DirectorySeparatorChar;
            }
            folderPath += "doc" + Path.DirectorySeparatorChar + file_name;

            open_pdf_file(folderPath);
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each language menu item opens its own manual from the doc folder.
            open_pdf_manual("Monitor_AutoWhiteAdjustment_e.pdf");
        }

        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            open_pdf_manual("Monitor_AutoWhiteAdjustment_j.pdf");
        }
        #endregion

        private void toolStripMenuItemDebugBvm_Click(object sender, EventArgs e)
        {
            // The dialog gets global_status by reference plus a mode number (1 for BVM, 2 for PVM,
            // 3 for LMD, matching the menu items), and ShowDialog blocks until it closes.
            FormDebugData formDebugData = new FormDebugData(ref global_status, 1);
            formDebugData.ShowDialog();
        }

        private void toolStripMenuItemDebugPvm_Click(object sender, EventArgs e)
        {
            FormDebugData formDebugData = new FormDebugData(ref global_status, 2);
            formDebugData.ShowDialog();
        }

        private void toolStripMenuItemDebugLmd_Click(object sender, EventArgs e)
        {
            FormDebugData formDebugData = new FormDebugData(ref global_status, 3);
            formDebugData.ShowDialog();
        }
        private void comboBox_DefaultTarget_DropDownClosed(object sender, EventArgs e)
        {
            // Measured data needs a reference monitor, so the selector and its label are shown and
            // auto offset is unticked.
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                comboBox_ReferenceMonitorDevice.Visible = true;
                label_Reference.Visible = true;
                checkBox_AutoOffset.Checked = false;
            }
            else
            {
                comboBox_ReferenceMonitorDevice.Visible = false;
                label_Reference.Visible = false;
                // Auto offset is ticked only for the listed monitor types; for any other type the
                // checkbox keeps its current state.
                if (
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.BVM_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.BVM_310 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.PVM_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.PVM_310 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.BVMHX_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.PVMXXX00_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.BVMX_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.PVMX_300 ||
                    global_status.connected_monitor == (int)DeviceManage.MonitorType.BVMX_multi)
                {
                    checkBox_AutoOffset.Checked = true;
                }
            }
            // An empty selection skips both calls. Otherwise the target is applied and the offsets
            // refreshed after the checkbox and visibility have been updated.
            if (comboBox_DefaultTarget.Text != "")
            {
                setTargetValue(comboBox_DefaultTarget.Text);
                set_auto_offset_value();
            }
        }

        #region DropDownAddKeyEvents
        /// <summary>
        /// While the list is closed, Enter and the arrow keys are swallowed and F4 is sent to open
        /// it, so they open the list instead of changing the selection. Alt+Down returns early and
        /// is left to the combo box's own handling. While the list is open, Escape, F4 and Alt+Down
        /// close it. Space is always swallowed, and any other key passes through.
        /// </summary>
        private void comboBox_DefaultTarget_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppress keyboard input
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
            }
            // Show Dropdown
            else if (!comboBox_DefaultTarget.DroppedDown)
            {
                if (e.Alt && e.KeyCode == Keys.Down)
                {
                    return;
                }
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    SendKeys.Send("{F4}");
                }

            }
            // Dropdown close
            else
            {
                if ((e.KeyCode == Keys.Escape || e.KeyCode == Keys.F4) || (e.Alt && e.KeyCode == Keys.Down))
                {
                    e.Handled = true;
                    comboBox_DefaultTarget.DroppedDown = false;
                }
            }
        }

        /// <summary>
        /// Same key scheme as the default-target combo box, applied to the reference-monitor
        /// selector.
        /// </summary>
        private void comboBox_ReferenceMonitorDevice_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppress keyboard input
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
            }
            // Show Dropdown
            else if (!comboBox_ReferenceMonitorDevice.DroppedDown)
            {
                if (e.Alt && e.KeyCode == Keys.Down)
                {
                    return;
                }
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    SendKeys.Send("{F4}");
                }
            }
            // Dropdown close
            else
            {
                if ((e.KeyCode == Keys.Escape || e.KeyCode == Keys.F4) || (e.Alt && e.KeyCode == Keys.Down))
                {
                    e.Handled = true;
                    comboBox_ReferenceMonitorDevice.DroppedDown = false;
                }
            }
        }

        /// <summary>
        /// Same key scheme, applied to the LMD/PVM input-signal combo box.
        /// </summary>
        private void comboBox_LmdPvmInputSignal_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppress keyboard input
            if (e.KeyCode == Keys.Space)
            {
                e.Handled = true;
            }
            // Show Dropdown
            else if (!comboBox_LmdPvmInputSignal.DroppedDown)
            {
                if (e.Alt && e.KeyCode == Keys.Down)
                {
                    return;
                }
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    SendKeys.Send("{F4}");
                }
            }
            // Dropdown close
            else
            {
                if ((e.KeyCode == Keys.Escape || e.KeyCode == Keys.F4) || (e.Alt && e.KeyCode == Keys.Down))
                {
                    e.Handled = true;
                    comboBox_LmdPvmInputSignal.DroppedDown = false;
                }
            }
        }

        #endregion

        private void maintenanceToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void comboBox_DefaultTarget_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void openlogfolder_Click(object sender, EventArgs e)
        {
            // The folder the adjustment writes its logs to (ADJUST_LOG_FILE, MAKE_MATRIX_LOG_FILE).
            string folder_path = (program_data_file_save_path + LOG_FOLDER).Replace('\\', Path.DirectorySeparatorChar);
            // Makes sure the folder exists before the shell is asked to open it; this does nothing
            // if it is already there.
            Directory.CreateDirectory(folder_path);
            open_with_shell(folder_path);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, and the base form then
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
