/*
 * Keeps the connected monitor and the selected colour probe in step with the main form, using
 * three polling loops that run outside the UI thread. threadKeepConnectMonitor waits on
 * reset_event_keep_connect_monitor, holds global_status.sync_object_network and sends a query
 * chosen by global_status.connected_monitor. A failed query goes to network_disconnect_detection,
 * which sets the lineup to None, stops the loop and resets the form on the UI thread. Probe
 * selection puts a SysaRia probe object into global_status.probe and falls back to DummyProbe(1)
 * on cancel or a missing device. threadMethodCheckConnectProbe and threadMethodMeasureFromProbe
 * then share that object under global_status.sync_object_probe, gated by
 * manual_reset_event_check_probe and manual_reset_event_measure_probe_data, and pass status and
 * xyY readings back through Invoke.
 */
using System;
using System.Data.SqlTypes;
using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MonitorNetwork;
using SysaRia;

namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        /// <summary>
        /// Sets up the information panel for the BVM_HX lineup: the XYZ and D-Cine labels are
        /// hidden, the group box and both info fields are shown, and the preset label takes the
        /// user-preset resource text. global_status.select_monitor_setting must already hold the
        /// monitor's values, because the helper calls at the end read it to fill the text boxes and
        /// target menus.
        /// </summary>
        private void changeMonitorChannelSettingBVMHX()
        {
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            groupBox_Information.Visible = true;

            groupBox_Information.Visible = true;
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            Label_Info_ColorTemp.Visible = true;
            // This resource string is the only difference from the two channel-based variants
            // below, which use the channel-number text.
            Label_Info_UserPreset.Text = BvmAutoWhiteBalanceTool.Properties.Resources.LABEL_INFO_USER_PRESET_TEXT_USER_PRESET;
            Label_Info_UserPreset.Visible = true;
            text_Info_ColorTemp.Visible = true;
            text_Info_UserPreset.Visible = true;
            // The preset and colour-temperature texts are filled first, then the default target
            // menu list, then the target colour temperature and luminance boxes.
            changeTextBoxTargetUserPreset_and_ColorTemp();
            setDefaultTargetMenuList();
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();
        }
        /// <summary>
        /// Same sequence as changeMonitorChannelSettingBVMHX for the PVM_HX_xxx00 lineup, except
        /// that the preset label shows the channel-number resource text.
        /// </summary>
        private void changeMonitorChannelSettingPVMXXX00()
        {
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            groupBox_Information.Visible = true;

            groupBox_Information.Visible = true;
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            Label_Info_ColorTemp.Visible = true;
            Label_Info_UserPreset.Text = BvmAutoWhiteBalanceTool.Properties.Resources.LABEL_INFO_USER_PRESET_TEXT_CH_NO;
            Label_Info_UserPreset.Visible = true;
            text_Info_ColorTemp.Visible = true;
            text_Info_UserPreset.Visible = true;
            changeTextBoxTargetUserPreset_and_ColorTemp();
            setDefaultTargetMenuList();
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();

        }
        /// <summary>
        /// Same sequence for the BVM_HX_xxx10 lineup, also labelling the preset field with the
        /// channel-number text.
        /// </summary>
        private void changeMonitorChannelSettingBVMHXXX10()
        {
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            groupBox_Information.Visible = true;

            groupBox_Information.Visible = true;
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;
            Label_Info_ColorTemp.Visible = true;
            Label_Info_UserPreset.Text = BvmAutoWhiteBalanceTool.Properties.Resources.LABEL_INFO_USER_PRESET_TEXT_CH_NO;
            Label_Info_UserPreset.Visible = true;
            text_Info_ColorTemp.Visible = true;
            text_Info_UserPreset.Visible = true;
            changeTextBoxTargetUserPreset_and_ColorTemp();
            setDefaultTargetMenuList();
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();
        }
        /// <summary>
        /// Turns the numeric preset and colour-temperature codes held in
        /// global_status.select_monitor_setting into display text, leaving a box empty for any code
        /// without a case.
        /// </summary>
        private void changeTextBoxTargetUserPreset_and_ColorTemp()
        {
            // Codes 1 to 5 become "User Preset1" to "User Preset5", and codes 0x21 to 0x3E become
            // channels 1 to 30 (code minus 0x20). For example 0x2A, which is 42, gives "Ch.10".
            // Zero and unlisted codes give an empty string.
            switch (global_status.select_monitor_setting.userPresetSetting)
            {
                case 1: text_Info_UserPreset.Text = "User Preset1"; break;
                case 2: text_Info_UserPreset.Text = "User Preset2"; break;
                case 3: text_Info_UserPreset.Text = "User Preset3"; break;
                case 4: text_Info_UserPreset.Text = "User Preset4"; break;
                case 5: text_Info_UserPreset.Text = "User Preset5"; break;

                // 0x10 is mapped to an empty string explicitly, which is the same result the
                // default branch gives.
                case 0x10: text_Info_UserPreset.Text = ""; break;

                case 0x21: text_Info_UserPreset.Text = "Ch.1"; break;
                case 0x22: text_Info_UserPreset.Text = "Ch.2"; break;
                case 0x23: text_Info_UserPreset.Text = "Ch.3"; break;
                case 0x24: text_Info_UserPreset.Text = "Ch.4"; break;
                case 0x25: text_Info_UserPreset.Text = "Ch.5"; break;
                case 0x26: text_Info_UserPreset.Text = "Ch.6"; break;
                case 0x27: text_Info_UserPreset.Text = "Ch.7"; break;
                case 0x28: text_Info_UserPreset.Text = "Ch.8"; break;
                case 0x29: text_Info_UserPreset.Text = "Ch.9"; break;
                case 0x2A: text_Info_UserPreset.Text = "Ch.10"; break;
                case 0x2B: text_Info_UserPreset.Text = "Ch.11"; break;
                case 0x2C: text_Info_UserPreset.Text = "Ch.12"; break;
                case 0x2D: text_Info_UserPreset.Text = "Ch.13"; break;
                case 0x2E: text_Info_UserPreset.Text = "Ch.14"; break;
                case 0x2F: text_Info_UserPreset.Text = "Ch.15"; break;
                case 0x30: text_Info_UserPreset.Text = "Ch.16"; break;
                case 0x31: text_Info_UserPreset.Text = "Ch.17"; break;
                case 0x32: text_Info_UserPreset.Text = "Ch.18"; break;
                case 0x33: text_Info_UserPreset.Text = "Ch.19"; break;
                case 0x34: text_Info_UserPreset.Text = "Ch.20"; break;
                case 0x35: text_Info_UserPreset.Text = "Ch.21"; break;
                case 0x36: text_Info_UserPreset.Text = "Ch.22"; break;
                case 0x37: text_Info_UserPreset.Text = "Ch.23"; break;
                case 0x38: text_Info_UserPreset.Text = "Ch.24"; break;
                case 0x39: text_Info_UserPreset.Text = "Ch.25"; break;
                case 0x3A: text_Info_UserPreset.Text = "Ch.26"; break;
                case 0x3B: text_Info_UserPreset.Text = "Ch.27"; break;
                case 0x3C: text_Info_UserPreset.Text = "Ch.28"; break;
                case 0x3D: text_Info_UserPreset.Text = "Ch.29"; break;
                case 0x3E: text_Info_UserPreset.Text = "Ch.30"; break;

                default:
                    text_Info_UserPreset.Text = "";
                    break;

            }

            // Codes 1 to 7 map to the named white points. Codes 0x11 to 0x1A map to User1 to
            // User10 (code minus 0x10), so 0x1A, which is 26, gives "User10". Anything else,
            // including 0, leaves the box empty.
            switch (global_status.select_monitor_setting.colorTempertature)
            {
                case 1: text_Info_ColorTemp.Text = "D65"; break;
                case 2: text_Info_ColorTemp.Text = "D93"; break;
                case 3: text_Info_ColorTemp.Text = "DCI"; break;
                case 4: text_Info_ColorTemp.Text = "D55"; break;
                case 5: text_Info_ColorTemp.Text = "D61"; break;
                case 6: text_Info_ColorTemp.Text = "D60"; break;
                case 7: text_Info_ColorTemp.Text = "D50"; break;

                case 0x11: text_Info_ColorTemp.Text = "User1"; break;
                case 0x12: text_Info_ColorTemp.Text = "User2"; break;
                case 0x13: text_Info_ColorTemp.Text = "User3"; break;
                case 0x14: text_Info_ColorTemp.Text = "User4"; break;
                case 0x15: text_Info_ColorTemp.Text = "User5"; break;
                case 0x16: text_Info_ColorTemp.Text = "User6"; break;
                case 0x17: text_Info_ColorTemp.Text = "User7"; break;
                case 0x18: text_Info_ColorTemp.Text = "User8"; break;
                case 0x19: text_Info_ColorTemp.Text = "User9"; break;
                case 0x1A: text_Info_ColorTemp.Text = "User10"; break;

                default:
                    text_Info_ColorTemp.Text = "";
                    break;
            }
        }

        /// <summary>
        /// Information panel setup for the PVM_A lineup. The group box is shown only while the
        /// signal is XYZ or the picture preset is D-Cine. The reference monitor list is rebuilt
        /// only when the XYZ flag has changed.
        /// </summary>
        private void changeMonitorChannelSettingPvma()
        {
            // The XYZ label's current visibility is the last XYZ state applied to the form, so
            // this comparison has to run before the next line overwrites it. Otherwise a change of
            // XYZ state would never rebuild the list.
            if (label_XyzFormat.Visible != global_status.select_monitor_setting.is_signal_format_xyz)
            {
                setPVMAReferenceMonitorList();
            }
            label_XyzFormat.Visible = global_status.select_monitor_setting.is_signal_format_xyz;
            label_PresetDCine.Visible = global_status.select_monitor_setting.is_picture_preset_d_cine;

            // With both flags false there is nothing to report, so the whole information group box
            // is hidden.
            if ((global_status.select_monitor_setting.is_signal_format_xyz == false) &&
                (global_status.select_monitor_setting.is_picture_preset_d_cine == false))
            {
                groupBox_Information.Visible = false;
            }
            else
            {
                groupBox_Information.Visible = true;
            }

            setDefaultTargetMenuList();
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();
        }
        /// <summary>
        /// LMDa version of the PVM_A logic. The same label-visibility comparison decides whether
        /// setLMDAReferenceMonitorList runs.
        /// </summary>
        private void changeMonitorChannelSettingLmda()
        {
            if (label_XyzFormat.Visible != global_status.select_monitor_setting.is_signal_format_xyz)
            {
                setLMDAReferenceMonitorList();
            }
            label_XyzFormat.Visible = global_status.select_monitor_setting.is_signal_format_xyz;
            label_PresetDCine.Visible = global_status.select_monitor_setting.is_picture_preset_d_cine;

            if ((global_status.select_monitor_setting.is_signal_format_xyz == false) &&
                (global_status.select_monitor_setting.is_picture_preset_d_cine == false))
            {
                groupBox_Information.Visible = false;
            }
            else
            {
                groupBox_Information.Visible = true;
            }
            setDefaultTargetMenuList();
            changeTextboxTargetColorTmpValue();
            changeTextboxTargetLuminanceValue();

        }
        /// <summary>
        /// Monitor keep-alive loop that never returns. Each pass blocks on
        /// reset_event_keep_connect_monitor, runs one lineup-specific check while holding
        /// sync_object_network, releases the lock and sleeps 3 s. Once network_disconnect_detection
        /// resets the event, the next WaitOne blocks until the event is set again.
        /// </summary>
        private void threadKeepConnectMonitor()
        {
            while (true)
            {
                reset_event_keep_connect_monitor.WaitOne();

                // Monitor locks are re-entrant for the owning thread, so the Enter and Exit calls
                // inside the connect_check_* methods nest inside this outer lock without
                // deadlocking.
                Monitor.Enter(global_status.sync_object_network);
                try
                {
                    // The named lineups are tested first, and any other value except None falls
                    // through to the generic model-name query. A None value is treated as a lost
                    // connection.
                    if (global_status.connected_monitor == McLineupType.BVM)
                    {
                        connect_check_bvm();
                    }
                    else if (global_status.connected_monitor == McLineupType.PVM_A)
                    {
                        connect_check_pvma();
                    }
                    else if (global_status.connected_monitor == McLineupType.LMDa)
                    {
                        connect_check_lmda();
                    }
                    else if (global_status.connected_monitor == McLineupType.BVMx)
                    {
                        connect_check_bvmx();
                    }
                    else if (global_status.connected_monitor == McLineupType.PVMx)
                    {
                        connect_check_pvmx();
                    }
                    else if (global_status.connected_monitor == McLineupType.BVM_HX)
                    {
                        connect_check_bvmhx();
                    }
                    else if (global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
                    {
                        connect_check_pvmxxx00();
                    }
                    else if (global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
                    {
                        connect_check_bvmhxxx10();
                    }
                    else if (global_status.connected_monitor != McLineupType.None)
                    {
                        connect_check_lmd_pvm();
                    }
                    else
                    {
                        // Reaching here with no monitor connected also resets the keep-alive
                        // event, so the loop stops polling until a new connection sets it again.
                        network_disconnect_detection();
                    }
                }
                finally
                {
                    Monitor.Exit(global_status.sync_object_network);
                }

                // The sleep comes after the lock is released, so other users of
                // sync_object_network can talk to the monitor between polls.
                Thread.Sleep(3000);
            } // of while（true）
        }

       


        /// <summary>
        /// Liveness check for lineups without a dedicated case. The model name is requested only to
        /// see whether the command succeeds and is then discarded. Any error code other than
        /// MNW_NO_ERROR counts as a disconnect.
        /// </summary>
        private void connect_check_lmd_pvm()
        {
            int result;
            string name = "";
            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vmc_command.getModelName(ref global_status.sdcpTcp, sdcp_packet, out name);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }

            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }

        }

        /// <summary>
        /// BVM liveness check. It is called only from threadKeepConnectMonitor, which already holds
        /// sync_object_network, and unlike its siblings it takes no lock of its own. A successful
        /// reply also provides targetMode, which is used to mirror the monitor's setting into the
        /// tool.
        /// </summary>
        private void connect_check_bvm()
        {
            int result;
            byte targetMode;

            result = control_vms_command.execGetAutoColorTemperatureTargetLuminanceMode(ref global_status.sdcpTcp, sdcp_packet, out targetMode);
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                // The monitor setting is mirrored into the tool only while start_auto_wb is null,
                // so nothing is synced while an auto white balance form object exists.
                if (start_auto_wb == null)
                {
                    syncMonitorAndToolSetting(targetMode);
                }
               
            }
        }

        /// <summary>
        /// PVM_A liveness check. The packaged common-status command's result code is the only thing
        /// used, and any error marks the network as disconnected.
        /// </summary>
        private void connect_check_pvma()
        {
            // 該当コマンドの通信完了を待つため、ロックを取る
            Monitor.Enter(global_status.sync_object_network);
            int result;
            try
            {
                result = control_vms_command.execAutoPackagedStatusPackagedCommonStatus(ref global_status.sdcpTcp, sdcp_packet);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }

            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
        }

        /// <summary>
        /// LMDa liveness check, using the same packaged status command and the same failure
        /// handling as the PVM_A check.
        /// </summary>
        private void connect_check_lmda()
        {
            // 該当コマンドの通信完了を待つため、ロックを取る
            Monitor.Enter(global_status.sync_object_network);
            int result;
            try
            {
                result = control_vms_command.execAutoPackagedStatusPackagedCommonStatus(ref global_status.sdcpTcp, sdcp_packet);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }

            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
        }
        /// <summary>
        /// BVMx check. The colour-temperature sense command both proves the link is alive and
        /// returns the current colour temperature and user preset codes. These are passed to the
        /// BVMx sync together with the constant colour-space value 1, and only when no auto white
        /// balance form exists.
        /// </summary>
        private void connect_check_bvmx()
        {
            byte colorTemperature = 0;
            byte userPreset = 0;
            byte colorSpaceSettingCurrent = 1;
            int result;

            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vms_command.execColorCustomizingColorTempSense(
                     ref global_status.sdcpTcp, sdcp_packet,
                     out colorTemperature,
                     out userPreset);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                if (start_auto_wb == null)
                { 
                    syncMonitorAndToolSettingBVMX(colorTemperature, userPreset, colorSpaceSettingCurrent);                    
                }
            }
        }

        /// <summary>
        /// PVMx version of the colour-temperature sense check, feeding
        /// syncMonitorAndToolSettingPVMX.
        /// </summary>
        private void connect_check_pvmx()
        {
            byte colorTemperature = 0;
            byte userPreset = 0;
            byte colorSpaceSettingCurrent = 1;
            int result;

            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vms_command.execColorCustomizingColorTempSense(
                     ref global_status.sdcpTcp, sdcp_packet,
                     out colorTemperature,
                     out userPreset);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                if (start_auto_wb == null)
                { 
                    syncMonitorAndToolSettingPVMX(colorTemperature, userPreset, colorSpaceSettingCurrent);                    
                }
            }
        }

        /// <summary>
        /// BVM_HX version of the colour-temperature sense check. The returned codes are the ones
        /// changeTextBoxTargetUserPreset_and_ColorTemp later shows as text.
        /// </summary>
        private void connect_check_bvmhx()
        {
            byte colorTemperature = 0;
            byte userPreset = 0;
            byte colorSpaceSettingCurrent = 1;
            int result;

            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vms_command.execColorCustomizingColorTempSense(
                     ref global_status.sdcpTcp, sdcp_packet,
                     out colorTemperature,
                     out userPreset);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                if (start_auto_wb == null)
                {
                    syncMonitorAndToolSettingBVMHX(colorTemperature, userPreset, colorSpaceSettingCurrent);
                }
            }
        }

        /// <summary>
        /// PVM_HX_xxx00 version of the colour-temperature sense check, feeding
        /// syncMonitorAndToolSettingPVMXXX00.
        /// </summary>
        private void connect_check_pvmxxx00()
        {
            byte colorTemperature = 0;
            byte userPreset = 0;
            byte colorSpaceSettingCurrent = 1;
            int result;

            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vms_command.execColorCustomizingColorTempSense(
                     ref global_status.sdcpTcp, sdcp_packet,
                     out colorTemperature,
                     out userPreset);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                if (start_auto_wb == null)
                {
                    syncMonitorAndToolSettingPVMXXX00(colorTemperature, userPreset, colorSpaceSettingCurrent);
                }
            }
        }

        /// <summary>
        /// BVM_HX_xxx10 version of the colour-temperature sense check, feeding
        /// syncMonitorAndToolSettingBVMHXXX10.
        /// </summary>
        private void connect_check_bvmhxxx10()
        {
            byte colorTemperature = 0;
            byte userPreset = 0;
            byte colorSpaceSettingCurrent = 1;
            int result;

            Monitor.Enter(global_status.sync_object_network);
            try
            {
                result = control_vms_command.execColorCustomizingColorTempSense(
                     ref global_status.sdcpTcp, sdcp_packet,
                     out colorTemperature,
                     out userPreset);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR != result)
            {
                network_disconnect_detection();
            }
            else
            {
                if (start_auto_wb == null)
                {
                    syncMonitorAndToolSettingBVMHXXX10(colorTemperature, userPreset, colorSpaceSettingCurrent);
                }
            }
        }


        /// <summary>
        /// Runs on the keep-alive thread. It marks the monitor as gone and resets the event so the
        /// loop blocks on its next pass. It then hands the UI work to the form thread, and because
        /// Invoke waits for each delegate, the form is fully reset before the error message runs.
        /// </summary>
        private void network_disconnect_detection()
        {
            global_status.connected_monitor = McLineupType.None;
            reset_event_keep_connect_monitor.Reset();
            if (start_auto_wb != null)
            {
                if (!start_auto_wb.IsDisposed)
                {
                    // An open auto white balance form is told about the disconnect first. An
                    // exception from that call is only written to the console, so the main form
                    // reset below still happens.
                    try { this.Invoke((MethodInvoker)start_auto_wb.disonnectNetwork); }
                    catch (Exception e) { Console.WriteLine(e.Message); }
                }
            }
            this.Invoke((MethodInvoker)(disconnectFormSetting));
            this.Invoke((MethodInvoker)(disConnectMessage));
        }

        /// <summary>
        /// Puts the form back into its not-connected state. The XYZ and D-Cine flags are cleared
        /// before changeMonitorChannelSetting runs, so that refresh lays out the panel as if
        /// neither flag were set. The IP address box and the reference device list are then emptied
        /// and the start, disconnect and offset settings are refreshed.
        /// </summary>
        private void disconnectFormSetting()
        {
            global_status.connected_monitor = McLineupType.None;
            global_status.select_monitor_setting.is_picture_preset_d_cine = false;
            global_status.select_monitor_setting.is_signal_format_xyz = false;
            label_ConnectedMonitorName.Text = "Not Connected";
            changeMonitorChannelSetting();

            textBox_MonitorIpAddress.Text = "";
            comboBox_ReferenceMonitorDevice.Items.Clear();
            button_AutoAdjustStart_enable_setting();
            setMonitorDisconnect();
            set_auto_offset_value();

        }

        /// <summary>
        /// Shows the network-disconnect error resource through the shared error message helper.
        /// </summary>
        private void disConnectMessage()
        {
            message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_NETWORK_DISCONNECT);
        }


        /// <summary>
        /// Lets worker threads refresh the measurement buttons by marshalling
        /// changeProbeMeasureButtonState onto the UI thread. An exception from Invoke, for example
        /// when the form is being closed, is written to the console and swallowed.
        /// </summary>
        public void messageInvokeChangeProbeMeasureButtonState()
        {
            try
            {
                this.Invoke((MethodInvoker)(changeProbeMeasureButtonState));
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        /// <summary>
        /// Sets the probe-related button states from is_measure_start, oldProbeState and
        /// global_status.probeCalibrated. The calibrate button is updated first because the
        /// start-measuring rule reads its Enabled value. For example, if the probe is lost while
        /// not measuring, calibrate becomes disabled and start-measuring follows it even when the
        /// probe was calibrated.
        /// </summary>
        private void changeProbeMeasureButtonState()
        {
            if (is_measure_start == false)
            {
                // The calibrate button is changed only while not measuring. During a measurement
                // it keeps whatever state it had.
                button_ProbeCalibrate.Enabled = oldProbeState;
            }

            if (is_measure_start)
            {
                button_StartMeasuring.Text = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_STOP_MEASURING;
                button_StartMeasuring.Enabled = true;
            }
            else
            {
                button_StartMeasuring.Text = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_START_MEASURING;
                // Starting a measurement needs both a calibrated probe and an enabled calibrate
                // button, which means a connected probe.
                button_StartMeasuring.Enabled = (global_status.probeCalibrated && button_ProbeCalibrate.Enabled);


            }

            button_AutoAdjustStart_enable_setting();
        }

        /// <summary>
        /// Replaces the active probe with the one named in the combo box. The check event is reset
        /// first so the connection loop pauses at its next WaitOne. The old probe is closed, the
        /// new object is built, and only then is the loop released.
        /// </summary>
        public void makeProbeInstance()
        {
            string selectedProbe = comboBox_SelectProbe.Text;
            global_status.select_probe = comboBox_SelectProbe.Text;
            manual_reset_event_check_probe.Reset();
            // Reset does not interrupt a check that is already past WaitOne. This 100 ms pause
            // comes before Close of the probe such a check may still be using.
            Thread.Sleep(100);
            global_status.probe.Close();

            // Every path that returns false has already installed DummyProbe(1) and set
            // manual_reset_event_check_probe itself, so returning early here does not leave the
            // connection loop blocked.
            if (!set_select_probe_object(selectedProbe))
            {
                // キャンセルが押されたため何もしない
                return;
            }

            manual_reset_event_check_probe.Set();
        }

        /// <summary>
        /// Matches the combo text against the probe name resources and builds the matching probe
        /// object. Text that matches none of them, including an empty string, installs
        /// DummyProbe(1) and still returns true. The i1, PR670 and specbos/spectraval paths cannot
        /// return false.
        /// </summary>
        private bool set_select_probe_object(string selsctedProbe)
        {
            if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_i1_PRO_PRO2))
            {
                select_i1_probe();
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CA210))
            {
                // is_ca210_select must be set before select_ca200_probe runs, because that method
                // uses it to choose the error message and the averaging count. check_ca_probe_type
                // uses it later to decide which model name to expect.
                is_ca210_select = true;
                if (!select_ca200_probe())
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CA310))
            {
                is_ca210_select = false;
                if (!select_ca200_probe())
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CA410))
            {
                if (!select_ca410_probe())
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_PM5639))
            {
                if (!select_pm5639_probe())
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_PR670_PR655))
            {
                select_pr670_probe();
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_K10_A))
            {
                if (!select_k10_probe())
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_SPECBOS1211))
            {
                if (!select_specbos_spectraval_probe(measure_average_specbos1211,
                    BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_SPECBOS1211))
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_SPECTRAVAL1501_1511))
            {
                if (!select_specbos_spectraval_probe(measure_average_spectraval1501_1511,
                    BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_SPECTRAVAL1501_1511))
                {
                    return false;
                }
            }
            else if (selsctedProbe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_CR250))
            {
                if (!select_colorimetry_research_probe())
                {
                    return false;
                }
            }
            else
            {
                global_status.probe = new SysaRia.DummyProbe(1);
            }

            return true;
        }


        /// <summary>
        /// Builds the JETI probe from whatever port is currently stored in
        /// global_status.probe_serial_port, then clears the stored port. This path always reports
        /// success.
        /// </summary>
        private bool select_specbos_spectraval_probe(int measure_average, String probe_sel)
        {
            global_status.probe = new SysaRia.JETI_specbos_spectraval(global_status.probe_serial_port, measure_average, probe_sel);
            global_status.probe_serial_port = "";
            return true;
        }


        /// <summary>
        /// The serial-port dialog receives global_status by ref, and the stored port is read back
        /// after the dialog closes. Cancel, or OK with an empty port, falls back to the dummy
        /// probe. In that case the combo selection is cleared and the check loop is released before
        /// returning false.
        /// </summary>
        private bool select_k10_probe()
        {
            // K-10_A Calibra
            FormSelectSerialPort formSelectSerialPort = new FormSelectSerialPort(ref global_status, true);
            formSelectSerialPort.StartPosition = FormStartPosition.CenterParent;
            if ((formSelectSerialPort.ShowDialog() != DialogResult.OK) ||
                (global_status.probe_serial_port == ""))
            {
                // 中止
                global_status.probe = new SysaRia.DummyProbe(1);
                // An index of -1 leaves the probe combo box with no selection, so the UI no longer
                // shows the abandoned choice.
                comboBox_SelectProbe.SelectedIndex = -1;
                manual_reset_event_check_probe.Set();

                return false;
            }
            else
            {
                // OK
                global_status.probe = new SysaRia.KleinK10(global_status.probe_serial_port, measure_average_k10);
            }
            return true;
        }

        /// <summary>
        /// The PR probe is built from its averaging count alone, and the stored serial port is
        /// cleared because it is not used.
        /// </summary>
        private void select_pr670_probe()
        {
            global_status.probe = new SysaRia.PhotoResearchPR(measure_average_pr_670_655);
            global_status.probe_serial_port = "";
        }




        /// <summary>
        /// Same dialog flow as the K-10 path, but the dialog is opened with PM5639_BORATE. The same
        /// rate is passed to the Pm5639 constructor together with the chosen port.
        /// </summary>
        private bool select_pm5639_probe()
        {
            // PM5639
            FormSelectSerialPort formSelectSerialPort = new FormSelectSerialPort(ref global_status, PM5639_BORATE, false);
            formSelectSerialPort.StartPosition = FormStartPosition.CenterParent;
            if ((formSelectSerialPort.ShowDialog() != DialogResult.OK) ||
                (global_status.probe_serial_port == ""))
            {
                // 中止
                global_status.probe = new SysaRia.DummyProbe(1);
                comboBox_SelectProbe.SelectedIndex = -1;
                manual_reset_event_check_probe.Set();

                return false;
            }
            else
            {
                // OK
                global_status.probe = new SysaRia.Pm5639(global_status.probe_serial_port,
                                                                   PM5639_BORATE,
                                                                   measure_average_pm5639);
                return true;
            }

        }

        /// <summary>
        /// Finds a CA-200 series device by asking WMI for Win32_USBHub instances and comparing each
        /// Caption with the two resource names. If neither is found, it shows the model-specific
        /// error, installs the dummy probe, clears the selection and releases the check loop.
        /// Otherwise it builds MinoltaUsb with the CA210 or CA310 averaging count.
        /// </summary>
        private bool select_ca200_probe()
        {
            // 固定名を使ってUSBのチェック
            ManagementClass mgmtClass = new ManagementClass("Win32_USBHub");
            // 共通で使用できる固定名がなく、追記されても対応できなくなる可能性があるため'V430'はプローブ（CA210/CA310）のシリアルナンバーを指定
            bool is_connect_usb = false;

            // The scan stops at the first hub whose caption equals either name. A null Caption
            // cannot match either name and is skipped.
            foreach (ManagementObject m in mgmtClass.GetInstances())
            {
                // Collecting properties
                string m_propvalue = (string)m.GetPropertyValue("Caption");
                if (BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_CA200_SERIES_REG_NAME_V430 == m_propvalue)
                {
                    is_connect_usb = true;
                    break;
                }
                else if (BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_CA200_SERIES_REG_NAME == m_propvalue)
                {
                    is_connect_usb = true;
                    break;
                }
            }

            if (is_connect_usb == false)
            {
                // 接続されていない
                if (is_ca210_select)
                    message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CA210_NOT_FOUND);
                else
                    message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CA310_NOT_FOUND);

                global_status.probe = new SysaRia.DummyProbe(1);
                comboBox_SelectProbe.SelectedIndex = -1;
                manual_reset_event_check_probe.Set();
                return false;
            }
            else
            {
                // 接続されている
                if (is_ca210_select)
                    global_status.probe = new SysaRia.MinoltaUsb(measure_average_ca210);
                else
                    global_status.probe = new SysaRia.MinoltaUsb(measure_average_ca310);
                global_status.probe_serial_port = "";
            }

            return true;
        }

        /// <summary>
        /// The CA410 probe object is created first and then asked whether it is connected, because
        /// this check replaces the USB caption scan. On failure it is swapped for the dummy probe
        /// in the same way as the other failing paths.
        /// </summary>
        private bool select_ca410_probe()
        {
            //CA410
            global_status.probe = new SysaRia.MinoltaUsbSdk2(measure_average_ca410);
            // SDKは一意の名称がなく、USB判別が出来ないため接続判定でチェック
            if (!global_status.probe.isConnected())
            {
                // 接続されていない
                message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CA410_NOT_FOUND);
                global_status.probe = new SysaRia.DummyProbe(1);
                comboBox_SelectProbe.SelectedIndex = -1;
                manual_reset_event_check_probe.Set();
                return false;
            }

            else
            {
                global_status.probe_serial_port = "";
            }

            return true;
        }

        /// <summary>
        /// CR-250 path. This dialog is opened without the extra arguments the K-10 and PM5639 paths
        /// pass, and it follows the same cancel handling. CrProbe takes the averaging count first
        /// and the port second.
        /// </summary>
        private bool select_colorimetry_research_probe()
        {
            // cr250
            FormSelectSerialPort formSelectSerialPort = new FormSelectSerialPort(ref global_status);
            formSelectSerialPort.StartPosition = FormStartPosition.CenterParent;
            if ((formSelectSerialPort.ShowDialog() != DialogResult.OK) ||
                (global_status.probe_serial_port == ""))
            {
                // 中止
                global_status.probe = new SysaRia.DummyProbe(1);
                comboBox_SelectProbe.SelectedIndex = -1;
                manual_reset_event_check_probe.Set();

                return false;

            }
            else
            {
                // OK
                global_status.probe = new SysaRia.CrProbe(measure_average_cr_250, global_status.probe_serial_port);
            }

            return true;
        }
        /// <summary>
        /// The i1 probe needs no port selection, so the stored serial port is cleared.
        /// </summary>
        private void select_i1_probe()
        {
            // i1
            global_status.probe = new SysaRia.EyeOne(measure_average_i1);
            global_status.probe_serial_port = "";

        }

        /// <summary>
        /// Probe connection loop that never returns. Each pass blocks on
        /// manual_reset_event_check_probe, checks the probe and compares the result with
        /// oldProbeState, then sleeps 1 s. Only three cases act: losing the probe, gaining the
        /// probe, or a pending is_probe_change.
        /// </summary>
        private void threadMethodCheckConnectProbe()
        {
            bool tentative_probeState = false;

            while (true)
            {
                manual_reset_event_check_probe.WaitOne();
                // プローブが接続されているかをチェック
                tentative_probeState = check_connect_probe_type();

                // On losing the probe, any auto white balance form is told first and the probe
                // device is closed after that. The error message is shown only if a measurement
                // was running. The status text is updated last.
                if (oldProbeState && (!tentative_probeState))
                {
                    is_probe_change = false;
                    // probeCalibrated is recalculated here, so a probe type that never needs
                    // calibration counts as calibrated and any other type falls back to not
                    // calibrated.
                    global_status.probeCalibrated = !global_status.probe.needCalinration;
                    // プローブキャリブレーション・測定方法表示を変える
                    oldProbeState = tentative_probeState;

                    // 自動調整をしているかを判定
                    if (start_auto_wb != null)
                    {
                        if (!start_auto_wb.IsDisposed)
                        {
                            this.Invoke((MethodInvoker)start_auto_wb.disonnectProbe);
                        }
                    }
                    // プローブデバイスを切断するのは最後
                    global_status.probe.Close();
                    if (is_measure_start)
                    {
                        write_message_box_invoke_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_PROBE_DISCONNECT);
                    }

                    messageInvokeProbeState(tentative_probeState);
                }
                else if ((oldProbeState == false) && (tentative_probeState == true))
                {
                    is_probe_change = false;
                    global_status.probeCalibrated = !global_status.probe.needCalinration;
                    // プローブキャリブレーション・測定方法表示を変える
                    oldProbeState = tentative_probeState;
                    messageInvokeProbeState(tentative_probeState);
                }
                else if (is_probe_change)
                {
                    is_probe_change = false;
                    global_status.probeCalibrated = !global_status.probe.needCalinration;
                    tentative_probeState = check_connect_probe_type();
                    oldProbeState = tentative_probeState;
                    messageInvokeProbeState(tentative_probeState);
                }

                // oldProbeState is written on every pass, including passes where none of the three
                // branches ran.
                oldProbeState = tentative_probeState;

                Thread.Sleep(1000);
            } // of while (true)
        }

        /// <summary>
        /// Asks the current probe whether it is connected while holding sync_object_probe, with the
        /// is_sync_object_probe_locked flag raised for the duration. An exception from isConnected
        /// is logged and counts as not connected. The finally block releases the lock and then
        /// refreshes the buttons through Invoke.
        /// </summary>
        private bool check_connect_probe_type()
        {
            bool connectionState = false;

            Monitor.Enter(global_status.sync_object_probe);
            global_status.is_sync_object_probe_locked = true; //プローブデバイスがオープンされなくするロックを取る
            try
            {
                connectionState = global_status.probe.isConnected();
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
            finally
            {
                Monitor.Exit(global_status.sync_object_probe);
                global_status.is_sync_object_probe_locked = false; //プローブデバイスがオープンされなくするロックを開放する
                messageInvokeChangeProbeMeasureButtonState();

            }

            // Only an object whose exact type is MinoltaUsb gets the extra model check, which runs
            // after the probe lock has been released.
            if (connectionState && (global_status.probe.GetType() == typeof(SysaRia.MinoltaUsb)))
            {
                if (!check_ca_probe_type())
                    return false;
            }

            return connectionState;
        }

        /// <summary>
        /// Reads the model name from the connected CA-200 series probe and compares it with the
        /// model chosen in the combo box. On a mismatch, it shows the not-found message and swaps
        /// in the dummy probe on the UI thread before returning false.
        /// </summary>
        private bool check_ca_probe_type()
        {
            string probe_type = global_status.probe.getMessageString(GET_PROBE_TYPE);
            if (is_ca210_select)
            {
                if (probe_type != BvmAutoWhiteBalanceTool.Properties.Resources.PROBE_NAME_CA210)
                {
                    write_message_box_invoke_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CA210_NOT_FOUND);
                    invokeSetDummyProbe();
                    return false;
                }
            }
            else
            {
                if (probe_type != BvmAutoWhiteBalanceTool.Properties.Resources.PROBE_NAME_CA310)
                {
                    write_message_box_invoke_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CA310_NOT_FOUND);
                    invokeSetDummyProbe();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs setDummyProbe on the UI thread and waits for it to finish. The wait matters because
        /// setDummyProbe changes the combo box.
        /// </summary>
        private void invokeSetDummyProbe()
        {

            this.Invoke((MethodInvoker)(setDummyProbe));
        }

        /// <summary>
        /// Resets the check event before replacing the probe and sets it afterwards, so the
        /// connection loop cannot start a check against the object being closed.
        /// </summary>
        private void setDummyProbe()
        {
            global_status.probe.Close();
            manual_reset_event_check_probe.Reset();
            global_status.probe = new SysaRia.DummyProbe(1);
            comboBox_SelectProbe.SelectedIndex = -1;
            manual_reset_event_check_probe.Set();
        }

        /// <summary>
        /// Runs on the UI thread through messageInvokeProbeState and shows the status text prepared
        /// there. When the probe is gone, it stops measuring, pauses the measurement loop,
        /// re-enables probe selection and drops a MinoltaUsb or MinoltaUsbSdk2 object in favour of
        /// the dummy probe. Any other probe object stays in global_status.probe and keeps being
        /// polled.
        /// </summary>
        private void writeMonitorProbeState()
        {
            label_ProbeStatus.Text = writeProbeMessage;

            if (oldProbeState)
            {
                global_status.probeCalibrated = !global_status.probe.needCalinration;
            }
            else
            {
                // Clearing is_measure_start stops readings from being forwarded. Resetting the
                // measurement event makes threadMethodMeasureFromProbe block at its next WaitOne.
                is_measure_start = false;
                manual_reset_event_measure_probe_data.Reset();
                comboBox_SelectProbe.Enabled = true;


                // This 300 ms sleep runs on the UI thread, so the form does not respond during the
                // pause.
                Thread.Sleep(300);

                if ((global_status.probe.GetType() == typeof(SysaRia.MinoltaUsb)) ||
                   (global_status.probe.GetType() == typeof(SysaRia.MinoltaUsbSdk2)))
                {
                    global_status.probe = new SysaRia.DummyProbe(1);
                    comboBox_SelectProbe.SelectedIndex = -1;
                }

            }

            messageInvokeChangeProbeMeasureButtonState();
            messageInvoke_button_AutoAdjustStart_enable_setting();

        }

        /// <summary>
        /// Chooses the status text from the connection state and the probe's needCalinration flag,
        /// stores it in writeProbeMessage, and then applies it on the UI thread. probeCalibrated is
        /// set to true here only for connected probes that do not need calibration. It is never set
        /// to false in this method.
        /// </summary>
        public void messageInvokeProbeState(bool probeState)
        {
            if (probeState)
            {
                // 測定方式取得 
                if (global_status.probe.needCalinration == false)
                {
                    global_status.probeCalibrated = true;
                    writeProbeMessage = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_STATUS_CALIBRATED;
                    messageInvoke_button_AutoAdjustStart_enable_setting();
                }
                else
                {
                    writeProbeMessage = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_STATUS_NOT_CALIBRATE;
                }
            }
            else
            {
                writeProbeMessage = BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_STATUS_NOT_CONNECT;
            }
            try
            {
                this.Invoke((MethodInvoker)(writeMonitorProbeState));
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

        /// <summary>
        /// Measurement loop that never returns. It has no sleep, so while the measurement event is
        /// set it reads back-to-back, paced only by the probe read. Each read holds
        /// sync_object_probe so it cannot overlap a connection check.
        /// </summary>
        private void threadMethodMeasureFromProbe()
        {
            CIExyY readData = new CIExyY();

            while (true)
            {
                manual_reset_event_measure_probe_data.WaitOne();

                Monitor.Enter(global_status.sync_object_probe);
                global_status.is_sync_object_probe_locked = true; //プローブデバイスをオープンされなくするロックを取る
                int result;
                try
                {
                    result = global_status.probe.read(ref readData);
                }
                finally
                {
                    Monitor.Exit(global_status.sync_object_probe);
                    global_status.is_sync_object_probe_locked = false; //プローブデバイスをオープンされなくするロックを開放する
                }

                // A non-zero result from read replaces the reading with new CIExyY(false), so a
                // failed read is not shown as the previous value.
                if (result != 0)
                {
                    readData = new CIExyY(false);
                }

                // is_measure_start is checked after the read, so a reading taken just before
                // measuring stops is dropped rather than displayed.
                if (is_measure_start)
                {
                    messageInvokeMeasureProbeData(readData);
                }
            } // of while(true)

        }

        /// <summary>
        /// Fills the three measurement boxes from writeMonitorProbeMeasureData. If IsValid is
        /// false, all three show INVALID_TXT. Otherwise x and y use four decimals and luminance
        /// uses strOutLYData.
        /// </summary>
        private void writeMethodMonitorProbeMeasureData()
        {
            bool valid = writeMonitorProbeMeasureData.IsValid();
            string tmpX = valid ? writeMonitorProbeMeasureData.x.ToString("0.0000") : INVALID_TXT;
            string tmpY = valid ? writeMonitorProbeMeasureData.y.ToString("0.0000") : INVALID_TXT;
            string tmpLum = valid ? strOutLYData(writeMonitorProbeMeasureData.Y) : INVALID_TXT;

            textBox_MeasuredDatax.Text = tmpX;
            textBox_MeasuredDatay.Text = tmpY;
            textBox_MeasuredDataLumiY.Text = tmpLum;
        }

        /// <summary>
        /// Formats luminance to four digits in total by counting the digits of the value rounded to
        /// an integer, capped at 4. For example, 5.2 rounds to "5", one digit, so "0.000" gives
        /// "5.200". 12345 has five digits, is capped at 4, and "0000" gives "12345". Zero gives
        /// "0.000".
        /// </summary>
        private string strOutLYData(float data)
        {
            string[] setDataFormat = { "0.000", "00.00", "000.0", "0000" };
            string tmpOutFloat = data.ToString("###0");
            int intDigit = tmpOutFloat.Length > 4 ? 4 : tmpOutFloat.Length;
            String tmpOut = data.ToString(setDataFormat[intDigit - 1]);

            // Rounding can push the integer part one digit longer than the fractional format
            // needs. For example, 9.6 rounds to "10", so "00.00" gives "09.60", which starts with
            // '0'. This step formats again one size smaller with "0.000" to get "9.600".
            if ((1 < intDigit) && ('0' == tmpOut[0]))
            {
                tmpOut = data.ToString(setDataFormat[intDigit - 2]);

            }
            return tmpOut;
        }

        /// <summary>
        /// Called from the measurement thread. The reading is stored in a field and Invoke waits
        /// while the UI thread writes it into the text boxes. An exception from Invoke is only
        /// logged.
        /// </summary>
        public void messageInvokeMeasureProbeData(CIExyY data)
        {
            writeMonitorProbeMeasureData = data;

            try
            {
                this.Invoke((MethodInvoker)(writeMethodMonitorProbeMeasureData));
            }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }

    }
}
