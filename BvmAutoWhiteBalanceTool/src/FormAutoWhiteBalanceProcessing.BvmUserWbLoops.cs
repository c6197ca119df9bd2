/*
 * Runs a display's user white balance adjustment by sending commands over a shared network
 * connection and reading a color probe. Each entry routine sends a start command. It then works
 * out chromaticity and luminance targets, either from stored settings or from a fresh probe
 * reading, sends them, and calls its gain step until isUserWbDone reports done. The bias and gain
 * loops measure, predict new channel values through calc_setting_value, range-check them with the
 * bitmask checkers, send them, and write a CSV trace when debug output is on. Every network
 * command holds global_status.sync_object_network through Monitor, and the loops share
 * count_adjust_number and the debug loop counters as fields.
 */
using System;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using SysaRia;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        /*************************************************************************/
        private void autoWhiteBalanceUserWbPvmxxx00()
        {
            //Bias調整命令
            calc_setting_value.progressUserWb.inSpecBias = true;

            // Stage 3 is kept in the processing_state field so other methods can see the current
            // stage, and the same value goes to the status message routine.
            processing_state = 3;
            methodInvokePvmxxx00StatusMessage(processing_state);

            #region AutoColorTemperatureAdjustStart
            // Enter sits outside the try, so the finally only runs Exit once the lock is held. The
            // flag mirrors the lock for other code to read: it is set just after Enter and cleared
            // just after Exit.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // A result other than MNW_NO_ERROR goes to errorInvoke while the lock is still
                // held. After errorInvoke returns, this routine carries on to the target step.
                int result = control_vms_command.execStartUserWbAdjustPvmxxx00( ref global_status.sdcpTcp, sdcpPacket );
                if ( result != ErrorMsg.MNW_NO_ERROR )
                {
                    errorInvoke( result );
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            #endregion
            #region AutoColorTemperatureTargetValueSet
            // The targets start at 0 and are filled by one of the two branches below. Both
            // branches end with the same x/y conversion.
            ushort target_high = 0;
            ushort target_low = 0;

            ushort target_x = 0;
            ushort target_y = 0;

            // When luminance adjustment is selected, the stored highlight and lowlight settings
            // are used. Otherwise the highlight target is measured from the screen.
            if (global_status.target_value_setting.is_y_adjustment_pvmxxx00)
            {
                //明るさのターゲット値を色温度調整に使用
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                // The low target is the lowlight setting times lumi_high_min, truncated toward
                // zero by the ushort cast, so a product of 25.9 becomes 25.
                float temp_lowlit = (global_status.target_value_setting.target_Lumi_Lowlight) * lumi_high_min;
                target_low = (ushort)temp_lowlit;

                // These casts narrow the stored chromaticity targets to the 16-bit unsigned type
                // that the target command takes.
                target_x = (ushort)global_status.target_value_setting.target_x;
                target_y = (ushort)global_status.target_value_setting.target_y;
                // For an XYZ signal format each coordinate is shifted by a fixed offset: x becomes
                // target_x minus 1 and y becomes target_y minus 22, so 314 and 351 map to 313 and
                // 329.
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    target_x = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    target_y = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }

            }
            else
            {
                #region AutoColorTemperatureAdjustInitialAdjust
                // Without luminance adjustment, the initial color temperature command is sent
                // first, under the same lock pattern, and the probe reading below follows it.
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    int result = control_vms_command.execAutoColorTemperatureAdjustInitialSettingPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                    if (result != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(result);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
                #endregion
                // The settling wait happens after the lock is released, so other network users are
                // not blocked during it.
                System.Threading.Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);
                #region AutoColorTemperatureAdjustMeasure
                // The freshly constructed CIExyY is replaced straight away by the result of
                // readColorTempData.
                CIExyY read_CIExyY = new CIExyY();

                read_CIExyY = readColorTempData();

                // The measured Y becomes the highlight target, rounded half away from zero, so
                // 99.5 gives 100 and 99.4 gives 99. Writing it back to target_Lumi_Highlight lets
                // later code that reads that setting see the measured value.
                target_high = (ushort)Math.Round(read_CIExyY.Y, MidpointRounding.AwayFromZero);
                global_status.target_value_setting.target_Lumi_Highlight = target_high;
                // A measured target below 40 or above 150 is reported through
                // probeValueErrorOutOfRange on the UI thread. Invoke blocks until the handler
                // finishes, and the code then continues with the same value.
                if (target_high< 40 || target_high > 150)
				{
                    this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));
                }
                // In this branch the low target is the fixed 27, not a value derived from the
                // lowlight setting.
                target_low = 27;
                #endregion
                // This is the same narrowing and XYZ offset as in the first branch, so with XYZ
                // on, 320 and 360 become 319 and 338.
                target_x = (ushort)global_status.target_value_setting.target_x;
                target_y = (ushort)global_status.target_value_setting.target_y;
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    target_x = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    target_y = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            // All four targets go out in one command: x and y as computed above, high and low from
            // whichever branch ran.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execSetAutoColorTemperatureTargetValuePvmxxx00(ref global_status.sdcpTcp, sdcpPacket, target_x, target_y, target_high, target_low);
                if (result != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            #endregion
			// Contrast and probe sync are set only after the targets are in place and before any
			// gain step runs.
			contrastSettingPvmxxx00AutoWhiteBalance();
			//ついでに初回Jetiセンサー同期ONしておく
			set_jeti_probe_sync_on();

            // Clearing both flags makes the bias and gain loops build their calculation matrices
            // again from this run's first reading instead of reusing earlier ones.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;

            // The configured loop counts seed the counters that the bias and gain loops decrement.
            // While a counter is still 0 or more, its loop keeps adjusting even when the reading
            // is already in spec.
            this.gain_debug_roop = global_status.pvmxxx00_adjust_loop_num_gain;
            this.bias_debug_roop = global_status.pvmxxx00_adjust_loop_num_bias;

            // There is no iteration limit here; the loop ends only when isUserWbDone returns true.
            // Checking before and after each gain step means a done state is seen without running
            // an extra step.
            while(true)
            {
                if (calc_setting_value.isUserWbDone()) break;
                autoWhiteBalanceUserWbGainPvmxxx00();
                if (calc_setting_value.isUserWbDone()) break;
            }

        }

        /*************************************************************************/
        private void autoWhiteBalanceUserWbBvmhxxx10()
        {
            //Bias調整命令
            calc_setting_value.progressUserWb.inSpecBias = true;

            // This routine follows the same sequence as the one above, but uses this model
            // family's commands, settings flag, wait time and loop counts.
            processing_state = 3;
            methodInvokeBvmhxxx10StatusMessage(processing_state);

            #region AutoColorTemperatureAdjustStart
            // This uses the same lock pattern, with the flag set after Enter and cleared after
            // Exit.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The start command for this family is sent, and a failure code goes to
                // errorInvoke before the routine continues.
                int result = control_vms_command.execStartUserWbAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                if (result != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            #endregion
            #region AutoColorTemperatureTargetValueSet
            ushort target_high = 0;
            ushort target_low = 0;

            ushort target_x = 0;
            ushort target_y = 0;

            // The choice between stored and measured luminance targets uses this family's own
            // adjustment flag.
            if (global_status.target_value_setting.is_y_adjustment_bvmhxxx10)
            {
                //明るさのターゲット値を色温度調整に使用
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                // The lowlight setting times lumi_high_min is truncated by the cast, so 12.7
                // becomes 12.
                float temp_lowlit = (global_status.target_value_setting.target_Lumi_Lowlight) * lumi_high_min;
                target_low = (ushort)temp_lowlit;

                target_x = (ushort)global_status.target_value_setting.target_x;
                target_y = (ushort)global_status.target_value_setting.target_y;
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    // The XYZ offsets match the first routine: x minus 1 and y minus 22.
                    target_x = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    target_y = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }

            }
            else
            {
                #region AutoColorTemperatureAdjustInitialAdjust
                // The initial color temperature state for this family is set before the probe
                // reading is taken.
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    int result = control_vms_command.execAutoColorTemperatureAdjustInitialSettingBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                    if (result != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(result);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
                #endregion
                // The wait time is this family's configured measurement delay, spent outside the
                // lock.
                System.Threading.Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);
                #region AutoColorTemperatureAdjustMeasure
                CIExyY read_CIExyY = new CIExyY();

                read_CIExyY = readColorTempData();

                // Rounding is half away from zero, so 120.5 becomes 121. The value also replaces
                // the stored highlight target.
                target_high = (ushort)Math.Round(read_CIExyY.Y, MidpointRounding.AwayFromZero);
                global_status.target_value_setting.target_Lumi_Highlight = target_high;
                // The 40 to 150 range check is the same as in the first routine; the out-of-range
                // handler runs on the UI thread and execution then continues.
                if (target_high< 40 || target_high > 150)
				{
                    this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));
                }
                // The fixed low target of 27 is used when luminance comes from the measurement.
                target_low = 27;
                #endregion
                target_x = (ushort)global_status.target_value_setting.target_x;
                target_y = (ushort)global_status.target_value_setting.target_y;
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    // With the XYZ format flag set, 314 and 351 again become 313 and 329.
                    target_x = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    target_y = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The computed x, y, high and low targets are sent with this family's target
                // command.
                int result = control_vms_command.execSetAutoColorTemperatureTargetValueBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket, target_x, target_y, target_high, target_low);
                if (result != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            #endregion
			// This family's contrast setting is applied, and probe sync is switched on before the
			// gain steps start.
			contrastSettingBvmhxxx10AutoWhiteBalance();
			//ついでに初回Jetiセンサー同期ONしておく
			set_jeti_probe_sync_on();

            // Both matrix flags are reset so this run builds fresh matrices.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;

            // This family's configured loop counts seed the shared counters used by the bias and
            // gain loops.
            this.gain_debug_roop = global_status.bvmhxxx10_adjust_loop_num_gain;
            this.bias_debug_roop = global_status.bvmhxxx10_adjust_loop_num_bias;
            // The loop exits only through isUserWbDone, checked around each call of this family's
            // gain step.
            while(true)
            {
                if (calc_setting_value.isUserWbDone()) break;
                autoWhiteBalanceUserWbGainBvmhxxx10();
                if (calc_setting_value.isUserWbDone()) break;
            }

        }

        /// <summary>
        /// Returns a bitmask of channels whose gain is out of range: 0x1 for R, 0x2 for G, 0x4 for
        /// B, and 0 when all pass. The XYZ flag selects a separate pair of limits. Here a value
        /// equal to the minimum fails while one equal to the maximum passes; if the limits were 0
        /// and 1023, an R of 0 and a B of 1024 would return 0x5.
        /// </summary>
        private int checkUserWBGainSettingVaule(bool is_XYZ_setting, float R_data, float G_data, float B_data)
        {
            int result = 0;
            int MAX_VALUE = USER_WB_GAIN_VALUE_MAX;
            int MIN_VALUE = USER_WB_GAIN_VALUE_MIN;
            if (is_XYZ_setting)
            {
                MAX_VALUE = USER_WB_XYZ_GAIN_VALUE_MAX;
                MIN_VALUE = USER_WB_XYZ_GAIN_VALUE_MIN;
            }
            if ((R_data > MAX_VALUE) || (R_data <= MIN_VALUE))
            {
                result = result | 0x0001;
            }
            if ((G_data > MAX_VALUE) || (G_data <= MIN_VALUE))
            {
                result = result | 0x0002;
            }
            if ((B_data > MAX_VALUE) || (B_data <= MIN_VALUE))
            {
                result = result | 0x0004;
            }
            return result;
        }
        /// <summary>
        /// The bits are the same as in the general gain check, but the limits come from the pvma
        /// resolution record and both ends are inclusive. The int limits are compared as floats, so
        /// a maximum of 1023 rejects 1023.5.
        /// </summary>
        private int checkUserWBGainSettingVaulePvma( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.pvma_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.pvma_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }
            return result;
        }
        /// <summary>
        /// The upper limit is a literal 512 for every channel, and the minimum comes from
        /// USER_WB_GAIN_VALUE_MIN_LMDA. For example, gains of 600, 512 and 512 return 0x1 when 512
        /// is not below that minimum.
        /// </summary>
        private int checkUserWBGainSettingVauleLmda(float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = 512;			//3ch共通のため本定義
            int MIN_VALUE = USER_WB_GAIN_VALUE_MIN_LMDA;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }
            return result;

        }
        /// <summary>
        /// This is an inclusive range check against the bvmx resolution limits, with the same
        /// channel bits as the other gain checks.
        /// </summary>
        private int checkUserWBGainSettingVauleBvmx( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.bvmx_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.bvmx_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }
            return result;

        }
        /// <summary>
        /// This is an inclusive range check against the pvmx resolution limits; a value equal to
        /// either limit passes.
        /// </summary>
        private int checkUserWBGainSettingVaulePvmx( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.pvmx_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.pvmx_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /// <summary>
        /// This is an inclusive range check against the bvmhx resolution limits, returning 0 only
        /// when all three channels fit.
        /// </summary>
        private int checkUserWBGainSettingVauleBvmhx( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.bvmhx_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.bvmhx_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /// <summary>
        /// This is an inclusive range check against the pvmxxx00 resolution limits, with R, G and B
        /// in bits 0x1, 0x2 and 0x4.
        /// </summary>
        private int checkUserWBGainSettingVaulePvmxxx00( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.pvmxxx00_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.pvmxxx00_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /// <summary>
        /// This is an inclusive range check against the bvmhxxx10 resolution limits, using the same
        /// bitmask layout.
        /// </summary>
        private int checkUserWBGainSettingVauleBvmhxxx10( float R_data, float G_data, float B_data )
        {
            int result = 0;
            int MAX_VALUE = global_status.bvmhxxx10_resolutions.user_wb_gain_value_max;
            int MIN_VALUE = global_status.bvmhxxx10_resolutions.user_wb_gain_value_min;
            if ( ( R_data > MAX_VALUE ) || ( R_data < MIN_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data > MAX_VALUE ) || ( G_data < MIN_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data > MAX_VALUE ) || ( B_data < MIN_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /// <summary>
        /// Every bias check starts from 0x10, so its result is never 0, and callers must mask with
        /// 0xF to test for channel failures, as the bias loop does. Like the general gain check,
        /// the minimum itself fails here. For example, only R above USER_WB_BIAS_VALUE_MAX gives
        /// 0x11.
        /// </summary>
        private int checkUserWBBiasSettingVaule(int R_data, int G_data, int B_data)
        {
            int result = 0x0010;
            if ((R_data > USER_WB_BIAS_VALUE_MAX) || (R_data <= USER_WB_BIAS_VALUE_MIN))
            {
                result = result | 0x0001;
            }
            if ((G_data > USER_WB_BIAS_VALUE_MAX) || (G_data <= USER_WB_BIAS_VALUE_MIN))
            {
                result = result | 0x0002;
            }
            if ((B_data > USER_WB_BIAS_VALUE_MAX) || (B_data <= USER_WB_BIAS_VALUE_MIN))
            {
                result = result | 0x0004;
            }
            return result;
        }
        /// <summary>
        /// This uses the pvma bias limits, inclusive at both ends, with the always-set 0x10 bit;
        /// all channels passing returns exactly 0x10.
        /// </summary>
        private int checkUserWBBiasSettingVaulePvma(int R_data, int G_data, int B_data)
        {
            int MAX_VALUE = global_status.pvma_resolutions.user_wb_bias_value_max;
            int MIN_VALUE = global_status.pvma_resolutions.user_wb_bias_value_min;
            int result = 0x0010;
            if ((R_data < MIN_VALUE) || (R_data > MAX_VALUE))
            {
                result = result | 0x0001;
            }
            if ((G_data < MIN_VALUE) || (G_data > MAX_VALUE))
            {
                result = result | 0x0002;
            }
            if ((B_data < MIN_VALUE) || (B_data > MAX_VALUE))
            {
                result = result | 0x0004;
            }
            return result;
        }
        /// <summary>
        /// With MAX_VALUE at 0, any positive bias fails. A channel passes only if it is at most 0
        /// and at least USER_WB_BIAS_VALUE_MIN_LMDA.
        /// </summary>
        private int checkUserWBBiasSettingVauleLmda(int R_data, int G_data, int B_data )
        {
            int result = 0x0010;
            int MAX_VALUE = 0;			//3ch共通のため本定義
            int MIN_VALUE = USER_WB_BIAS_VALUE_MIN_LMDA;
            if ( ( R_data < MIN_VALUE ) || ( R_data > MAX_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data < MIN_VALUE ) || ( G_data > MAX_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data < MIN_VALUE ) || ( B_data > MAX_VALUE ) )
            {
                result = result | 0x0004;
            }
            return result;

        }
        /// <summary>
        /// This uses the bvmx bias limits, inclusive at both ends, with 0x10 always set.
        /// </summary>
        private int checkUserWBBiasSettingVauleBvmx( int R_data, int G_data, int B_data )
        {
            int MAX_VALUE = global_status.bvmx_resolutions.user_wb_bias_value_max;
            int MIN_VALUE = global_status.bvmx_resolutions.user_wb_bias_value_min;

            int result = 0x0010;
            if ( ( R_data < MIN_VALUE ) || ( R_data > MAX_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data < MIN_VALUE ) || ( G_data > MAX_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data < MIN_VALUE ) || ( B_data > MAX_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /// <summary>
        /// This uses the pvmx bias limits, inclusive at both ends, with 0x10 always set.
        /// </summary>
        private int checkUserWBBiasSettingVaulePvmx( int R_data, int G_data, int B_data )
        {
            int MAX_VALUE = global_status.pvmx_resolutions.user_wb_bias_value_max;
            int MIN_VALUE = global_status.pvmx_resolutions.user_wb_bias_value_min;

            int result = 0x0010;
            if ( ( R_data < MIN_VALUE ) || ( R_data > MAX_VALUE ) )
            {
                result = result | 0x0001;
            }
            if ( ( G_data < MIN_VALUE ) || ( G_data > MAX_VALUE ) )
            {
                result = result | 0x0002;
            }
            if ( ( B_data < MIN_VALUE ) || ( B_data > MAX_VALUE ) )
            {
                result = result | 0x0004;
            }

            return result;

        }
        /*************************************************************************/
        private void autoWhiteBalanceUserWbBias()
        {
            // target_value is filled only on the first adjustment pass and then stays as the
            // reference for every guess. original_value is read again on each pass.
            CIExyY target_value = new CIExyY();
            CIExyY original_value = new CIExyY();

            // The monitor is put into bias adjust mode, and the signal change wait elapses before
            // the first reading.
            set_user_wb_bias_start_setting();

            bool goOn = false;
            bool first_adjust = true;

            // count_test_log numbers the CSV rows. The aim values start at the configured lowlight
            // target and drift as errors accumulate. probe_error_count counts bad readings since
            // the last sent adjustment.
            int count_test_log = 0;
            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            float target_Y = global_status.target_value_setting.target_Lumi_Lowlight;
            int probe_error_count = 0;
            // The loop keeps running while the reading is out of spec or the debug counter is
            // still 0 or more. It ends once both conditions clear, or earlier through the debug
            // Finish return.
            while ( ( goOn == false ) || ( bias_debug_roop >= 0 ) )
            {
                // Passing the shared adjustment limit only calls the handler on the UI thread; the
                // loop itself carries on after Invoke returns.
                if ( count_adjust_number > global_status.bvm_error_roop_num )
                {
                    this.Invoke( (MethodInvoker)settingBvmErrorCounterOver );
                }
                // The previous values are read after this refresh and before the new guess lands
                // in currentSettingValue, so the logged deltas are the change made in this pass.
                getUserWbBiasData();

                float DeltaX = 0.0f;
                float DeltaY = 0.0f;
                float DeltaLumi = 0.0f;
                int previous_R = global_status.currentSettingValue.UserWbBiasR;
                int previous_G = global_status.currentSettingValue.UserWbBiasG;
                int previous_B = global_status.currentSettingValue.UserWbBiasB;
                // The display gets time to settle after the previous send before the probe is
                // read.
                System.Threading.Thread.Sleep( global_status.bvm_measure_wait_msec );
                original_value = readMonitorColorTempBiasData();

                // An invalid reading skips the rest of the pass. The handler fires on the second
                // bad reading and the count starts over; a sent adjustment also clears the count.
                if ( checkCIExyYDataBias( original_value ) == false )
                {
                    probe_error_count++;
                    if ( probe_error_count == 2 )
                    {
                        probe_error_count = 0;
                        this.Invoke( (MethodInvoker)probeReadWrongData );
                    }
                }
                else
                {
                    // The in-spec test uses the raw reading, while the luminance delta below uses
                    // the preset-normalized Y.
                    goOn = calc_setting_value.inSpecUserWbBias( original_value , global_status.target_value_setting.target_x10 , global_status.target_value_setting.target_y10 , global_status.target_value_setting.target_Lumi_Lowlight );

                    // The deltas are measured value minus target. x4 and target_x10 share one
                    // integer scale, and dividing by 10000 returns to chromaticity, so a target of
                    // 3127 and a reading of 3137 give a DeltaX of 0.001.
                    DeltaX = (float)( -1.0f ) * ( (float)( global_status.target_value_setting.target_x10 - original_value.x4 ) ) / 10000.0f;
                    DeltaY = (float)( -1.0f ) * ( (float)( global_status.target_value_setting.target_y10 - original_value.y4 ) ) / 10000.0f;
                    float lumi_normalize = original_value.Y;
                    // With the d-cine preset the measured Y is scaled by 48/100 before comparison,
                    // so 100 becomes 48.
                    if ( global_status.select_monitor_setting.is_picture_preset_d_cine )	lumi_normalize = lumi_normalize * 48.0f / 100.0f;
                    // DeltaLumi is the percentage error against the lowlight target, so a target
                    // of 2.0 and a normalized 2.1 give 5.
                    DeltaLumi = (float)( -1.0f ) * ( global_status.target_value_setting.target_Lumi_Lowlight - ( lumi_normalize ) ) / global_status.target_value_setting.target_Lumi_Lowlight * 100.0f;

                    // The first good pass writes the section title, the column header and an
                    // initial row. That row ends after the current bias values, so its delta
                    // columns stay empty.
                    if ( global_status.is_debug_file_write && first_adjust )
                    {
                        global_status.matrix_writer.WriteLine( "Bias Measure First" );
                        global_status.matrix_writer.WriteLine( ",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias" );
                        global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                        global_status.matrix_writer.Write( original_value.x.ToString() + "," + original_value.y.ToString() + "," + original_value.Y.ToString() + "," );
                        global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                        global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + ",");
                        global_status.matrix_writer.WriteLine( global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + "," );
                        count_test_log++;
                    }
                    else if ( global_status.is_debug_file_write && goOn && ( bias_debug_roop <= 0 ) )
                    {
                        // This branch is reached only with debug output on. Once the reading is in
                        // spec and the counter is at 0 or below, it writes a Finish row and
                        // returns without another adjustment.
                        global_status.matrix_writer.Write( "Finish," );
                        global_status.matrix_writer.Write( original_value.x.ToString() + "," + original_value.y.ToString() + "," + original_value.Y.ToString() + "," );
                        global_status.matrix_writer.Write( ",,," );
                        global_status.matrix_writer.WriteLine( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                        return;
                    }

                    // An adjustment is made when the reading is out of spec or the counter still
                    // allows extra passes. Otherwise nothing is sent and the while condition ends
                    // the loop.
                    if ( !( goOn ) || ( bias_debug_roop >= 0 ) )
                    {
                        // The bias matrix is built from the first good reading and reused while
                        // the flag stays set; the entry routines clear it.
                        if ( !( global_status.is_bias_matirx_make ) )
                        {
                            makeBiasCalcMatrixBVM( original_value );
                            global_status.is_bias_matirx_make = true;
                        }
                        //次の設定値計算
                        if ( !( first_adjust ) )
                        {
                            // After the first pass, the aim moves by the remaining error so the
                            // next guess overshoots toward the target. An aim of 3127 with a
                            // target of 3127 and a reading of 3137 becomes 3117, and later errors
                            // add on top of that.
                            target_x = target_x + ( global_status.target_value_setting.target_x10 - original_value.x4 );
                            target_y = target_y + ( global_status.target_value_setting.target_y10 - original_value.y4 );
                            // The luminance aim accumulates the same way, using the normalized Y
                            // against the lowlight target.
                            target_Y = target_Y + ( global_status.target_value_setting.target_Lumi_Lowlight - ( lumi_normalize ) );
                        }
                        else
                        {
                            // On the first pass the aim stays at the configured target, and the
                            // measured x, y and Y become the reference passed to every guess.
                            target_value.x = original_value.x;
                            target_value.y = original_value.y;
                            target_value.Y = original_value.Y;

                            writeDebugFileIndexBias();

                        }
                        // The range check and the send both read currentSettingValue right after
                        // this call, so the predicted bias values are expected there.
                        calc_setting_value.guessNextBiasUserWb( target_x , target_y , target_Y , target_value );

                        int checkValueBias = checkUserWBBiasSettingVaule( global_status.currentSettingValue.UserWbBiasR , global_status.currentSettingValue.UserWbBiasG , global_status.currentSettingValue.UserWbBiasB );
                        // Masking with 0xF drops the 0x10 bit that the check always sets, leaving
                        // only channel failures.
                        if ( ( checkValueBias & 0xF ) != 0 )
                        {
                            if ( global_status.is_debug_file_write )
                            {
                                global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                                global_status.matrix_writer.Write( original_value.x.ToString() + "," + original_value.y.ToString() + "," + original_value.Y.ToString() + "," );
                                global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                                global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                                global_status.matrix_writer.Write( global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + "," );
                                global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - previous_R).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - previous_G).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - previous_B).ToString());
                                // The NG labels follow the values on the same row, one label per
                                // failing channel.
                                if ((checkValueBias & 0x0001) != 0)
                                {
                                    global_status.matrix_writer.Write("R Value NG,");
                                }
                                if ( ( checkValueBias & 0x0002 ) != 0 )
                                {
                                    global_status.matrix_writer.Write("G Value NG,");
                                }

                                if ( ( checkValueBias & 0x0004 ) != 0 )
                                {
                                    global_status.matrix_writer.Write("B Value NG,");
                                }
                                global_status.matrix_writer.WriteLine( "" );
                                count_test_log++;
                            }
                            // An out-of-range result costs one count here and another after the
                            // send. The error handler then runs on the UI thread, and the send
                            // below follows once it returns.
                            bias_debug_roop--;
                            this.Invoke((MethodInvoker)settingValueErrorUserWBBias);
                        }
                        //BVMに設定
                        int res = sendMonitorBiasVaule( global_status.currentSettingValue.UserWbBiasR , global_status.currentSettingValue.UserWbBiasG , global_status.currentSettingValue.UserWbBiasB );
                        // A failed send goes to errorInvoke, and the pass then continues with
                        // logging and the counters.
                        if (res != ErrorMsg.MNW_NO_ERROR)
                        {
                            errorInvoke( res );
                        }
                        // A sent adjustment clears the bad-reading count and ends the first-pass
                        // phase, so later passes accumulate the aim.
                        probe_error_count = 0;

                        first_adjust = false;



                        // One CSV row is written per sent adjustment: the reading, the aim, the
                        // deltas, the new bias values and their change from this pass's starting
                        // values.
                        if ( global_status.is_debug_file_write )
                        {
                            global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                            global_status.matrix_writer.Write( original_value.x.ToString() + "," + original_value.y.ToString() + "," + original_value.Y.ToString() + "," );
                            global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                            global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                            global_status.matrix_writer.Write( global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + "," );
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - previous_R).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - previous_G).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - previous_B).ToString());
                            global_status.matrix_writer.WriteLine( "" );
                            count_test_log++;
                        }
                        // count_adjust_number is a field shared with the gain loop and is not
                        // reset in this method, so both stages count toward bvm_error_roop_num.
                        bias_debug_roop--;
                        count_adjust_number++;
                        // This fixed 300 ms pause comes on top of the measurement wait at the top
                        // of the next pass.
                        System.Threading.Thread.Sleep( 300 );
                    }
                }
            }

        }
        /*************************************************************************/
        private void set_user_wb_bias_start_setting()
        {
            // The bias setting command is sent under the network lock. The SIGNAL_CHANGE_WAIT_TIME
            // wait runs after the lock is released, so it does not block other network users.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execAutoColorTemperatureAdjustBiasSetting( ref global_status.sdcpTcp , sdcpPacket );
                if ( result != ErrorMsg.MNW_NO_ERROR )
                {
                    errorInvoke( result );
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            System.Threading.Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);

        }
        /*************************************************************************/
        private void autoWhiteBalanceUserWbGain()
        {
            // Original_value is assigned on every pass by the probe read, and
            // makeGainCalcMatrixBVM can replace it through its out parameter.
            CIExyY Original_value;

            bool goOn = false;

            bool first_adjust = true;

            int count_test_log = 0;
            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            // The gain aims start from the highlight target. The deltas live outside the loop, so
            // they keep the last good pass's values.
            float target_Y = global_status.target_value_setting.target_Lumi_Highlight;
            float DeltaX = 0.0f;
            float DeltaY = 0.0f;
            float DeltaLumi = 0.0f;
            int probe_error_count = 0;

            // These hold the gains current when the matrix is built and stay fixed as the base for
            // every later guess. They are set only in the branch that builds the matrix.
            int target_R = 0;
            int target_G = 0;
            int target_B = 0;

            //その他準備
            setStartBvmUserWhiteBalanceAdjustGain();

            // This loop uses the same exit rule as the bias loop, driven by gain_debug_roop: it
            // ends once the reading is in spec and the counter is below 0, or earlier through the
            // debug Finish return.
            while ( ( goOn == false ) || ( gain_debug_roop >= 0 ) )
            {
                // Passing the shared adjustment limit only calls the handler on the UI thread;
                // adjustment continues afterwards.
                if ( count_adjust_number > global_status.bvm_error_roop_num )
                {
                    this.Invoke( (MethodInvoker)settingBvmErrorCounterOver );
                }
                // Bias data is fetched as well so the first CSV row can log bias values next to
                // the gains.
                getUserWbGainData();
                getUserWbBiasData();

                int previous_R = global_status.currentSettingValue.UserWbGainR;
                int previous_G = global_status.currentSettingValue.UserWbGainG;
                int previous_B = global_status.currentSettingValue.UserWbGainB;

                // The measurement wait lets the last gain change settle before reading.
                System.Threading.Thread.Sleep( global_status.bvm_measure_wait_msec );
                Original_value = readMonitorColorTempGainData();

                // The same two-bad-readings rule as the bias loop applies here, checked with the
                // gain-specific validator.
                if ( checkCIExyYDataGain( Original_value ) == false )
                {
                    probe_error_count++;
                    if ( probe_error_count == 2 )
                    {
                        probe_error_count = 0;
                        this.Invoke( (MethodInvoker)probeReadWrongData );
                    }
                }
                else
                {
                    // Probe sync is switched off on every good reading; the entry routines
                    // switched it on before the first gain step.
                    set_jeti_probe_sync_off();
                    // The deltas use the same scales as in the bias loop, but luminance is
                    // compared with the highlight target, so a target of 100 and a normalized 95
                    // give a DeltaLumi of -5.
                    DeltaX = (float)( -1.0f ) * ( (float)( global_status.target_value_setting.target_x10 - Original_value.x4 ) ) / 10000.0f;
                    DeltaY = (float)( -1.0f ) * ( (float)( global_status.target_value_setting.target_y10 - Original_value.y4 ) ) / 10000.0f;
                    float lumi_normalize = Original_value.Y;
                    if ( global_status.select_monitor_setting.is_picture_preset_d_cine )	lumi_normalize = lumi_normalize * 48.0f / 100.0f;

                    DeltaLumi = (float)( -1.0f ) * ( global_status.target_value_setting.target_Lumi_Highlight - ( lumi_normalize ) ) / global_status.target_value_setting.target_Lumi_Highlight * 100.0f;
                    // The in-spec test uses the raw reading against the highlight target.
                    goOn = calc_setting_value.inSpecUserWbGain( Original_value , global_status.target_value_setting.target_x10 , global_status.target_value_setting.target_y10 , global_status.target_value_setting.target_Lumi_Highlight );

                    // The first row logs the gains, leaves the three delta columns empty, then
                    // appends the current bias values.
                    if ( global_status.is_debug_file_write && first_adjust )
                    {
                        global_status.matrix_writer.WriteLine( "Gain Measure First" );
                        global_status.matrix_writer.WriteLine( ",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain" );
                        global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                        global_status.matrix_writer.Write( Original_value.x.ToString() + "," + Original_value.y.ToString() + "," + Original_value.Y.ToString() + "," );
                        global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                        global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                        global_status.matrix_writer.WriteLine( global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",,,,"
                                                                + global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() );
                        count_test_log++;
                    }
                    else if ( global_status.is_debug_file_write && goOn && ( gain_debug_roop <= 0 ) )
                    {
                        // This branch is reached only with debug output on: once the reading is in
                        // spec and the counter is at 0 or below, it writes a Finish row and
                        // returns.
                        global_status.matrix_writer.Write( "Finish," );
                        global_status.matrix_writer.Write( Original_value.x.ToString() + "," + Original_value.y.ToString() + "," + Original_value.Y.ToString() + "," );
                        global_status.matrix_writer.Write( ",,," );
                        global_status.matrix_writer.WriteLine( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                        return;
                    }

                    // Gains are adjusted when the reading is out of spec or the counter still
                    // allows extra passes.
                    if ( !( goOn ) || ( gain_debug_roop >= 0 ) )
                    {

                        if ( !( global_status.is_gain_matirx_make ) )
                        {
                            // Building the matrix overwrites Original_value through the out
                            // parameter, so the aim update and logs later in this pass use that
                            // value instead of the probe reading. The gains current at this point
                            // become the fixed base.
                            makeGainCalcMatrixBVM( out Original_value );
                            global_status.is_gain_matirx_make = true;
                            target_R = global_status.currentSettingValue.UserWbGainR;
                            target_G = global_status.currentSettingValue.UserWbGainG;
                            target_B = global_status.currentSettingValue.UserWbGainB;
                        }

                        //次のゲイン計算
                        if ( !( first_adjust ) )
                        {
                            // The aim accumulates the remaining error, so an aim of 3290 with a
                            // target of 3290 and a reading of 3280 becomes 3300.
                            target_x = target_x + ( global_status.target_value_setting.target_x10 - Original_value.x4 );
                            target_y = target_y + ( global_status.target_value_setting.target_y10 - Original_value.y4 );
                            target_Y = target_Y + ( global_status.target_value_setting.target_Lumi_Highlight - ( lumi_normalize ) );
                        }
                        else
                        {
                            // The first pass only writes the debug index; the aim stays at the
                            // configured target.
                            writeDebugFileIndexGain();
                        }

                        // The predicted gains are read back from currentSettingValue by the check
                        // and the send that follow.
                        calc_setting_value.guessNextGainUserWb( target_x , target_y , target_Y , target_R , target_G , target_B );

                        // The XYZ signal format flag selects the alternate gain limits.
                        int checkValueGain = checkUserWBGainSettingVaule( global_status.select_monitor_setting.is_signal_format_xyz , global_status.currentSettingValue.UserWbGainR , global_status.currentSettingValue.UserWbGainG , global_status.currentSettingValue.UserWbGainB );
                        if ( ( checkValueGain & 0xF ) != 0 )
                        {
                            if ( global_status.is_debug_file_write )
                            {
                                global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                                global_status.matrix_writer.Write( Original_value.x.ToString() + "," + Original_value.y.ToString() + "," + Original_value.Y.ToString() + "," );
                                global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                                global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                                global_status.matrix_writer.Write( global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + "," );
                                global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - previous_R).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - previous_G).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - previous_B).ToString());
                                // This row ends with WriteLine before the NG labels are written,
                                // so the labels appear on a line of their own.
                                global_status.matrix_writer.WriteLine( "" );
                                if ((checkValueGain & 0x0001) != 0)
                                {
                                    global_status.matrix_writer.Write("R Value NG,");
                                }
                                if ( ( checkValueGain & 0x0002 ) != 0 )
                                {
                                    global_status.matrix_writer.Write("G Value NG,");
                                }

                                if ( ( checkValueGain & 0x0004 ) != 0 )
                                {
                                    global_status.matrix_writer.Write("B Value NG,");
                                }

                                global_status.matrix_writer.WriteLine( "" );
                                count_test_log++;
                            }
                            // An out-of-range result costs one count here and another after the
                            // send, then the error handler runs on the UI thread before the send.
                            gain_debug_roop--;
                            this.Invoke((MethodInvoker)settingValueErrorUserWBGain);
                        }
                        //BVMに設定
                        int res = sendMonitorGainVaule( global_status.currentSettingValue.UserWbGainR , global_status.currentSettingValue.UserWbGainG , global_status.currentSettingValue.UserWbGainB );
                        // A failed send goes to errorInvoke, and the pass continues with logging
                        // and the counters.
                        if (res != ErrorMsg.MNW_NO_ERROR)
                        {
                            errorInvoke( res );
                        }

                        // The pause after sending gains is 100 ms, shorter than the bias loop's
                        // 300 ms; the next pass still waits the measurement time.
                        System.Threading.Thread.Sleep( 100 );
                        probe_error_count = 0;

                        first_adjust = false;

                        // This row holds the reading, the aim, the deltas, the new gains and their
                        // change from this pass's starting gains.
                        if ( global_status.is_debug_file_write )
                        {
                            global_status.matrix_writer.Write( count_test_log.ToString() + "," );
                            global_status.matrix_writer.Write( Original_value.x.ToString() + "," + Original_value.y.ToString() + "," + Original_value.Y.ToString() + "," );
                            global_status.matrix_writer.Write( ( target_x / 10000.0f ).ToString() + "," + ( target_y / 10000.0f ).ToString() + "," + target_Y.ToString() + "," );
                            global_status.matrix_writer.Write( DeltaX.ToString() + "," + DeltaY.ToString() + "," + DeltaLumi.ToString() + "," );
                            global_status.matrix_writer.Write( global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + "," );
                            global_status.matrix_writer.WriteLine( ( global_status.currentSettingValue.UserWbGainR - previous_R ).ToString() + "," + ( global_status.currentSettingValue.UserWbGainG - previous_G ).ToString() + "," + ( global_status.currentSettingValue.UserWbGainB - previous_B ).ToString() );
                            count_test_log++;
                        }
                        // Both counters advance once per sent adjustment.
                        gain_debug_roop--;
                        count_adjust_number++;
                    }
                }
            }

        }
        /*************************************************************************/
        private void setStartBvmUserWhiteBalanceAdjustGain()
        {
            // The gain setting command is sent under the network lock. Unlike the bias start step,
            // there is no extra wait afterwards.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execAutoColorTemperatureAdjustGainSetting( ref global_status.sdcpTcp, sdcpPacket );
                if ( result != ErrorMsg.MNW_NO_ERROR )
                {
                    errorInvoke( result );
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }
    }
}
