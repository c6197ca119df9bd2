/*
 * Event handlers and helpers of the main window for the targets, monitor discovery and connection,
 * the probe, and starting the adjustment. Discovery runs on two background paths that share
 * sdapList under sync_object_sdap_list. A timer started by Network setup drains SDAP packets into
 * the list every 500 ms, and threadRemoveMonitorList, released by manual_reset_remove_monitor,
 * prunes stale entries each second. The UI copies that list for the monitor dialog and looks up
 * the typed unit id in it to connect. Probe calls go through sync_object_probe and monitor checks
 * through sync_object_network, and the adjustment runs as a modal window that shares
 * global_status.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        #region 接続モニタのコード(McLineupType の別名)
        /// <summary>
        /// Each alias equals the McLineupType code stored in global_status.connected_monitor, so
        /// these compare directly with it.
        /// </summary>
        private static class MonitorData
        {
            public const int NOT_CONNECTED = McLineupType.None;
            public const int NBM220_ID = McLineupType.BVM;
            public const int BM240_ID = McLineupType.LMD_V2;
            public const int BM170_ID = McLineupType.PVM_V2;
            public const int RISH_PVM_A170_ID = McLineupType.PVM_A;
            public const int RISH_LMD_A240_ID = McLineupType.LMDa;
            public const int RISH_BVM_X171_ID = McLineupType.BVMx;
            public const int RISH_PVM_X180_ID = McLineupType.PVMx;
            public const int RISH_BVM_HX310_ID = McLineupType.BVM_HX;
            public const int RISH_PVM_X180_D2000 = McLineupType.PVM_HX_xxx00;
            public const int RISH_BVM_HX310_D3100 = McLineupType.BVM_HX_xxx10;
        }

        /// <summary>
        /// Enum view of the same family codes, so connected_monitor can be cast to it and switched
        /// on by name.
        /// </summary>
        private enum TYPE_BVM
        {
            BVM = McLineupType.BVM,
            LMD = McLineupType.LMD_V2,
            PVM = McLineupType.PVM_V2,
            TVM = McLineupType.PVM_A,
            HLM = McLineupType.LMDa,
            BVMX = McLineupType.BVMx,
            PVMX = McLineupType.PVMx,
            BVMHX = McLineupType.BVM_HX,
            PVMXXX00 = McLineupType.PVM_HX_xxx00,
            BVMGMK = McLineupType.BVM_HX_xxx10,
        }

        // オフセット自動設定を行うモニタ(comboBox_DefaultTarget_DropDownClosed)
        private static class DeviceManage
        {
            /// <summary>
            /// BVMX_300 and BVMX_multi share BVMx's value. A switch on MonitorType can therefore
            /// list only one of them as a case, and turning that value into text yields just one of
            /// the two names.
            /// </summary>
            public enum MonitorType
            {
                BVM_300 = McLineupType.BVM,
                BVM_310 = McLineupType.BVM_HX_xxx10,
                PVM_300 = McLineupType.PVM_V2,
                PVM_310 = McLineupType.PVM_A,
                BVMX_300 = McLineupType.BVMx,
                BVMX_multi = McLineupType.BVMx,
                PVMX_300 = McLineupType.PVMx,
                BVMHX_300 = McLineupType.BVM_HX,
                PVMXXX00_300 = McLineupType.PVM_HX_xxx00,
            }
        }

        // 自動色温度調整の目標輝度モード(モニタが返す値)
        private enum VALUE_COLOR_TEMPERATURE_TARGET_LUMINANCE_MODE
        {
            /// <summary>
            /// Each member carries the monitor's numeric code for a picture preset and signal
            /// format pair, so a value read from the monitor can be cast straight to this enum.
            /// </summary>
            MATRIX_709 = (int)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709,
            MATRIX_DCI = (int)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709,
            XYZ = (int)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ,
            XYZ_DCI = (int)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ,
        }
        #endregion

        #region オフセット表の添字
        // 参照デバイスリスト内の位置
        private enum BVM_DEVICE { INDEX_CAL_XYZ = 2, INDEX_CAL_DCINE = 3 }
        /// <summary>
        /// Positions in each family's reference device list that the offset table is indexed by;
        /// PVM and LMD both use 1.
        /// </summary>
        private enum BVM_XYZ_DEVICE { INDEX_CAL_XYZ = 2, INDEX_CAL_WHITE = 3 }
        private enum LMD_DEVICE { INDEX_CAL_LMD = 1 }
        private enum PVM_DEVICE { INDEX_CAL_LMD = 1 }
        private enum PVM_XXX00_DEVICE { INDEX_CAL_XYZ = 2 }
        // オフセットデータの列
        private enum OFFSET_DATA_TYPE { INDEX_OFFSET_X = OFFSET_DATA_x, INDEX_OFFSET_Y = OFFSET_DATA_y }
        #endregion

        // 小数点以下の桁数の上限(目標値・オフセットは 1/1000 単位)
        private const int DECIMAL_PLACES_MAX = 3;

        #region 目標値の表示
        /// <summary>
        /// Shows the stored target chromaticity (thousandths) in the target boxes.
        /// </summary>
        private void changeTextboxTargetColorTmpValue()
        {
            // ToString("000") pads to three digits: 313 gives "0.313" and 5 gives "0.005" when the
            // separator is ".".
            textBox_Targetx.Text = "0" + global_status.target_value_setting.arithmeticPoint + global_status.target_value_setting.target_x.ToString("000");
            textBox_Targety.Text = "0" + global_status.target_value_setting.arithmeticPoint + global_status.target_value_setting.target_y.ToString("000");
        }

        /// <summary>
        /// Shows the stored target luminances in the luminance boxes.
        /// </summary>
        private void changeTextboxTargetLuminanceValue()
        {
            // ToString uses the current culture, so 2.7 shows as "2,7" where the separator is a
            // comma, matching arithmeticPoint.
            textBox_TargetLumiHighlight.Text = global_status.target_value_setting.target_Lumi_Highlight.ToString();
            textBox_TargetLumiLowlight.Text = global_status.target_value_setting.target_Lumi_Lowlight.ToString();
        }

        /// <summary>
        /// True when the text uses only the culture's decimal separator and has at most three
        /// decimal places.
        /// </summary>
        private bool check_demical_point(string input_data)
        {
            // Text that check_non_number_data refuses fails first, before the separator is looked
            // for.
            if (!check_non_number_data(input_data))
            {
                return false;
            }
            int point = input_data.IndexOf(global_status.target_value_setting.arithmeticPoint, StringComparison.Ordinal);
            if (point < 0)
            {
                // No separator means a whole number, which has no decimal places to limit.
                return true;
            }
            // Counts the characters after the first separator. "0.3125" has point 1, so 6 - 1 - 1
            // = 4 > 3 and is rejected; "0.313" gives 3 and passes.
            return (input_data.Length - point - global_status.target_value_setting.arithmeticPoint.Length) <= DECIMAL_PLACES_MAX;
        }

        private void message_demical_point_information()
        {
            message_box_error_message(Properties.Resources.ERROR_MESSAGE_DECIMAL_POINT);
        }

        /// <summary>
        /// Takes the last valid probe reading as the target chromaticity.
        /// </summary>
        private void setTargetMeasuredData()
        {
            // writeMonitorProbeMeasureData holds the last reading. A null or invalid reading
            // leaves the target unchanged.
            SysaRia.CIExyY data = writeMonitorProbeMeasureData;
            if (data == null || !data.IsValid())
            {
                return;
            }
            // Rounds to thousandths: x = 0.3127 gives 312.7 + 0.5 = 313.2, which the cast turns
            // into 313.
            global_status.target_value_setting.target_x = (int)(data.x * 1000 + 0.5);
            global_status.target_value_setting.target_y = (int)(data.y * 1000 + 0.5);
        }
        #endregion

        #region モニタ
        /// <summary>
        /// OEM models report their name with the leading "PVM" removed; put it back.
        /// </summary>
        private void renamePvmLmdModelName(ref string model_name)
        {
            // Only a name starting with "-" gets the prefix. A null or any other name is left as
            // it is, and the change is made in place through ref.
            if (model_name != null && model_name.StartsWith("-"))
            {
                model_name = Properties.Resources.MONITOR_MODEL_PVM + model_name;
            }
        }

        /// <summary>
        /// While manual_reset_remove_monitor is set, drops from sdapList every monitor not heard
        /// for longer than the longest SDAP broadcast period.
        /// </summary>
        private void threadRemoveMonitorList()
        {
            while (true)
            {
                // Blocks here while the event is reset. Once Network setup sets it, the loop runs
                // about once a second for the rest of the program.
                manual_reset_remove_monitor.WaitOne();
                lock (sync_object_sdap_list)
                {
                    // Runs under the same lock as the SDAP timer and the button handlers. A
                    // monitor whose last announcement is older than SDAP_MAX_BROADCAST_PERIOD
                    // seconds is dropped and comes back when it is heard again.
                    global_status.sdapList.RemoveAll(m => (DateTime.Now - m.receive_time).TotalSeconds > SdapPacket.SDAP_MAX_BROADCAST_PERIOD);
                }
                Thread.Sleep(1000);
            }
        }

        private void radioButton_PeerToPeer_CheckedChanged(object sender, EventArgs e)
        {
            // Only records the choice. button_ConnectMonitor_Click reads it to take the
            // peer-to-peer path.
            global_status.is_monitor_p2p_select = radioButton_PeerToPeer.Checked;
        }

        /// <summary>
        /// Lets the user pick this machine's network adapter, listens for SDAP on its address and
        /// enables the monitor list and the connect controls.
        /// </summary>
        private void button_NetworkSetup_Click(object sender, EventArgs e)
        {
            formNetworkAdaptor = new FormSelectNetworkAdapter(ref global_status);
            formNetworkAdaptor.StartPosition = FormStartPosition.CenterParent;
            // formNetworkAdaptor is a field so other code can reach the window while it is shown.
            DialogResult rt = formNetworkAdaptor.ShowDialog(this);
            // アドレス変更イベントで閉じられた場合は既に破棄されている
            if (formNetworkAdaptor != null)
            {
                formNetworkAdaptor.Dispose();
                formNetworkAdaptor = null;
            }
            // Cancel returns before the old listening setup is reset, so that setup keeps running.
            if (DialogResult.OK != rt)
            {
                return;
            }

            // 以前のアダプタ設定を破棄
            if (global_status.doneNetwrokAdapterSetting)
            {
                resetNetworkSetting();
            }
            // Opens the UDP listener on the chosen address. On failure the listener is closed and
            // the list and connect controls are not enabled by this call.
            if (!global_status.sdapUdp.open(global_status.selectNetworkAdapterIpAddr))
            {
                global_status.sdapUdp.close();
                return;
            }
            // SDAPの受信とモニタリストの整理を開始
            timer = new System.Threading.Timer(timerReceiveSdap, null, 0, SDAP_RECEIVE_PERIOD);
            // Releases threadRemoveMonitorList from its wait.
            manual_reset_remove_monitor.Set();

            global_status.doneNetwrokAdapterSetting = true;
            button_ShowList.Enabled = true;
            radioButton_PeerToPeer.Enabled = true;
            button_ConnectMonitor.Enabled = true;
        }

        // SDAP受信の周期(ms)
        private const int SDAP_RECEIVE_PERIOD = 500;

        /// <summary>
        /// Timer callback: takes every queued SDAP packet into sdapList, one entry per monitor
        /// (address and unit id), with the time it was last heard.
        /// </summary>
        private void timerReceiveSdap(object state)
        {
            SdapPacket pack;
            string matched;
            // Each tick drains every packet waiting in the listener; read returning false ends the
            // tick.
            while (global_status.sdapUdp.read(null, out pack, out matched))
            {
                MonitorList monitor = new MonitorList();
                monitor.sdap = pack;
                monitor.receive_time = DateTime.Now;
                lock (sync_object_sdap_list)
                {
                    // A monitor is identified by unit id and address together, compared as
                    // IPAddress values. Two units with the same id at different addresses are kept
                    // as separate entries.
                    int index = global_status.sdapList.FindIndex(m => m.sdap.unitID == pack.unitID
                        && new System.Net.IPAddress(m.sdap.ipAddress).Equals(new System.Net.IPAddress(pack.ipAddress)));
                    if (index < 0)
                    {
                        global_status.sdapList.Add(monitor);
                    }
                    else
                    {
                        // Replacing the entry refreshes receive_time, which keeps the monitor
                        // clear of threadRemoveMonitorList's removal.
                        global_status.sdapList[index] = monitor;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the monitors heard on the LAN; the chosen one fills the monitor id and address.
        /// </summary>
        private void button_ShowList_Click(object sender, EventArgs e)
        {
            System.Collections.Generic.List<MonitorList> monitors;
            lock (sync_object_sdap_list)
            {
                // Copies under the lock so the dialog lists a fixed snapshot while the timer and
                // the cleanup thread keep changing sdapList.
                monitors = new System.Collections.Generic.List<MonitorList>(global_status.sdapList);
            }
            formSelectMonitor = new FormSelectMonitor(monitors);
            formSelectMonitor.StartPosition = FormStartPosition.CenterParent;
            // Cancel, or OK with no row selected, leaves the id and address boxes as they were.
            if (DialogResult.OK == formSelectMonitor.ShowDialog(this) && formSelectMonitor.selected_monitor != null)
            {
                textBox_MonitorId.Text = formSelectMonitor.selected_monitor.sdap.unitID.ToString();
                textBox_MonitorIpAddress.Text = new System.Net.IPAddress(formSelectMonitor.selected_monitor.sdap.ipAddress).ToString();
            }
            // ネットワーク設定のリセットで閉じられた場合は既に破棄されている
            if (formSelectMonitor != null)
            {
                formSelectMonitor.Dispose();
                formSelectMonitor = null;
            }
        }

        // 最後に受け付けたモニタID
        private string old_monitor_id_text = "";

        /// <summary>
        /// The monitor id is a unit id (digits, 0-255); anything else goes back to the last
        /// accepted text. A changed id clears the address found for the old one.
        /// </summary>
        private void textBox_MonitorId_TextChanged(object sender, EventArgs e)
        {
            byte id;
            string text = textBox_MonitorId.Text;
            // byte.TryParse alone accepts surrounding spaces and a leading "+", so the Trim and
            // '+' checks reject " 12" and "+5". "256" and "-1" fail the parse. Empty text is
            // allowed so the box can be cleared.
            if (text == "" || (byte.TryParse(text, out id) && text.Trim() == text && text[0] != '+'))
            {
                // The address is cleared only when the id really changed, so re-entering this
                // handler with the same text keeps it.
                if (text != old_monitor_id_text)
                {
                    textBox_MonitorIpAddress.Text = "";
                }
                old_monitor_id_text = text;
            }
            else
            {
                // Restoring the text raises TextChanged again. The restored text passes the check
                // and changes nothing, and Select puts the caret at its end.
                textBox_MonitorId.Text = old_monitor_id_text;
                textBox_MonitorId.Select(textBox_MonitorId.Text.Length, 0);
            }
        }

        private void textBox_MonitorId_KeyDown(object sender, KeyEventArgs e)
        {
            // Enterで接続
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the Enter from reaching the text box as a key press.
                e.SuppressKeyPress = true;
                if (button_ConnectMonitor.Enabled)
                {
                    // Goes through the enabled button only, so Enter does nothing before Network
                    // setup has enabled it.
                    button_ConnectMonitor.PerformClick();
                }
            }
        }

        /// <summary>
        /// Connects to the monitor: peer to peer when that is selected, otherwise the monitor heard
        /// on the LAN with the typed unit id.
        /// </summary>
        private void button_ConnectMonitor_Click(object sender, EventArgs e)
        {
            if (global_status.is_monitor_p2p_select)
            {
                // Peer to peer ignores the typed id, and any current connection is closed before
                // connecting.
                Cursor.Current = Cursors.WaitCursor;
                close_tcp_connect();
                connectPeerToPeerMonitor();
                return;
            }

            byte monitor_id;
            string ip_addr = null;
            bool found = false;
            // ID 0 はP2P用
            if (byte.TryParse(textBox_MonitorId.Text, out monitor_id) && monitor_id != 0)
            {
                lock (sync_object_sdap_list)
                {
                    found = search_monitor_ipaddr(global_status.sdapList, monitor_id, out ip_addr);
                }
            }
            // Reached for a non-number, for id 0, or for an id not currently in sdapList.
            if (!found)
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_NOT_FOUND_LAN_MONITOR);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // The old connection is closed only after the id is found, so a failed lookup keeps
            // the current connection.
            close_tcp_connect();
            textBox_MonitorIpAddress.Text = ip_addr;
            if (!connectMonitor(ip_addr, monitor_id.ToString()))
            {
                textBox_MonitorIpAddress.Text = "";
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_NOT_FOUND_LAN_MONITOR);
            }
        }

        // P2P接続するモニタのアドレス(App.config の appSettings)
        private const string P2P_MONITOR_IP_ADDRESS_KEY = "P2PMonitorIpAddress";
        private const string P2P_MONITOR_IP_ADDRESS_DEFAULT = "192.168.0.1";

        /// <summary>
        /// Connects to the monitor wired directly to this machine (unit id 0) at the address set in
        /// the program's configuration file.
        /// </summary>
        private void connectPeerToPeerMonitor()
        {
            // AppSettings gives null when the key is absent, so a missing or empty entry falls
            // back to the default address.
            string ip_addr = System.Configuration.ConfigurationManager.AppSettings[P2P_MONITOR_IP_ADDRESS_KEY];
            if (string.IsNullOrEmpty(ip_addr))
            {
                ip_addr = P2P_MONITOR_IP_ADDRESS_DEFAULT;
            }
            // Unit id "0" is the id that the LAN path refuses and keeps for peer to peer.
            if (connectMonitor(ip_addr, "0"))
            {
                textBox_MonitorIpAddress.Text = ip_addr;
            }
            else
            {
                textBox_MonitorIpAddress.Text = "";
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_NOT_FOUND_P2P_MONITOR);
            }
        }
        #endregion

        #region プローブ
        private void comboBox_SelectProbe_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for the user's choices, so the probe instance is
            // rebuilt once per choice and not when code changes the selection.
            makeProbeInstance();
            is_probe_change = true;
        }

        private void comboBox_SelectProbe_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppress keyboard input
            if (e.KeyCode == Keys.Space)
            {
                // Handled swallows Space so it does not change the selection.
                e.Handled = true;
            }
            // Show Dropdown
            else if (!comboBox_SelectProbe.DroppedDown)
            {
                if (e.Alt && e.KeyCode == Keys.Down)
                {
                    // Alt+Down is left to the combo box, which opens the list itself.
                    return;
                }
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                {
                    e.Handled = true;
                    // Enter and the arrow keys open the list through F4 instead of stepping the
                    // selection, so a probe is chosen only from the open list.
                    SendKeys.Send("{F4}");
                }
            }
            // Dropdown close
            else
            {
                if ((e.KeyCode == Keys.Escape || e.KeyCode == Keys.F4) || (e.Alt && e.KeyCode == Keys.Down))
                {
                    e.Handled = true;
                    // Escape, F4 or Alt+Down close the open list from code.
                    comboBox_SelectProbe.DroppedDown = false;
                }
            }
        }

        private void comboBox_SelectProbe_MouseClick(object sender, MouseEventArgs e)
        {
            // 選択は SelectionChangeCommitted で処理する
        }

        // IProbe.getMessageString に渡す校正時の案内の要求
        private const string GET_MESSAGE_CALIBRATE = "Calibrate";

        /// <summary>
        /// Calibrates the probe after showing its prompt (if it has one); Start Measuring follows
        /// the result.
        /// </summary>
        private void button_ProbeCalibrate_Click(object sender, EventArgs e)
        {
            // An empty message means this probe has no prompt, so calibration starts without
            // asking.
            string message = global_status.probe.getMessageString(GET_MESSAGE_CALIBRATE);
            if (message != "")
            {
                FormSelectOkorCancel dialog = new FormSelectOkorCancel(message, Properties.Resources.MAIN_FORM_FORM_TITLE);
                dialog.StartPosition = FormStartPosition.CenterParent;
                // Any result but OK, including closing the prompt, cancels calibration.
                if (DialogResult.OK != dialog.ShowDialog(this))
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            bool result;
            // The lock is held for the whole calibrate call, so no other holder of
            // sync_object_probe reaches the probe during it. The UI thread waits meanwhile.
            lock (global_status.sync_object_probe)
            {
                result = global_status.probe.calibrate();
            }
            // Stored on failure too, so a failed calibration clears an earlier success.
            global_status.probeCalibrated = result;
            if (result)
            {
                label_ProbeStatus.Text = Properties.Resources.MAIN_FORM_PROBE_STATUS_CALIBRATED;
            }
            else
            {
                label_ProbeStatus.Text = Properties.Resources.MAIN_FORM_PROBE_STATUS_NOT_CALIBRATE;
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_PROBE_NOT_CONNECT);
            }
            changeProbeMeasureButtonState();
        }

        /// <summary>
        /// Starts or stops continuous measuring; the measuring thread shows the readings.
        /// </summary>
        private void button_StartMeasuring_Click(object sender, EventArgs e)
        {
            // Each click toggles. Set lets the measuring thread pass its wait, and Reset makes it
            // block at its next one.
            is_measure_start = !is_measure_start;
            if (is_measure_start)
            {
                manual_reset_event_measure_probe_data.Set();
            }
            else
            {
                manual_reset_event_measure_probe_data.Reset();
            }
            // 測定中はプローブを変更させない
            comboBox_SelectProbe.Enabled = !is_measure_start;
            changeProbeMeasureButtonState();
        }
        #endregion

        /// <summary>
        /// Checks the targets (and, for BVM, that the monitor's channel still matches the tool),
        /// asks the family's confirmation, then runs the adjustment window modally with the debug
        /// logs open.
        /// </summary>
        private void button_AutoAdjustStart_Click(object sender, EventArgs e)
        {
            // A true result from is_check_target_value_NG stops the start before anything is sent.
            if (is_check_target_value_NG())
            {
                return;
            }
            if (global_status.connected_monitor == McLineupType.BVM)
            {
                bool is_same_setting;
                // Checked under the network lock so it does not interleave with other monitor
                // commands.
                lock (global_status.sync_object_network)
                {
                    is_same_setting = checkMonitorChannelSetting();
                }
                if (!is_same_setting)
                {
                    message_box_error_message(Properties.Resources.ERROR_MESSAGE_CHANGE_MONITOR_SETTING);
                    return;
                }
            }

            string message;
            // Every family not listed, from BVMx on, gets the BVMx message.
            switch (global_status.connected_monitor)
            {
                case McLineupType.BVM:
                    message = Properties.Resources.MAIN_FORM_AUTO_ADJUST_MESSAGE_BVM;
                    break;
                case McLineupType.LMD_V2:
                case McLineupType.PVM_V2:
                    message = Properties.Resources.MAIN_FORM_AUTO_ADJUST_MESSAGE_LMD_PVM;
                    break;
                case McLineupType.PVM_A:
                case McLineupType.LMDa:
                    message = Properties.Resources.MAIN_FORM_AUTO_ADJUST_MESSAGE_LMDA_PVMA;
                    break;
                default:
                    message = Properties.Resources.MAIN_FORM_AUTO_ADJUST_MESSAGE_BVMX;
                    break;
            }
            // using disposes the prompt whether or not the user confirms.
            using (FormSelectOkorCancel dialog = new FormSelectOkorCancel(message, Properties.Resources.MAIN_FORM_FORM_TITLE))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
            }

            // SelectedIndex is -1 when nothing is selected.
            global_status.input_signal = comboBox_LmdPvmInputSignal.SelectedIndex;
            // ログの書き出し先(ADJUST_LOG_FILE, MAKE_MATRIX_LOG_FILE のフォルダ)
            System.IO.Directory.CreateDirectory(program_data_file_save_path + LOG_FOLDER);
            make_matrix_debug_file();
            // finally closes the debug files and drops the window reference even if the adjustment
            // window throws.
            try
            {
                start_auto_wb = new FormAutoWhiteBalanceProcessing(global_status);
                start_auto_wb.ShowDialog(this);
                // Disposed here because a form shown with ShowDialog is not disposed when it
                // closes.
                start_auto_wb.Dispose();
            }
            finally
            {
                close_matrix_debug_file();
                start_auto_wb = null;
            }
        }
    }
}
