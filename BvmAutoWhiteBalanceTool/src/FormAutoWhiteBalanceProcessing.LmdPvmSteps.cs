/*
 * Runs the measurement-driven white-balance steps for LMD and PVM monitors: it writes gain, bias,
 * contrast and brightness to the monitor over the shared SDCP connection, waits, reads the colour
 * probe, and turns the readings into gain and bias correction matrices stored in global_status.
 * Every network exchange runs under global_status.sync_object_network, and the setters skip
 * sending once white_balance_state is ERROR, CANCEL or COUNT_OVER. The small set_* helpers move
 * white_balance_state and processing_state to DONE (5) or ERROR (6) and return false to end the
 * caller's loop. Errors are reported through this.Invoke, so the message boxes run on the form's
 * thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using SysaRia;
using MonitorNetwork;
using BvmAutoWhiteBalanceTool.Properties;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        //----------------------------------------------
        // 自動ホワイトバランス（Gain）　LMD/PVM用
        //----------------------------------------------
        private void makeGainCalcMatrixPvmLmd(CIExyY f_data)
        {
            // Measures how each colour channel's gain step moves the probe reading and passes the
            // results to make_matrix_gain, which writes the gain matrix into
            // global_status.pvm_lmd_matrix_gain. f_data is the reading the caller already took;
            // three more readings are taken here, each after the wait time so the panel can
            // settle. The target holds the "calc" gain and the internal holds the "init" gain;
            // only PVM uses the PVM values, and any other monitor type falls to the LMD values.
            int gain_target;
            int gain_internal;

            double gain_val;
            double gain_read_val;

            if (global_status.connected_monitor == CONNECTED_PVM) // PVM
            {
                // Both gains are scaled by 512 and raised to the monitor's gamma. For example, an
                // init gain of 256 and a calc gain of 384 with gamma 2.2 give 0.5^2.2 ≈ 0.218 and
                // 0.75^2.2 ≈ 0.531.
                gain_val = (global_status.pvm_init_matrix_val_gain / 512.0);
                gain_read_val = (global_status.pvm_calc_matrix_val_gain / 512.0);

                gain_val = Math.Pow(gain_val, global_status.pvm_gamma);
                gain_read_val = Math.Pow(gain_read_val, global_status.pvm_gamma);

                gain_target   = global_status.pvm_calc_matrix_val_gain;
                gain_internal = global_status.pvm_init_matrix_val_gain;
            }
            else
            {
                gain_val = (global_status.lmd_init_matrix_val_gain / 512.0);
                gain_read_val = (global_status.lmd_calc_matrix_val_gain / 512.0);

                gain_val = Math.Pow(gain_val, global_status.lmd_gamma);
                gain_read_val = Math.Pow(gain_read_val, global_status.lmd_gamma);

                gain_target = global_status.lmd_calc_matrix_val_gain;
                gain_internal = global_status.lmd_init_matrix_val_gain;
            }

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            // One channel at a time is driven to the target while the other two stay at the
            // internal gain, so each reading isolates a single channel. When the state is ERROR,
            // CANCEL or COUNT_OVER, the setter sends nothing, but the wait and the reading below
            // still happen. After the third step the monitor is left with red and green at the
            // internal gain and blue at the target.
            setGainSettingValueLmdPvm(gain_target, gain_internal, gain_internal);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY r_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", r_data.x, r_data.y, r_data.Y);
            }

            setGainSettingValueLmdPvm(gain_internal, gain_target, gain_internal);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY g_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", g_data.x, g_data.y, g_data.Y);
            }

            setGainSettingValueLmdPvm(gain_internal, gain_internal, gain_target);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY b_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", b_data.x, b_data.y, b_data.Y);
            }

            // The default reading and all three per-channel readings are converted from xyY to XYZ
            // before the matrix is built, because make_matrix_gain takes XYZ values.
            XYZ_Value hx_Def = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value hx_r = global_status.make_matrix.conv_xyY_to_XYZ(r_data);
            XYZ_Value hx_g = global_status.make_matrix.conv_xyY_to_XYZ(g_data);
            XYZ_Value hx_b = global_status.make_matrix.conv_xyY_to_XYZ(b_data);

            float[,] white = new float[3, 3];
            // The scaled gains are narrowed to float here. The matrix goes into shared state that
            // other code reads later, and the white data is only used by the debug output below.
            global_status.make_matrix.make_matrix_gain((float)gain_val, (float)gain_read_val,
                hx_Def, hx_r, hx_g, hx_b,
                out global_status.pvm_lmd_matrix_gain, out white);

            if (global_status.is_debug_file_write)
            {
                // With debug output on, the matrix and then the white data are written as three
                // comma-separated rows each, first to matrix_writer and then to
                // matrix_data_writer.
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MARIX");

                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_gain[0, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[0, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[0, 2].ToString());

                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_gain[1, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[1, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[1, 2].ToString());

                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_gain[2, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[2, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(white[0, 0].ToString() + "," +
                                                      white[0, 1].ToString() + "," +
                                                      white[0, 2].ToString());

                global_status.matrix_writer.WriteLine(white[1, 0].ToString() + "," +
                                                      white[1, 1].ToString() + "," +
                                                      white[1, 2].ToString());

                global_status.matrix_writer.WriteLine(white[2, 0].ToString() + "," +
                                                      white[2, 1].ToString() + "," +
                                                      white[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MARIX");

                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_gain[0, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[0, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[0, 2].ToString());

                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_gain[1, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[1, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[1, 2].ToString());

                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_gain[2, 0].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[2, 1].ToString() + "," +
                                                      global_status.pvm_lmd_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(white[0, 0].ToString() + "," +
                                                      white[0, 1].ToString() + "," +
                                                      white[0, 2].ToString());

                global_status.matrix_data_writer.WriteLine(white[1, 0].ToString() + "," +
                                                      white[1, 1].ToString() + "," +
                                                      white[1, 2].ToString());

                global_status.matrix_data_writer.WriteLine(white[2, 0].ToString() + "," +
                                                      white[2, 1].ToString() + "," +
                                                      white[2, 2].ToString());

                // The data writer is closed here only when the bias-matrix flag is set;
                // makeBiasCalcMatrixPvmLmd closes it under the gain-matrix flag.
                if (global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
                
            }
        }

        //----------------------------------------------
        // 自動ホワイトバランス（Bias）　LMD/PVM用
        //----------------------------------------------
        private void makeBiasCalcMatrixPvmLmd(CIExyY f_data)
        {
            // PVM values are the default; only CONNECTED_LMD switches to the LMD bias target, so every
            // other monitor type uses the PVM value.
            int bias_target = global_status.pvm_calc_matrix_value_bias;
            // Bias steps are measured against an internal level of zero, so each step moves one
            // channel from 0 to the target.
            int bias_internal = 0;

            // Only CONNECTED_LMD selects the LMD bias target.
            if (global_status.connected_monitor == CONNECTED_LMD) // LMD
            {
                bias_target = global_status.lmd_calc_matrix_value_bias;
            }

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Bias");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            // Red, green and blue are each raised alone, and then all three together, giving four
            // readings in addition to the caller's f_data. As in the gain routine, the setter is
            // skipped in the ERROR, CANCEL and COUNT_OVER states, while the wait and the reading
            // still run. After the last step all three bias values are left at the target.
            setBiasSettingValueLmdPvm(bias_target, bias_internal, bias_internal);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY r_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", r_data.x, r_data.y, r_data.Y);
            }

            setBiasSettingValueLmdPvm(bias_internal, bias_target, bias_internal);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY g_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", g_data.x, g_data.y, g_data.Y);
            }

            setBiasSettingValueLmdPvm(bias_internal, bias_internal, bias_target);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY b_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", b_data.x, b_data.y, b_data.Y);
            }

            // The all-channel reading is the fifth input that make_matrix_bias needs on top of the
            // three single-channel readings and the default.
            setBiasSettingValueLmdPvm(bias_target, bias_target, bias_target);
            Thread.Sleep(global_status.pvm_lmd_measure_wait_msec);
            CIExyY a_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", a_data.x, a_data.y, a_data.Y);
            }

            XYZ_Value hx_Def = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value hx_r = global_status.make_matrix.conv_xyY_to_XYZ(r_data);
            XYZ_Value hx_g = global_status.make_matrix.conv_xyY_to_XYZ(g_data);
            XYZ_Value hx_b = global_status.make_matrix.conv_xyY_to_XYZ(b_data);
            XYZ_Value hx_a = global_status.make_matrix.conv_xyY_to_XYZ(a_data);

            // make_matrix_bias receives the integer bias target unscaled, unlike the gain path,
            // and writes its matrix into global_status.pvm_lmd_matrix_bias.
            float[,] white = new float[3, 3];
            // The same bias target that was used for the measurements above is passed here.
            global_status.make_matrix.make_matrix_bias(bias_target,
                                              hx_Def, hx_r, hx_g, hx_b, hx_a,
                                              out global_status.pvm_lmd_matrix_bias, out white);

            if (global_status.is_debug_file_write)
            {
                // The debug layout matches the gain routine, with the header "BIAS" instead of
                // "GAIN".
                global_status.matrix_writer.WriteLine("BIAS");
                global_status.matrix_writer.WriteLine("MARIX");
                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_bias[0, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[0, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[0, 2].ToString());

                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_bias[1, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[1, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[1, 2].ToString());

                global_status.matrix_writer.WriteLine(global_status.pvm_lmd_matrix_bias[2, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[2, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(white[0, 0].ToString() + "," +
                                                     white[0, 1].ToString() + "," +
                                                     white[0, 2].ToString());

                global_status.matrix_writer.WriteLine(white[1, 0].ToString() + "," +
                                                     white[1, 1].ToString() + "," +
                                                     white[1, 2].ToString());

                global_status.matrix_writer.WriteLine(white[2, 0].ToString() + "," +
                                                     white[2, 1].ToString() + "," +
                                                     white[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("BIAS");
                global_status.matrix_data_writer.WriteLine("MARIX");
                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_bias[0, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[0, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[0, 2].ToString());

                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_bias[1, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[1, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[1, 2].ToString());

                global_status.matrix_data_writer.WriteLine(global_status.pvm_lmd_matrix_bias[2, 0].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[2, 1].ToString() + "," +
                                                     global_status.pvm_lmd_matrix_bias[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(white[0, 0].ToString() + "," +
                                                     white[0, 1].ToString() + "," +
                                                     white[0, 2].ToString());

                global_status.matrix_data_writer.WriteLine(white[1, 0].ToString() + "," +
                                                     white[1, 1].ToString() + "," +
                                                     white[1, 2].ToString());

                global_status.matrix_data_writer.WriteLine(white[2, 0].ToString() + "," +
                                                     white[2, 1].ToString() + "," +
                                                     white[2, 2].ToString());

                // The data writer is closed when the gain-matrix flag is set, which mirrors the
                // condition used in the gain routine.
                if (global_status.is_gain_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
                
            }
        }

        //----------------------------------------------------------------
        // Jetiのプローブ設定解除(コマンド同期解除コマンド送信:)　LMD／PVM共通
        //----------------------------------------------------------------
        private void set_jeti_probe_sync_off()
        {
            // The exact runtime type is compared, so the call is made only for
            // JETI_specbos_spectraval itself and not for a subclass. It is a no-op for every other
            // probe.
            if (global_status.probe.GetType() == typeof(JETI_specbos_spectraval))
            {
                global_status.probe.isButtonPushed();
            }
        }

        //----------------------------------------------------------------
        // Jetiのプローブ同期設定(コマンド同期設定コマンド送信:)　LMD／PVM共通
        //----------------------------------------------------------------
        private void set_jeti_probe_sync_on()
        {
            // The same exact-type check is used as in set_jeti_probe_sync_off; any other probe
            // type is left untouched.
            if (global_status.probe.GetType() == typeof(JETI_specbos_spectraval))
            {
                global_status.probe.getProbeType();
            }
        }

        //-------------------------------------
        // LMD, PVMSignとしてコントラスト調整エラー種別を設定する
        //-------------------------------------
        private Boolean set_lmd_contrast_error_detail()
        {
            // A contrast of exactly 100 sets error kind 1, and every other contrast value sets
            // kind 2. error_finish_lmd_pvm_adjustment and errorMessageLuminanceLmd later choose
            // their message from this value. The method then moves to the ERROR state and returns
            // false.
            if(lmd_pvm_status.current.contrast == 100)
            {
                is_luminance_error = 1; //最大値になったので異常終了。
            }
            else
            {
                is_luminance_error = 2; //最小値になったので異常終了。
            }
            
            return set_adjust_error_processing_pvm_lmd();
        }

        //-------------------------------------
        // LMD PVMSignとしてエラー終了を行う
        //-------------------------------------
        private void error_finish_lmd_pvm_adjustment(CIExyY xyY_data)
        {
            // The monitor's internal signal is reset before the message is shown. That reset is
            // skipped if the network lock cannot be taken within EX_LOCK_TIMEOUT. The message is
            // chosen in a fixed order: a COUNT_OVER state wins first, then a non-zero luminance
            // error kind, and anything else gets the generic adjust-error text.
            errorSettingMonitorStateLmdPvm();

            if (white_balance_state == LMD_PVM_AUTO_White_BALANCE_STATE.COUNT_OVER)
            {
                this.Invoke((MethodInvoker)errorMessageTimeoutLmdPvm);
            }
            else if(is_luminance_error != 0)
            {
                // The measured luminance is rounded to the nearest integer for the message; for
                // example, Y = 123.5 gives 124 and Y = 123.4 gives 123.
                enable_setting_luminance = (int)(xyY_data.Y + 0.5);
                this.Invoke((MethodInvoker)errorMessageLuminanceLmd);
            }
            else
            {
                this.Invoke((MethodInvoker)errorMessageAdjustErrorLmdPvm);
            }
        }

        //-----------------------------------------
        // コントラスト調整処理完了設定
        // Return false = Loop is finished.
        //-----------------------------------------
        private Boolean set_contrast_adjust_complete_pvm_lmd()
        {
            // Contrast adjustment ends in DONE with processing_state 5. The adjusted contrast and
            // the starting brightness are then written back to the monitor.
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.DONE;
            processing_state = 5;

            //コントラスト・輝度設定値でデバイスを上書きする
            finishContrastAdjustLmdPvm();

            return false;
        }

        //-----------------------------------------
        // 内部信号調整開始設定
        // Return true = Loop is started.
        //-----------------------------------------
        private Boolean set_lmd_contrast_adjust_internal_signal()
        {
            // A zero from the input-signal lookup means the input signal has no contrast start
            // value, so the adjustment is marked DONE without touching the monitor. Otherwise, the
            // starting brightness is restored and the white level is set before the state becomes
            // ADJ_CONTRAST.
            int set_colorw = getContrastAdjustInitValueLmdPvm();

            if (set_colorw == 0)
            {
                white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.DONE;
                processing_state = 5;

                return false;
            }
            else
            {
                // set_internal_signal_white_level takes the same lock again. Monitor locks are
                // re-entrant for the thread that holds them, so this nested lock does not block,
                // and the two sends go out without any other sender in between.
                lock (global_status.sync_object_network)
                {
                    control_vmc_command.setBrightDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.start.brightness, global_status.vmc_message_send_wait_time);
                    set_internal_signal_white_level(set_colorw);
                }
                white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_CONTRAST;

                return true;
            }
        }

        //-----------------------------------------
        // 色温度調整 調整完了設定(LMD / PVM)
        // Return false = Loop is finished.
        //-----------------------------------------
        private Boolean set_color_adjust_complete_pvm_lmd()
        {
            // This is the same end state as a finished contrast adjustment, but without writing
            // contrast or brightness back to the monitor.
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.DONE;
            processing_state = 5;

            return false;
        }

        //-----------------------------------------
        // 色温度調整 調整エラー設定(LMD / PVM)
        // Return false = Loop is finished.
        //-----------------------------------------
        private Boolean set_adjust_error_processing_pvm_lmd()
        {
            // Generic failure: processing_state 6 is shared with COUNT_OVER, and
            // white_balance_state tells the two apart in error_finish_lmd_pvm_adjustment.
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
            processing_state = 6;

            return false;
        }

        //-----------------------------------------
        // LMD PVMハンデ用Gain処理エラー設定
        //-----------------------------------------
        private Boolean set_adjust_error_count_over_pvm_lmd()
        {
            // COUNT_OVER also blocks the gain and bias setters from sending further values, and it
            // makes the error handler show the timeout message.
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.COUNT_OVER;
            processing_state = 6;

            return false;
        }

        //-----------------------------------------
        // Jetiからの色温度データを読み込む(Bias)
        //-----------------------------------------
        private Boolean readMonitorColorTempLmdPvmBiasData(ref CIExyY xyY_data, ref int error_counter)
        {
            // The reading is handed back through xyY_data even when it fails the check, so the
            // caller always receives the latest measurement.
            xyY_data = readMonitorColorTempLmdPvmBiasData();
            return check_color_data_lmd_pvm_bias(xyY_data, ref error_counter);
        }

        //-----------------------------------------
        // 色温度の値が妥当であるかチェック(Bias)
        //-----------------------------------------
        private Boolean check_color_data_lmd_pvm_bias(CIExyY xyY_data, ref int error_counter)
        {
            // error_counter belongs to the caller and is not reset here on a valid reading. Each
            // invalid reading adds one; when it reaches 2 it is set back to 0 and a probe warning
            // is shown. For example, starting at 0, the first bad reading leaves 1 with no
            // message, and the second shows the message and leaves 0.
            if (checkCIExyYDataBias(xyY_data) == false)
            {
                error_counter = error_counter + 1;
                if(error_counter == 2)
                {
                    error_counter = 0;
                    this.Invoke((MethodInvoker)probeReadWrongData);
                }
                return false;
            }
            return true;
        }

        //-----------------------------------------
        // 色温度の値が妥当であるかチェック(Gain)
        //-----------------------------------------
        private Boolean check_color_data_lmd_pvm_gain(CIExyY xyY_data, ref int error_counter)
        {
            // This follows the same counting rule as the bias check, with checkCIExyYDataGain
            // deciding validity. A bad reading returns false whether or not the warning is shown.
            if (checkCIExyYDataGain(xyY_data) == false)
            {
                error_counter = error_counter + 1;
                if (error_counter == 2)
                {
                    error_counter = 0;
                    this.Invoke((MethodInvoker)probeReadWrongData);
                }
                return false;
            }
            return true;
        }

        //-----------------------------------------
        // LMDキャリブレーション用：　輝度値の値が妥当であること
        //-----------------------------------------
        private void errorMessageLuminanceLmd()
        {
            string error_message = "";

            // Error kind 1 selects the maximum-luminance message. Any other value, including 2,
            // selects the minimum one. Both insert the rounded luminance stored by
            // error_finish_lmd_pvm_adjustment.
            if (is_luminance_error == 1)
                error_message = string.Format(Resources.ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MAX, enable_setting_luminance);
            else
                error_message = string.Format(Resources.ERROR_MESSAGE_LMD_TARGET_LUMINANCE_MIN, enable_setting_luminance);

            message_box_error_message(error_message);
        }

        //-----------------------------------------
        // LMD PVM main, Handeでのコントラストエラーメッセージ
        //-----------------------------------------
        private void errorMessageAdjustErrorLmdPvm()
        {
            // The timeout text is the fallback. Range-over is checked before range-under, so if
            // both hold, the range-over message is shown.
            string error_message = Resources.ERROR_MESSAGE_TIMEOUT;

            if (lmd_pvm_status.isLmdPvmRangeOver())
            {
                error_message = Resources.ERROR_MESSAGE_LMD_PVM_RANGE_OVER;
            }
            else if (lmd_pvm_status.isLmdPvmRangeUnder())
            {
                error_message = Resources.ERROR_MESSAGE_LMD_PVM_RANGE_UNDER; 
            }
            message_box_error_message(error_message);
        }

        //-----------------------------------------
        // LMD PVM タイムアウトエラーメッセージ
        //-----------------------------------------
        private void errorMessageTimeoutLmdPvm()
        {
            // Used when the adjustment loop ends in the COUNT_OVER state.
            message_box_error_message(Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //-----------------------------------------
        // 控除用内部信号設定をオフにする(for LMD)
        //-----------------------------------------
        private void setInternalSignalOffLmdPvm()
        {
            // The network lock keeps this command from interleaving with other senders on the
            // shared connection.
            lock (global_status.sync_object_network)
            {
                control_vmc_command.setInternalSignalOffLmd(ref global_status.sdcpTcp, sdcpPacket);
            }
        }

        //-----------------------------------------
        // コントラスト調整後の値を内部信号設定に設定する(for LMD)
        //-----------------------------------------
        private void finishContrastAdjustLmdPvm()
        {
            // Contrast is written from the current (adjusted) values, while brightness is written
            // from the value read at start, which restores the brightness the monitor had before
            // adjustment.
            lock (global_status.sync_object_network)
            {
                control_vmc_command.setContrastDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.contrast, global_status.vmc_message_send_wait_time);
                control_vmc_command.setBrightDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.start.brightness, global_status.vmc_message_send_wait_time);
            }
        }

        //-----------------------------------------
        // コントラスト調整の初期値を取得する（for LMD）
        //-----------------------------------------
        private int getContrastAdjustInitValueLmdPvm()
        {
            // global_status.input_signal values 0 to 3 map to their constants, and any other value
            // yields 0. Callers treat 0 as "no contrast adjustment possible".
            int set_colorw = 0;

            switch (global_status.input_signal)
            {
                case 0: // Digital YUV
                    set_colorw = SET_CONTRAST_COLORW_DIGITAL_YUV;
                    break;
                case 1: // Digital RGB
                    set_colorw = SET_CONTRAST_COLORW_DIGITAL_RGB;
                    break;
                case 2: // Analog Video
                    set_colorw = SET_CONTRAST_COLORW_ANALOG_VIDEO;
                    break;
                case 3: // Analog PC
                    set_colorw = SET_CONTRAST_COLORW_ANALOG_PC;
                    break;
                default:
                    set_colorw = 0;
                    break;
            }
            return set_colorw;
        }

        //------------------------------------
        // LMDデバイスにGain値を設定する
        //------------------------------------
        private void setGainSettingValueLmdPvm(int r_val, int g_val, int b_val)
        {
            // The state check is made inside the lock, so a state set by a holder of the same
            // lock, as resetMonitorStateLmdPvm sets CANCEL, is seen before any value is sent.
            lock (global_status.sync_object_network)
            {
                // キャンセルボタン押下時、エラー処理、カウンターオーバー時は、
                // Gain値設定をスキップする
                if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR &&
                    white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.CANCEL &&
                    white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.COUNT_OVER)
                {
                    //Gain値を設定する
                    control_vmc_command.setGainRedDataLmd(ref global_status.sdcpTcp, sdcpPacket, r_val, global_status.vmc_message_send_wait_time);
                    // Values are sent in the order red, blue, green, not in argument order.
                    control_vmc_command.setGainBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket, b_val, global_status.vmc_message_send_wait_time);
                    control_vmc_command.setGainGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket, g_val, global_status.vmc_message_send_wait_time);
                }
            }
        }

        //------------------------------------
        // LMDデバイスにBias値を設定する
        //------------------------------------
        private void setBiasSettingValueLmdPvm(int r_val, int g_val, int b_val)
        {
            // This follows the same rules as the gain setter: the state check is made under the
            // lock, and nothing is sent in the ERROR, CANCEL or COUNT_OVER states.
            lock (global_status.sync_object_network)
            {
                // キャンセルボタン押下時、エラー処理、カウンターオーバー時は、
                // Bias値設定をスキップする
                if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR &&
                    white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.CANCEL &&
                    white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.COUNT_OVER)
                {
                    //Bias値を設定する
                    control_vmc_command.setBiasRedDataLmd(ref global_status.sdcpTcp, sdcpPacket, r_val, global_status.vmc_message_send_wait_time);
                    // Like the gain setter, the order is red, blue, green.
                    control_vmc_command.setBiasBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket, b_val, global_status.vmc_message_send_wait_time);
                    control_vmc_command.setBiasGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket, g_val, global_status.vmc_message_send_wait_time);
                }
            }
        }

        //-------------------------------------
        // LMD_PVMの自動ホワイトバランス初期値の設定を行う
        //-------------------------------------
        private Boolean initial_setting_lmd_pvm_auto_white_balance(out int set_bias_colorw, out int set_gain_colorw)
        {
            // Prepares the monitor and returns the start levels through the out parameters. The
            // return value is true only when the connected monitor is not CONNECTED_LMD.
            Boolean enable_loop = false;

            // 自動ホワイトバランス制御の初期値設定
            initialValueSettingLmdPvmAutoWhiteBalance();

            // 初期Bias設定
            double target_colorw = 0;
            // The bias start level is 239 for LMD and 250 for every other monitor type; it is held
            // as a double and truncated to int when stored.
            if (global_status.connected_monitor == CONNECTED_LMD) // LMD
            {
                target_colorw = 239;
            }
            else
            {
                enable_loop = true;
                target_colorw = 250;
            }
            // The state is set to READY_GAIN only after the monitor preparation above has
            // finished, whether or not that preparation sent anything.
            white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.READY_GAIN;

            // The gain start level comes from the input-signal lookup, so it is 0 for an
            // unrecognised input signal.
            set_gain_colorw = getContrastAdjustInitValueLmdPvm();
            set_bias_colorw = (int)target_colorw;

            return enable_loop;

        }

        //------------------------------------
        // 内部信号白Level調整もデバイスに設定する(for LMD)
        //------------------------------------
        private void set_internal_signal_white_level(int set_colorw)
        {
            // Callers may already hold this lock, as in set_lmd_contrast_adjust_internal_signal;
            // re-entry on the same thread is allowed.
            lock (global_status.sync_object_network)
            {
                // 控除用内部信号を表示し、初期値を設定する　LMD
                control_vmc_command.setInternalSignalWhiteLevelLmd(ref global_status.sdcpTcp, sdcpPacket, set_colorw, global_status.vmc_message_send_wait_time);
            }
        }

        //------------------------------------
        // LMD/PVM自動ホワイトバランス調整前処理
        //------------------------------------
        private void initialValueSettingLmdPvmAutoWhiteBalance()
        {
            // Order matters here: the white-balance preset is selected first, then the monitor's
            // existing settings are read into lmd_pvm_status.start, and only then are the working
            // values reset and sent. This keeps the start values available for the later
            // brightness restore. is_get_start_value is always true, because the reader always
            // returns true.
            conv_color_temp_user();

            // セットアップ時のデバイスBias／Gain設定を取得する LMD / PVM
            lmd_pvm_status.is_get_start_value = get_lmd_pvm_setting_adjust_value(out lmd_pvm_status.start);

            // 初期状態からクリアする為、Gain/Bias値を初期化　LMD / PVM
            if (global_status.connected_monitor == CONNECTED_LMD) // LMD
            {
                // LMD and PVM use the same reset layout, differing only in which init gain fills
                // the three gain channels.
                set_start_adjust_value_lmd();
            }
            else if (global_status.connected_monitor == CONNECTED_PVM) // PVM
            {
                set_start_adjust_value_pvm();
            }
            else
            {
                // For any other monitor type the current values are left unchanged, but the send
                // step below still runs unless the state is CANCEL.
                Console.WriteLine("Init setting error");
            }

            // The lock is held across the whole sequence, including the signal-change sleep, so
            // other network users wait until the monitor is fully set up.
            lock (global_status.sync_object_network)
            {
                // A cancel recorded before this point stops every command in this block from being
                // sent.
                if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.CANCEL)
                {
                    // The menu-off and enter commands are sent only for PVM before the internal
                    // signal is shown.
                    if (global_status.connected_monitor == CONNECTED_PVM) // PVM
                    {
                        control_vmc_command.setMenuOff(ref global_status.sdcpTcp, sdcpPacket);
                        control_vmc_command.setEnter(ref global_status.sdcpTcp, sdcpPacket);
                    }

                    //　モニタを控除用LMD内部信号黒Levelに設定する
                    view_adjust_internal_signal_pvm_lmd();

                    //　Lmd / Pvmに初期値を設定する 
                    send_start_adjust_value_pvm_lmd();
                }
            }
        }

        /// <summary>
        /// Switches the monitor to the user white-balance preset. The preset command is sent twice
        /// in a row while the lock is held.
        /// </summary>
        private void conv_color_temp_user()
        {
            lock (global_status.sync_object_network)
            {
                control_vmc_command.setMenuOff(ref global_status.sdcpTcp, sdcpPacket);
                control_vmc_command.sendWbselUser(ref global_status.sdcpTcp, sdcpPacket);
                control_vmc_command.sendWbselUser(ref global_status.sdcpTcp, sdcpPacket);
            }
        }

        //------------------------------------
        // LMD／PVMに初期値を設定する
        //------------------------------------
        private void send_start_adjust_value_pvm_lmd()
        {
            //Bias値を設定する
            control_vmc_command.setBiasBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.bias_b, global_status.vmc_message_send_wait_time);
            // This method takes no lock; it relies on initialValueSettingLmdPvmAutoWhiteBalance
            // holding the network lock. The order is bias blue, red, green, then gain red, green,
            // blue, then brightness and finally contrast.
            control_vmc_command.setBiasRedDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.bias_r, global_status.vmc_message_send_wait_time);
            control_vmc_command.setBiasGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.bias_g, global_status.vmc_message_send_wait_time);

            //Gain値を設定する
            control_vmc_command.setGainRedDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.gain_r, global_status.vmc_message_send_wait_time);
            control_vmc_command.setGainGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.gain_g, global_status.vmc_message_send_wait_time);
            control_vmc_command.setGainBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.gain_b, global_status.vmc_message_send_wait_time);


            control_vmc_command.setBrightDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.brightness, global_status.vmc_message_send_wait_time);
            control_vmc_command.setContrastDataLmd(ref global_status.sdcpTcp, sdcpPacket, lmd_pvm_status.current.contrast, global_status.vmc_message_send_wait_time);
        }

        //------------------------------------
        // 控除用LMD／PVM内部信号黒Levelに設定する
        //------------------------------------
        private void view_adjust_internal_signal_pvm_lmd()
        {
            // There is no lock here either, and the sleep runs inside the caller's lock, so the
            // whole network is held for SIGNAL_CHANGE_WAIT_TIME.
            control_vmc_command.setInternalSignalOnLmd(ref global_status.sdcpTcp, sdcpPacket);

            //信号切替待ち
            Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);
        }

        //------------------------------------
        // LMD/PVM自動ホワイトバランス初期調整値を設定する
        //------------------------------------
        private void set_start_adjust_value_pvm()
        {
            // All bias values start at zero and all gains start at the PVM init gain. This is the
            // same value makeGainCalcMatrixPvmLmd uses as its internal gain, so the gain
            // measurements start from the panel's reset state.
            lmd_pvm_status.current.bias_b = 0;
            lmd_pvm_status.current.bias_r = 0;
            lmd_pvm_status.current.bias_g = 0;

            lmd_pvm_status.current.gain_b = global_status.pvm_init_matrix_val_gain;
            lmd_pvm_status.current.gain_r = global_status.pvm_init_matrix_val_gain;
            lmd_pvm_status.current.gain_g = global_status.pvm_init_matrix_val_gain;

            // Contrast and brightness are fixed at 0x50 and 0x32 (80 and 50) for both monitor
            // types.
            lmd_pvm_status.current.contrast = 0x50;
            lmd_pvm_status.current.brightness = 0x32;
        }

        /// <summary>
        /// This is the LMD counterpart of set_start_adjust_value_pvm, using
        /// lmd_init_matrix_val_gain for the three gains.
        /// </summary>
        private void set_start_adjust_value_lmd()
        {
            lmd_pvm_status.current.gain_b = global_status.lmd_init_matrix_val_gain;
            lmd_pvm_status.current.gain_r = global_status.lmd_init_matrix_val_gain;
            lmd_pvm_status.current.gain_g = global_status.lmd_init_matrix_val_gain;

            lmd_pvm_status.current.bias_b = 0;
            lmd_pvm_status.current.bias_r = 0;
            lmd_pvm_status.current.bias_g = 0;

            lmd_pvm_status.current.contrast = 0x50;
            lmd_pvm_status.current.brightness = 0x32;
        }

        // キャンセルボタン押下を不活性化する（全状態共通で使用する）
        private void cancelButttonUnenabled()
        {
            // Only the Cancel button's Enabled flag changes here; the white-balance state and the
            // monitor are not touched.
            this.button_Cancel.Enabled = false;
        }

        //------------------------------------
        // 開始時LMD／PVMのデバイス設定値を取得する
        //------------------------------------
        private Boolean get_lmd_pvm_setting_adjust_value(out LmdPvmStatus.AdjustValue return_value)
        {
            // Reads the monitor's bias, gain, brightness and contrast, in that order. Each read
            // gets one retry when the first answer is -1; if the retry also returns -1, then -1 is
            // stored.
            return_value = new LmdPvmStatus.AdjustValue();

            lock (global_status.sync_object_network)
            {
                // Bias_Blue情報を取得
                int get_data = control_vmc_command.getBiasBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getBiasBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.bias_b = get_data;

                // Bias_Green情報を取得
                get_data = control_vmc_command.getBiasGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getBiasGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.bias_g = get_data;

                // Bias_Red情報を取得
                get_data = control_vmc_command.getBiasRedDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getBiasRedDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.bias_r = get_data;

                // Gain_Blue情報を取得
                get_data = control_vmc_command.getGainBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getGainBlueDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.gain_b = get_data;

                // Gain_Green情報を取得
                get_data = control_vmc_command.getGainGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getGainGreenDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.gain_g = get_data;

                // Gain_Red情報を取得
                get_data = control_vmc_command.getGainRedDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getGainRedDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.gain_r = get_data;

                // 輝度情報を取得
                get_data = control_vmc_command.getBrightDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getBrightDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.brightness = get_data;

                // コントラスト情報を取得
                get_data = control_vmc_command.getContrastDataLmd(ref global_status.sdcpTcp, sdcpPacket);
                if (get_data == -1) get_data = control_vmc_command.getContrastDataLmd(ref global_status.sdcpTcp, sdcpPacket);

                return_value.contrast = get_data;
            }

            // This returns true in every case, including when values were stored as -1.
            return true;
        }

        //------------------------------------
        // エラー時のLMD／PVM内部信号設定ＯＦＦ処理を行う　共通
        //------------------------------------
        private void errorSettingMonitorStateLmdPvm()
        {
            // If the lock is not acquired within EX_LOCK_TIMEOUT, the reset is skipped without
            // notice. When it is acquired, try/finally releases it even if the reset throws.
            if (Monitor.TryEnter(global_status.sync_object_network, EX_LOCK_TIMEOUT) == true)
            {
                try
                {
                    resetMonitorStateLmdPvmNonLocled();
                }
                finally
                {
                    Monitor.Exit(global_status.sync_object_network);
                }
            }
        }

        //------------------------------------
        // LMD／PVM kizon sousa 内部信号設定ＯＦＦ処理を行う　共通
        //------------------------------------
        private void resetMonitorStateLmdPvm()
        {
            // CANCEL is set only after the lock is acquired within LMD_CANCEL_WAIT_TIME, so later
            // gain and bias sends see it and are skipped. If the lock times out, neither the state
            // nor the monitor changes, yet the cancel message below is still shown.
            if (Monitor.TryEnter(global_status.sync_object_network, LMD_CANCEL_WAIT_TIME) == true)
            {
                white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.CANCEL;

                try
                {
                    resetMonitorStateLmdPvmNonLocled();
                }
                finally
                {
                    Monitor.Exit(global_status.sync_object_network);
                }
            }

            // 処理終了を監視（ユーザ指示待ちに遷移したことをを報告する）
            MessageBox.Show(Resources.AUTO_WB_PROCESS_CANCEL_ADJUST, Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }
    }
}
