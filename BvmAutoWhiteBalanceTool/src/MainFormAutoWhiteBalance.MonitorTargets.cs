using System.Collections.Generic;
using System.IO.Ports;
using System.Management; // for Detect Monitor connection.
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using MonitorNetwork;


namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : Form
    {
        #region BVMX250, BVMHX310の情報入手

        /// <summary>
        /// BVMX250の輝度ターゲット値のセット
        /// </summary>
        private void set_bvm_connect_luminance_target()
        {
            // The lowlight target stays at about 2.7% of the highlight in both branches: 1.3 / 48
            // ≈ 0.027 and 2.7 / 100 = 0.027. Every model's luminance setter in this file repeats
            // these two pairs, so change them all together.
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// BVMX250のモニタ設定をツールにセット
        /// </summary>
        /// <param name="bvm_information_mode"></param>
        private void set_bvm_information_mode(byte bvm_information_mode)
        {
            // The four cases are the exact inverse of checkBVMMonitorSetting. PRE_1 709 clears
            // both flags, PRE_2 709 sets only is_picture_preset_d_cine, PRE_2 XYZ sets only
            // is_signal_format_xyz, and PRE_1 XYZ sets both. Change the two methods together, or
            // syncMonitorAndToolSetting will keep finding a difference and rewrite the targets on
            // every call. There is no default, so an unlisted byte leaves both flags as they were.
            switch (bvm_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの輝度モードとカラーモード取得＆情報セット
        /// </summary>
        /// <returns></returns>
        private int getMonitorLuminanceModePVMA()
        {
            byte pvma_information_mode = 0;
            // An out argument is always assigned by the callee, so the initial 0 is never read. On
            // any error code the flags, the targets and the screen are left unchanged and the code
            // is returned.
            int ret = control_vms_command.execGetAutoColorTemperatureTargetLuminanceMode(
                                        ref global_status.sdcpTcp, sdcp_packet, out pvma_information_mode);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                // The order matters: the mode setter writes the flags, the target setters read
                // them, and the refresh reads both. The setter decodes with BVMxSetting values,
                // while checkPVMAMonitorSetting encodes with PVMSetting values.
                set_pvma_information_mode(pvma_information_mode);
                set_pvma_connect_luminance_target();
                set_pvma_connect_color_target();
                changeMonitorChannelSetting();
            }

            return ret;
        }

        /// <summary>
        /// PVMAグレースケールのターゲットカラー設定
        /// </summary>
        private void set_pvma_connect_color_target()
        {
            // The same two x/y pairs are used by every model's colour setter. The 313/329 pair is
            // also what setMonitorLuminanceModeOtherBVM writes when it clears the XYZ flag.
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }


        /// <summary>
        /// PVMAグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_pvma_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// PVMAグレースケールのモード設定
        /// </summary>
        /// <param name="pvma_information_mode"></param>
        private void set_pvma_information_mode(byte pvma_information_mode)
        {
            // There is no default, so an unlisted byte keeps the previous flags. The caller still
            // rebuilds the targets and the screen from those flags.
            switch (pvma_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
            }
        }

        #endregion

        #region LMD-A240W, PVM-A250Wの情報入手

        /// <summary>
        /// モニタの輝度モードとカラーモード取得＆情報セット
        /// </summary>
        /// <returns></returns>
        private int getMonitorLuminanceModeLMDA()
        {
            byte lmda_information_mode = 0;
            // An out argument is always assigned, so the initial 0 is never read. On an error code
            // nothing is changed and the code is returned.
            int ret = control_vms_command.execGetAutoColorTemperatureTargetLuminanceMode(
                                        ref global_status.sdcpTcp, sdcp_packet, out lmda_information_mode);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                // The mode, the targets and the refresh must run in this order for the same reason
                // as in the PVMA query.
                set_lmda_information_mode(lmda_information_mode);
                set_lmda_connect_luminance_target();
                set_lmda_connect_color_target();
                changeMonitorChannelSetting();
            }

            return ret;
        }

        /// <summary>
        /// LMD/PVMグレースケールのターゲットカラー設定
        /// </summary>
        private void set_lmda_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }


        /// <summary>
        /// LMD/PVMグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_lmda_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// LMD/PVMグレースケールのモード設定
        /// </summary>
        /// <param name="lmda_information_mode"></param>
        private void set_lmda_information_mode(byte lmda_information_mode)
        {
            // There is no default, so an unlisted byte keeps the previous flags, and the targets
            // are still rebuilt from them.
            switch (lmda_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
            }
        }

        #endregion


        #region DSC-R1の情報入手

        /// <summary>
        /// DSC-R1のグレースケールのターゲットカラー設定
        /// </summary>
        private void set_bvmx_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }

        /// <summary>
        /// DSC-R1のグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_bvmx_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// DSC-R1グレースケールの入力信号モード設定
        /// </summary>
        /// <param name="bvmx_information_mode"></param>
        private void set_bvmx_information_mode(byte userPreset, byte colorTemp, byte bvmx_information_mode)
        {
            global_status.select_monitor_setting.userPresetSetting = userPreset;
            global_status.select_monitor_setting.colorTempertature = colorTemp;
            // Unlike set_bvm_information_mode, an unlisted mode falls to the default and clears
            // both flags, so flags left from an earlier monitor never survive. The preset and
            // colour temperature are stored before the switch, whatever the mode value.
            switch (bvmx_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                default:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの入力モードと喜度モード取得＆情報セット(DSC-R1用)
        /// </summary>
        /// <returns></returns>
        private int getMonitorInformationModeBVMX()
        {
            // The mode is not read from the monitor. Only userPreset and colorTemp come back from
            // the query, and this fixed 1 is what set_bvmx_information_mode switches on. The flags
            // therefore come from the case equal to 1, or else from the default, which clears
            // both.
            byte bvmx_information_mode = 1;
            byte userPreset = 0;
            byte colorTemp = 0x00;

            // Nothing is written unless the query returns MNW_NO_ERROR. The error code is passed
            // back unchanged to the caller.
            int ret = control_vms_command.execColorCustomizingColorTempSense(
                                        ref global_status.sdcpTcp, sdcp_packet, out userPreset, out colorTemp);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                // The order matters. The mode setter writes the flags, the two target setters read
                // them, and the channel refresh reads both the flags and the targets.
                set_bvmx_information_mode(userPreset, colorTemp, bvmx_information_mode);
                set_bvmx_connect_luminance_target();
                set_bvmx_connect_color_target();
                changeMonitorChannelSettingBVMX();
            }

            return ret;
        }

        #endregion

        #region PVM-X550 の情報入手

        /// <summary>
        /// PVM-X550のグレースケールのターゲットカラー設定
        /// </summary>
        private void set_pvmx_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }

        /// <summary>
        /// PVM-X550のグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_pvmx_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// PVM-X550グレースケールの入力信号モード設定
        /// </summary>
        /// <param name="pvmx_information_mode"></param>
        private void set_pvmx_information_mode(byte userPreset, byte colorTemp, byte pvmx_information_mode)
        {
            global_status.select_monitor_setting.userPresetSetting = userPreset;
            global_status.select_monitor_setting.colorTempertature = colorTemp;
            switch (pvmx_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                default:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの入力モードと喜度モード取得＆情報セット(PVM-X550用)
        /// </summary>
        /// <returns></returns>
        private int getMonitorInformationModePVMX()
        {
            // As in the DSC-R1 query, the mode is this fixed 1 and not a value read from the
            // monitor. The order of the calls below follows the same rule.
            byte pvmx_information_mode = 1;
            byte userPreset = 0;
            byte colorTemp = 0x00;

            int ret = control_vms_command.execColorCustomizingColorTempSense(
                                        ref global_status.sdcpTcp, sdcp_packet, out userPreset, out colorTemp);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                set_pvmx_information_mode(userPreset, colorTemp, pvmx_information_mode);
                set_pvmx_connect_luminance_target();
                set_pvmx_connect_color_target();
                changeMonitorChannelSettingPVMX();
            }

            return ret;
        }

        #endregion

        #region BVMHX310 の情報入手

        /// <summary>
        /// BVMHX301のグレースケールのターゲットカラー設定
        /// </summary>
        private void set_bvmhx_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }

        /// <summary>
        /// BVMHX301のグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_bvmhx_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// BVMHX301グレースケールの入力信号モード設定
        /// </summary>
        /// <param name="bvmhx_information_mode"></param>
        private void set_bvmhx_information_mode(byte userPreset, byte colorTemp, byte bvmhx_information_mode)
        {
            global_status.select_monitor_setting.userPresetSetting = userPreset;
            global_status.select_monitor_setting.colorTempertature = colorTemp;
            switch (bvmhx_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                default:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの入力モードと喜度モード取得＆情報セット(BVMHX301用)
        /// </summary>
        /// <returns></returns>
        private int getMonitorInformationModeBVMHX()
        {
            // As in the DSC-R1 query, the mode is this fixed 1 and not a value read from the
            // monitor. The order of the calls below follows the same rule.
            byte bvmhx_information_mode = 1;
            byte userPreset = 0;
            byte colorTemp = 0x00;

            int ret = control_vms_command.execColorCustomizingColorTempSense(
                                        ref global_status.sdcpTcp, sdcp_packet, out userPreset, out colorTemp);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                set_bvmhx_information_mode(userPreset, colorTemp, bvmhx_information_mode);
                set_bvmhx_connect_luminance_target();
                set_bvmhx_connect_color_target();
                changeMonitorChannelSettingBVMHX();
            }

            return ret;
        }

        #endregion

        #region UVM-F240 の情報入手

        /// <summary>
        /// UVM-F240のグレースケールのターゲットカラー設定
        /// </summary>
        private void set_pvmxxx00_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }

        /// <summary>
        /// UVM-F240のグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_pvmxxx00_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// UVM-F240グレースケールの入力信号モード設定
        /// </summary>
        /// <param name="pvmxxx00_information_mode"></param>
        private void set_pvmxxx00_information_mode(byte userPreset, byte colorTemp, byte pvmxxx00_information_mode)
        {
            global_status.select_monitor_setting.userPresetSetting = userPreset;
            global_status.select_monitor_setting.colorTempertature = colorTemp;
            switch (pvmxxx00_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                default:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの入力モードと喜度モード取得＆情報セット(UVM-F240用)
        /// </summary>
        /// <returns></returns>
        private int getMonitorInformationModePVMXXX00()
        {
            // As in the DSC-R1 query, the mode is this fixed 1 and not a value read from the
            // monitor. The order of the calls below follows the same rule.
            byte pvmxxx00_information_mode = 1;
            byte userPreset = 0;
            byte colorTemp = 0x00;

            int ret = control_vms_command.execColorCustomizingColorTempSense(
                                        ref global_status.sdcpTcp, sdcp_packet, out userPreset, out colorTemp);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                set_pvmxxx00_information_mode(userPreset, colorTemp, pvmxxx00_information_mode);
                set_pvmxxx00_connect_luminance_target();
                set_pvmxxx00_connect_color_target();
                changeMonitorChannelSettingPVMXXX00();
            }

            return ret;
        }

        #endregion

        #region UVM-F240A の情報入手

        /// <summary>
        /// UVM-F240AのグレースケールのターゲットカラーデフォールトFease時設定
        /// </summary>
        private void set_bvmhxxx10_connect_color_target()
        {
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else
            {
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
        }


        /// <summary>
        /// BVM-F240Aのグレースケールの輝度ターゲット値セット
        /// </summary>
        private void set_bvmhxxx10_connect_luminance_target()
        {
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)48.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)1.3;
            }
            else
            {
                global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
                global_status.target_value_setting.target_Lumi_Lowlight = (float)2.7;
            }
        }

        /// <summary>
        /// BVM-F240Aグレースケールの入力信号モードUSER設定
        /// </summary>
        /// <param name="bvmhxxx10_information_mode"></param>
        private void set_bvmhxxx10_information_mode(byte userPreset, byte colorTemp, byte bvmhxxx10_information_mode)
        {
            global_status.select_monitor_setting.userPresetSetting = userPreset;
            global_status.select_monitor_setting.colorTempertature = colorTemp;
            switch (bvmhxxx10_information_mode)
            {
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                case (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = true;
                        global_status.select_monitor_setting.is_signal_format_xyz = true;
                    }
                    break;
                default:
                    {
                        global_status.select_monitor_setting.is_picture_preset_d_cine = false;
                        global_status.select_monitor_setting.is_signal_format_xyz = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// モニタの入力モードと喜度モード取得＆情報セット(BVM-F240A用)
        /// </summary>
        /// <returns></returns>
        private int getMonitorInformationModeBVMHXXX10()
        {
            // As in the DSC-R1 query, the mode is this fixed 1 and not a value read from the
            // monitor. The order of the calls below follows the same rule.
            byte bvmhxxx10_information_mode = 1;
            byte userPreset = 0;
            byte colorTemp = 0x00;

            int ret = control_vms_command.execColorCustomizingColorTempSense(
                                        ref global_status.sdcpTcp, sdcp_packet, out userPreset, out colorTemp);

            if (ErrorMsg.MNW_NO_ERROR == ret)
            {
                set_bvmhxxx10_information_mode(userPreset, colorTemp, bvmhxxx10_information_mode);
                set_bvmhxxx10_connect_luminance_target();
                set_bvmhxxx10_connect_color_target();
                changeMonitorChannelSettingBVMHXXX10();
            }

            return ret;
        }
        #endregion


        #region コンボボックス状態変更時ターゲット値会セット

        /// <summary>
        /// 輝度ターゲットSDRモードのモニタを選択するモード設定BVMメニュー
        /// </summary>
        private void setMonitorLuminanceModeReset()
        {
            //BVMX250選択時
            checkBox_ContrastBrightHold.Visible = false;
            //LMD-A240/W,PVM-A250／W選択時リセット
            checkBox_YAdjustment.Visible = false;
            //UVM-X250選択時リセット
            checkBox_YAdjustment_BVMX.Visible = false;
            // Every layout method calls this first and then turns its own controls back on. A
            // control added to any layout must therefore be hidden here, or it stays on after the
            // user switches models.
            checkBox_YAdjustment_PVMX.Visible = false;
            //UVM-F240/F240A選択時リセット
            checkBox_YAdjustment_BVMHX.Visible = false;
            checkBox_YAdjustment_PVMXXX00.Visible = false;
            checkBox_YAdjustment_BVMHXXX10.Visible = false;
            //PVM-A250
            checkBox_YAdjustment_PVMA.Visible = false;

            //共通 選択時リセット
            comboBox_LmdPvmInputSignal.Enabled = false;
            // The lowlight label and text box are hidden and disabled here, and none of the layout
            // methods below shows them again.
            comboBox_LmdPvmInputSignal.Visible = false;
            label_HighlightY.Visible = false;
            label_InputSignal.Visible = false;
            label_LowhightY.Visible = false;
            label_TargetHighLight.Visible = false;
            label_TargetLowLight.Visible = false;
            textBox_TargetLumiHighlight.Enabled = false;
            textBox_TargetLumiHighlight.Visible = false;
            textBox_TargetLumiLowlight.Enabled = false;
            textBox_TargetLumiLowlight.Visible = false;
        }

        //BVM用
        private void setMonitorLuminanceModeBVM()
        {
            // The reset must come first; calling it after these lines would hide what was just
            // shown. The BVM layout is the only one whose highlight box is always enabled, with no
            // checkbox gating it.
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;
            textBox_TargetLumiHighlight.Enabled = true;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //ターゲットテキストボックスロック　チェックボックスをオンにする
            checkBox_ContrastBrightHold.Visible = true;
         }

        //PVMA用
        private void setMonitorLuminanceModePVMA()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            // Enabled copies the checkbox state at this moment only. It does not follow later
            // changes of the checkbox.
            bool isenable_PVMA = checkBox_YAdjustment_PVMA.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable_PVMA;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_PVMA.Visible = true;
        }

        //LMDA用
        private void setMonitorLuminanceModeLMDA()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            // This layout gates the box with checkBox_YAdjustment, the same checkbox the LMD/PVM
            // common layout uses, and not with checkBox_YAdjustment_PVMA.
            bool isenable_PVMA = checkBox_YAdjustment.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable_PVMA;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment.Visible = true;

        }

        //DSC-R1用メソッド
        private void setMonitorLuminanceModeBVMX()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            // As in the other layouts, Enabled reflects the model's own checkbox only as of this
            // call.
            bool isenable = checkBox_YAdjustment_BVMX.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;
            
            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_BVMX.Visible = true;
        }

        //PVM-X550用メソッド
        private void setMonitorLuminanceModePVMX()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            bool isenable = checkBox_YAdjustment_PVMX.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_PVMX.Visible = true;
        }

        //UVM-F240用メソッド
        private void setMonitorLuminanceModeBVMHX()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            bool isenable = checkBox_YAdjustment_BVMHX.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_BVMHX.Visible = true;
        }

        //UVM-F240選択メソッド
        private void setMonitorLuminanceModePVMXXX00()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            bool isenable = checkBox_YAdjustment_PVMXXX00.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_PVMXXX00.Visible = true;
        }

        //UVM-F240A選択時メソッド
        private void setMonitorLuminanceModeBVMHXXX10()
        {
            setMonitorLuminanceModeReset();

            //選択時On-----------
            label_HighlightY.Visible = true;
            //Targetテキストボックス国有on
            textBox_TargetLumiHighlight.Visible = true;

            bool isenable = checkBox_YAdjustment_BVMHXXX10.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;

            //Target全体テキストBoxをON
            label_TargetHighLight.Visible = true;

            //輝度固定ボックス
            checkBox_YAdjustment_BVMHXXX10.Visible = true;
        }

        //LMD,PVM用（メソッド）
        private void setMonitorLuminanceModePvmLmdCommon()
        {
            setMonitorLuminanceModeReset();

            //選択時On,On,Enable---
            label_HighlightY.Visible = true;
            textBox_TargetLumiHighlight.Visible = true;
            bool isenable = checkBox_YAdjustment.Checked;
            textBox_TargetLumiHighlight.Enabled = isenable;
            label_TargetHighLight.Visible = true;

            // Only this layout shows the input signal combo. Setting SelectedIndex to 0 discards
            // the previous choice on every call, and it raises SelectedIndexChanged when the index
            // actually changes.
            comboBox_LmdPvmInputSignal.Visible = true;
            comboBox_LmdPvmInputSignal.Enabled = true;
            comboBox_LmdPvmInputSignal.SelectedIndex = 0;//コンボボックスDefaultは709

            label_InputSignal.Visible = true;

            //輝度固定にチェック
            checkBox_YAdjustment.Visible = true;
        }

        //LMD-A240/W, PVM-A250/W用　ハイライトターゲット値150
        private void setMonitorLuminanceModeLMD()
        {
            // The 150 target is written after the common layout, so it overrides any highlight
            // value that the SelectedIndex reset may cause to be written. The lowlight and colour
            // targets are left as they were, and this method does not refresh the text box itself.
            setMonitorLuminanceModePvmLmdCommon();

            //目標輝度設定するテキストボックス数字変更
            global_status.target_value_setting.target_Lumi_Highlight = (float)150.0;


        }

        //LMD-A240/W, PVM-A250/W用　ハイライトターゲット値100
        private void setMonitorLuminanceModePVM()
        {
            // This is the same as the LMD layout, with 100 as the highlight target.
            setMonitorLuminanceModePvmLmdCommon();

            //目標輝度設定するテキストボックス数字変更
            global_status.target_value_setting.target_Lumi_Highlight = (float)100.0;
        }

        //ターゲット値もとに戻すメソッド
        private void setMonitorLuminanceModeOtherBVM()
        {
            // This resets the chromaticity and both flags but leaves the luminance targets
            // untouched. changeMonitorChannelSetting must come last because it reads the flags. If
            // the XYZ label was showing, clearing that flag here also triggers the reference list
            // rebuild.
            global_status.target_value_setting.target_x = 313;
            global_status.target_value_setting.target_y = 329;
            global_status.select_monitor_setting.is_picture_preset_d_cine = false;
            global_status.select_monitor_setting.is_signal_format_xyz = false;
            changeMonitorChannelSetting();
        }

        //未接続時セット
        private void setMonitorDisconnect()
        {
            // The flags are cleared before the refresh so that a disconnected tool shows the 709
            // layout, with the format labels and the information group hidden. The luminance and
            // colour targets are not reset here.
            global_status.select_monitor_setting.is_picture_preset_d_cine = false;
            global_status.select_monitor_setting.is_signal_format_xyz = false;
            setMonitorLuminanceModeBVM();
            changeMonitorChannelSetting();
        }




        #endregion

        #region 　ツールとモニタ間の情報比較処理

        // ネットワークモニタのipアドレスを探索
        private bool search_monitor_ipaddr(List<MonitorList> monitor_list, byte monitor_id, out string ip_address)
        {
            // The out value stays null when the list is empty or no entry matches. When two
            // entries share a unitID, the first one wins.
            ip_address = null;
            for (int i = 0; i < monitor_list.Count; i++)
            {
                if (monitor_list[i].sdap.unitID == monitor_id)
                {
                    // This joins ipAddress[0] to ipAddress[3] with dots, element 0 first. An entry
                    // with fewer than four elements throws here.
                    ip_address = monitor_list[i].sdap.ipAddress[0].ToString() + "." + monitor_list[i].sdap.ipAddress[1].ToString() + "." + monitor_list[i].sdap.ipAddress[2].ToString() + "." + monitor_list[i].sdap.ipAddress[3].ToString();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる
        /// </summary>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSetting(byte luminace_mode)
        {
            // Only the luminance mode is compared. When the monitor reports the same value that
            // the current flags encode to, nothing is written and the screen is not refreshed.
            byte bvm_information_mode = checkBVMMonitorSetting();

            if (bvm_information_mode != luminace_mode)
            {
                set_bvm_information_mode(luminace_mode);
                set_bvm_connect_luminance_target();
                set_bvm_connect_color_target();
                // Invoke runs changeMonitorChannelSetting on the form's thread, because it touches
                // controls, and blocks until it returns. The flag and target writes above run
                // first on the calling thread, so the refresh sees them.
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSetting()));
            }
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる（BVMX-250用）
        /// </summary>
        /// <param name="userPreset"></param>
        /// <param name="colorTemp"></param>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSettingBVMX(byte userPreset, byte colorTemp, byte luminace_mode)
        {
            // information_mode is the current flag pair encoded with the LMDSetting values from
            // checkLMDAMonitorSetting, and luminace_mode is compared against that encoding.
            byte information_mode = checkLMDAMonitorSetting();
            var currentColorTemp = global_status.select_monitor_setting.colorTempertature;
            var currentUserPreset = global_status.select_monitor_setting.userPresetSetting;

            // A change in colour temperature, user preset or mode rewrites the stored preset, the
            // stored colour temperature and both flags. The targets are reset only when the mode
            // differs, so a preset-only or colour-temperature-only change keeps the current
            // targets.
            if ((colorTemp != currentColorTemp) || (currentUserPreset != userPreset) || (information_mode != luminace_mode))
            {
                set_bvmx_information_mode(userPreset, colorTemp, luminace_mode);
                if (information_mode != luminace_mode)
                {
                    set_bvmx_connect_luminance_target();
                    set_bvmx_connect_color_target();
                }
                // This uses the same blocking hand-off to the form's thread as
                // syncMonitorAndToolSetting. The BVMX refresh is the one that shows the preset and
                // colour temperature fields.
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSettingBVMX()));
            }            
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる（PVM-X550用）
        /// </summary>
        /// <param name="userPreset"></param>
        /// <param name="colorTemp"></param>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSettingPVMX(byte userPreset, byte colorTemp, byte luminace_mode)
        {
            // This is the same comparison and update as syncMonitorAndToolSettingBVMX, using the
            // PVMX setters and refresh.
            byte information_mode = checkLMDAMonitorSetting();
            var currentColorTemp = global_status.select_monitor_setting.colorTempertature;
            var currentUserPreset = global_status.select_monitor_setting.userPresetSetting;

            if ((colorTemp != currentColorTemp) || (currentUserPreset != userPreset) || (information_mode != luminace_mode))
            {
                set_pvmx_information_mode(userPreset, colorTemp, luminace_mode);
                if (information_mode != luminace_mode)
                {
                    set_pvmx_connect_luminance_target();
                    set_pvmx_connect_color_target();
                }
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSettingPVMX()));
            }
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる（BVMHX301用）
        /// </summary>
        /// <param name="userPreset"></param>
        /// <param name="colorTemp"></param>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSettingBVMHX(byte userPreset, byte colorTemp, byte luminace_mode)
        {
            // This is the same comparison and update as syncMonitorAndToolSettingBVMX, using the
            // BVMHX setters and refresh.
            byte information_mode = checkLMDAMonitorSetting();
            var currentColorTemp = global_status.select_monitor_setting.colorTempertature;
            var currentUserPreset = global_status.select_monitor_setting.userPresetSetting;

            if ((colorTemp != currentColorTemp) || (currentUserPreset != userPreset) || (information_mode != luminace_mode))
            {
                set_bvmhx_information_mode(userPreset, colorTemp, luminace_mode);
                if (information_mode != luminace_mode)
                {
                    set_bvmhx_connect_luminance_target();
                    set_bvmhx_connect_color_target();
                }
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSettingBVMHX()));
            }
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる（UVM-F240用）
        /// </summary>
        /// <param name="userPreset"></param>
        /// <param name="colorTemp"></param>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSettingPVMXXX00(byte userPreset, byte colorTemp, byte luminace_mode)
        {
            // This is the same comparison and update as syncMonitorAndToolSettingBVMX, using the
            // PVMXXX00 setters and refresh.
            byte information_mode = checkLMDAMonitorSetting();
            var currentColorTemp = global_status.select_monitor_setting.colorTempertature;
            var currentUserPreset = global_status.select_monitor_setting.userPresetSetting;

            if ((colorTemp != currentColorTemp) || (currentUserPreset != userPreset) || (information_mode != luminace_mode))
            {
                set_pvmxxx00_information_mode(userPreset, colorTemp, luminace_mode);
                if (information_mode != luminace_mode)
                {
                    set_pvmxxx00_connect_luminance_target();
                    set_pvmxxx00_connect_color_target();
                }
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSettingPVMXXX00()));
            }
        }

        /// <summary>
        /// モニタとツールの各情報を比較して設定を合わせる（UVM-F240-A用）
        /// </summary>
        /// <param name="userPreset"></param>
        /// <param name="colorTemp"></param>
        /// <param name="luminace_mode"></param>
        private void syncMonitorAndToolSettingBVMHXXX10(byte userPreset, byte colorTemp, byte luminace_mode)
        {
            // This is the same comparison and update as syncMonitorAndToolSettingBVMX, using the
            // BVMHXXX10 setters and refresh.
            byte information_mode = checkLMDAMonitorSetting();
            var currentColorTemp = global_status.select_monitor_setting.colorTempertature;
            var currentUserPreset = global_status.select_monitor_setting.userPresetSetting;

            if ((colorTemp != currentColorTemp) || (currentUserPreset != userPreset) || (information_mode != luminace_mode))
            {
                set_bvmhxxx10_information_mode(userPreset, colorTemp, luminace_mode);
                if (information_mode != luminace_mode)
                {
                    set_bvmhxxx10_connect_luminance_target();
                    set_bvmhxxx10_connect_color_target();
                }
                this.Invoke(new MethodInvoker(() => changeMonitorChannelSettingBVMHXXX10()));
            }
        }

        /// <summary>
        /// BVM用のモニタの設定を見る
        /// </summary> 
        private byte checkBVMMonitorSetting()
        {
            byte bvm_information_mode;
            // This is the inverse of set_bvm_information_mode, and each of the four flag
            // combinations maps to one BVMxSetting value. For example, XYZ on with d_cine off
            // gives PRE_2 XYZ. The result is only used for comparison, so this mapping must stay
            // in step with that switch.
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    bvm_information_mode = (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_XYZ;
                }
                else
                {
                    bvm_information_mode = (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_XYZ;
                }
            }
            else
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    bvm_information_mode = (byte)VmsCommand.BVMxSetting.PICTURE_PRE_2_SIGNAL_FORMAT_709;
                }
                else
                {
                    bvm_information_mode = (byte)VmsCommand.BVMxSetting.PICTURE_PRE_1_SIGNAL_FORMAT_709;
                }
            }
            return bvm_information_mode;
        }
        /// <summary>
        /// PVM用のモニタの設定を見る
        /// </summary>
        private byte checkPVMAMonitorSetting()
        {
            // This encodes with PVMSetting values, while set_pvma_information_mode decodes with
            // BVMxSetting values.
            byte pvma_information_mode;
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    pvma_information_mode = (byte)VmsCommand.PVMSetting.PICTURE_PRE_1_DRE_PLV_LATTICE_XYZ;
                }
                else
                {
                    pvma_information_mode = (byte)VmsCommand.PVMSetting.PICTURE_PRE_2_DRE_PLV_LATTICE_XYZ;
                }
            }
            else
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    pvma_information_mode = (byte)VmsCommand.PVMSetting.PICTURE_PRE_2_DRE_PLV_LATTICE_709;

                }
                else
                {
                    pvma_information_mode = (byte)VmsCommand.PVMSetting.PICTURE_PRE_1_DRE_PLV_LATTICE_709;
                }
            }
            return pvma_information_mode;
        }
        /// <summary>
        /// LMD,PVM共通のモニタの設定を見る
        /// </summary>
        private byte checkLMDAMonitorSetting()
        {
            // All five preset-aware sync methods use this to encode the current flags, with
            // LMDSetting values.
            byte lmda_information_mode;
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    lmda_information_mode = (byte)VmsCommand.LMDSetting.PICTURE_PRE_1_DRE_PLV_LATTICE_XYZ;
                }
                else
                {
                    lmda_information_mode = (byte)VmsCommand.LMDSetting.PICTURE_PRE_2_DRE_PLV_LATTICE_XYZ;
                }
            }
            else
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    lmda_information_mode = (byte)VmsCommand.LMDSetting.PICTURE_PRE_2_DRE_PLV_LATTICE_709;

                }
                else
                {
                    lmda_information_mode = (byte)VmsCommand.LMDSetting.PICTURE_PRE_1_DRE_PLV_LATTICE_709;
                }
            }
            return lmda_information_mode;
        }

        /// <summary>
        /// BVM,PVMのグレースケールモードの設定を行った時にターゲットを変える
        /// </summary> 
        private void changeMonitorChannelSetting()
        {
            // The colour temperature and user preset fields belong to the BVMX/PVMX layout. This
            // refresh hides and empties them so that values from a previously connected model do
            // not remain.
            Label_Info_ColorTemp.Visible = false;
            text_Info_ColorTemp.Visible = false;
            text_Info_ColorTemp.Text = "";

            Label_Info_UserPreset.Visible = false;
            text_Info_UserPreset.Visible = false;
            text_Info_UserPreset.Text = "";

            //入力モードの変更
            if (label_XyzFormat.Visible != global_status.select_monitor_setting.is_signal_format_xyz)
            {
                //Refernence Monitorの選択肢を作り直す
                setBVMReferenceMonitorList();
            }
            // label_XyzFormat.Visible holds the previous format. The check above reads it before
            // this line updates it, so the reference monitor list is rebuilt only when the XYZ
            // flag changes. Moving this assignment above the check would stop the rebuild. The
            // Visible getter also reads false while a parent control is hidden, and that counts as
            // a difference.
            label_XyzFormat.Visible = global_status.select_monitor_setting.is_signal_format_xyz;
            label_PresetDCine.Visible = global_status.select_monitor_setting.is_picture_preset_d_cine;

            // The information group shows when at least one flag is set. Plain 709, with neither
            // XYZ nor d_cine set, hides it.
            if ((!global_status.select_monitor_setting.is_signal_format_xyz) &&
                (!global_status.select_monitor_setting.is_picture_preset_d_cine))//入出力詳細がBT709のみならinfoを非表示にする
            {
                groupBox_Information.Visible = false;
            }
            else
            {
                groupBox_Information.Visible = true;
            }

            //目標色度、輝度をセット
            setDefaultTargetMenuList();
            //色度目標値変更
            changeTextboxTargetColorTmpValue();
            //輝度目標値変更
            changeTextboxTargetLuminanceValue();
        }

        /// <summary>
        /// BVM-X250のグレースケールモードの設定を行った時にターゲットを変える
        /// </summary>
        private void changeMonitorChannelSettingBVMX()
        {
            // This layout ignores both flags for display. The format and preset labels stay
            // hidden, and the information group always shows, here holding the user preset and
            // colour temperature. The reference monitor list is not rebuilt on this path.
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;

            groupBox_Information.Visible = true;

            groupBox_Information.Visible = true;

            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;

            Label_Info_ColorTemp.Visible = true;
            Label_Info_UserPreset.Text = Properties.Resources.LABEL_INFO_USER_PRESET_TEXT_USER_PRESET;
            Label_Info_UserPreset.Visible = true;
            text_Info_ColorTemp.Visible = true;
            text_Info_UserPreset.Visible = true;
            changeTextBoxTargetUserPreset_and_ColorTemp();

            //目標色度、輝度をセット
            setDefaultTargetMenuList();
            //色度目標値変更
            changeTextboxTargetColorTmpValue();
            //輝度目標値変更
            changeTextboxTargetLuminanceValue();
        }

        /// <summary>
        /// PVM-X550のグレースケールモードの設定を行った時にターゲットを変える
        /// </summary>
        private void changeMonitorChannelSettingPVMX()
        {
            // This is the same display rule as the BVMX refresh: the flags are not shown and the
            // information group always holds the preset and colour temperature.
            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;

            groupBox_Information.Visible = true;

            groupBox_Information.Visible = true;

            label_XyzFormat.Visible = false;
            label_PresetDCine.Visible = false;

            Label_Info_ColorTemp.Visible = true;
            Label_Info_UserPreset.Text = Properties.Resources.LABEL_INFO_USER_PRESET_TEXT_USER_PRESET;
            Label_Info_UserPreset.Visible = true;
            text_Info_ColorTemp.Visible = true;
            text_Info_UserPreset.Visible = true;
            changeTextBoxTargetUserPreset_and_ColorTemp();

            //目標色度、輝度をセット
            setDefaultTargetMenuList();
            //色度目標値変更
            changeTextboxTargetColorTmpValue();
            //輝度目標値変更
            changeTextboxTargetLuminanceValue();
        }
        #endregion
    }
}
