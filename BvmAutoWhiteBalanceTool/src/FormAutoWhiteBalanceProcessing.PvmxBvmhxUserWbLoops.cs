/*
 * Runs the closed-loop user white-balance adjustments for the PVM-X bias, the PVM-X gain and the
 * BVM-HX gain. Each method first sends a start command while holding the shared network lock. It
 * then repeats the same pass: wait, measure, validate the reading, compare it with the targets,
 * guess new R, G and B values, range-check them and send them to the monitor. The chromaticity and
 * luminance targets given to the guess are moved on each later pass by the error that remains, so
 * the guess chases a corrected target rather than the fixed one. Global state carries the current
 * settings, the matrix-built flags and the debug and adjust counters between these methods and the
 * helpers they call. Two invalid readings, range errors and counter overruns are passed to form
 * methods through Invoke, which runs them on the UI thread and waits until they return.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using SysaRia;
using BvmAutoWhiteBalanceTool.Properties;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        // The PVM-X gains when the gain matrix was built: the base of every gain guess of the run.
        private int start_gain_r = 0;
        private int start_gain_g = 0;
        private int start_gain_b = 0;

        //=============================================================================
        //* autoWhiteBalanceUserWbBiasPvmx()
        // 機能概要：
        // 　PVM-X用UserWhiteBalanceBiasのホワイト調整を実行する
        // 引数：なし
        // 戻り値：[OUT] なし
        // 詳細説明：
        //=============================================================================
        private void
        autoWhiteBalanceUserWbBiasPvmx()
        {
            // Adjusts the PVM-X user white-balance bias toward target_x10, target_y10 and the
            // low-light luminance target. A pass with an invalid reading retries without being
            // counted. A valid pass either finishes, or guesses, checks and sends a new R, G and B
            // bias. The loop stops when a reading is in spec and bias_debug_roop has gone
            // negative. With debug writing on, it also returns on an in-spec reading once the
            // counter is 0 or below, except on the first reading.
            CIExyY current_data = new CIExyY();
            CIExyY delta_data = new CIExyY();
            bool is_inspec = false;
            // Stays true until the first bias is sent. While true, it selects the first-pass
            // branches: the debug header, the delta_data snapshot, and skipping the target
            // correction.
            bool is_user_wb_bias_was_not_calc = true;
            // Row index for the debug file, raised after each numbered row is written.
            int logs = 0;
            // These corrected targets are what the guess receives. They start at the real targets,
            // and each later pass adds the error that remains, so an offset that persists keeps
            // pushing the guess further the same way.
            int x_for_calc;
            int y_for_calc; 
            float Y_for_calc;
            // Counts invalid readings since the last send. When it reaches 2 it goes back to 0 and
            // the wrong-read handler is invoked once.
            int ng_fer_empty = 0;

            // ホワイト調整実行準備設定
            set_user_wb_bias_start_settingPvmx();

            // The low-light luminance target is taken from the screen once, before the loop. The
            // flag is set even when the reading is skipped, so this block runs at most once while
            // the flag stays set.
            if(!is_get_bias_lumi_done)
            {
                // The reading is skipped only when Y adjustment is on for PVM-X and the selected
                // probe is not the one named by MAIN_FORM_PROBE_i1_PRO_PRO2. In that case
                // target_Lumi_Lowlight keeps whatever value it already had.
                if(!(
                    global_status.target_value_setting.is_y_adjustment_pvmx && 
                    !global_status.select_probe.Equals(Resources.MAIN_FORM_PROBE_i1_PRO_PRO2)
                    ))
                {
                    current_data = readColorTempData();
                    global_status.target_value_setting.target_Lumi_Lowlight = current_data.Y;
                }
                is_get_bias_lumi_done = true;
            }
            // These are seeded after the luminance target may have been replaced, so Y_for_calc
            // starts from the measured value whenever the block above took a reading.
            x_for_calc = global_status.target_value_setting.target_x10;
            y_for_calc = global_status.target_value_setting.target_y10;
            Y_for_calc = global_status.target_value_setting.target_Lumi_Lowlight;

            // The loop goes on while the reading is out of spec or bias_debug_roop is 0 or more,
            // so a non-negative counter forces extra passes even after the target is met. Example
            // with debug writing off, the counter at 1 and every reading in spec: pass one sends
            // and leaves 0, pass two sends and leaves -1, and pass three is in spec with -1, so
            // the loop ends.
            while (!is_inspec || !(this.bias_debug_roop < 0))
            {
                // Checked before each measurement. count_adjust_number rises only on passes that
                // send a setting, so invalid readings do not count toward pvmx_error_loop_num.
                // After the handler returns, this method carries on with the pass.
                if (this.count_adjust_number > global_status.pvmx_error_loop_num)
                {
                    this.Invoke(new MethodInvoker(this.settingPvmxErrorCounterOver));
                }
                // Called before the origin values are read, so the logged change columns compare
                // against the bias as read at the start of this pass.
                getUserWbBiasData();
                float delta_x = 0;
                float delta_y = 0;
                float delta_Y = 0;
                int debug_origin_x = global_status.currentSettingValue.UserWbBiasR;
                int debug_origin_y = global_status.currentSettingValue.UserWbBiasG;
                int debug_origin_z = global_status.currentSettingValue.UserWbBiasB;
                
                // モニタKeep時間待ち
                Thread.Sleep(global_status.pvmx_measure_wait_msec);

                // 測色
                current_data = readMonitorColorTempBiasData();

                // An invalid reading ends the pass through continue. No bias is sent, and neither
                // bias_debug_roop nor count_adjust_number changes; the next pass waits and
                // measures again. Example: two invalid readings in a row bring ng_fer_empty to 2,
                // which resets it and reports the wrong read once.
                if(!checkCIExyYDataBias(current_data))
                {
                    ng_fer_empty++;
                    if(ng_fer_empty == 2)
                    {
                        ng_fer_empty = 0;
                        this.Invoke(new MethodInvoker(this.probeReadWrongData));
                    }
                    continue;
                }

                // The in-spec test receives the raw reading and the fixed targets, not the
                // corrected x_for_calc, y_for_calc and Y_for_calc.
                is_inspec = calc_setting_value.inSpecUserWbBiasPvmx(
                    current_data, 
                    global_status.target_value_setting.target_x10, 
                    global_status.target_value_setting.target_y10, 
                    global_status.target_value_setting.target_Lumi_Lowlight);

                // Signed error in chromaticity units: the measured value minus the target, divided
                // by the 10000 scale that target_x10 and x4 share. Example: target 3127 and x4
                // 3135 give 0.0008. Like delta_y and delta_Y, it is used only in debug rows.
                delta_x = (float)-(global_status.target_value_setting.target_x10 - current_data.x4) / 10000;
                delta_y = (float)-(global_status.target_value_setting.target_y10 - current_data.y4) / 10000;
                float current_Y_pro = current_data.Y;

                // Luminance error as a percent of the low-light target. Example: a target of 2.0
                // and a reading of 1.9 give -5.
                delta_Y = (float)-(global_status.target_value_setting.target_Lumi_Lowlight - current_Y_pro) / global_status.target_value_setting.target_Lumi_Lowlight * 100;
                // The first valid reading writes the header and a row with the starting bias.
                // Because this branch wins while is_user_wb_bias_was_not_calc is true, the Finish
                // check below cannot end the run on the first reading.
                if (global_status.is_debug_file_write & is_user_wb_bias_was_not_calc)
                {
                    global_status.matrix_writer 
                    .WriteLine("Bias Measure First");
                    global_status.matrix_writer
                        .WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias");
                    global_status.matrix_writer
                        .Write(logs + ",");
                    global_status.matrix_writer
                        .Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                        .Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                    global_status.matrix_writer
                        .Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                    global_status.matrix_writer
                        .WriteLine("" + global_status.currentSettingValue.UserWbBiasR + "," + global_status.currentSettingValue.UserWbBiasG + "," + global_status.currentSettingValue.UserWbBiasB + ",");
                    logs++;
                }
                else if (global_status.is_debug_file_write & is_inspec & !(this.bias_debug_roop > 0))
                {
                    // Early exit when debug writing is on. An in-spec reading with bias_debug_roop
                    // at 0 or below ends the method right away and sends nothing. When the counter
                    // is exactly 0, this happens one pass sooner than the loop condition alone
                    // would allow.
                    global_status.matrix_writer
                         .Write("Finish,");
                    global_status.matrix_writer
                         .Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                         .Write(",,,");
                    global_status.matrix_writer
                         .WriteLine("" +  delta_x + "," + delta_y + "," + delta_Y + ",");
                    return;
                }

                // Same test as the loop condition. When it fails, the pass sends nothing and the
                // while check then ends the loop.
                if (!is_inspec || !(this.bias_debug_roop < 0))
                {
                    // The matrix is built from this reading only while the global
                    // is_bias_matirx_make is unset, so a matrix built earlier is not rebuilt while
                    // the flag stays set.
                    if (!global_status.is_bias_matirx_make)
                    {
                        makeBiasCalcMatrixPVMX(current_data);
                        global_status.is_bias_matirx_make = true;
                    }
                    // On later passes each target moves by the remaining error, and the moves add
                    // up over the passes. Example: with target_x10 at 3127 and readings of 3135
                    // and then 3131 on the second and third passes, x_for_calc becomes 3119 and
                    // then 3115, so the guess aims lower while the screen stays high.
                    if (!is_user_wb_bias_was_not_calc)
                    {
                        // 次の設定値の推定用のデータ用変数
                        x_for_calc += global_status.target_value_setting.target_x10 - current_data.x4;
                        y_for_calc += global_status.target_value_setting.target_y10 - current_data.y4;
                        // The luminance target is corrected in luminance units, not in percent.
                        Y_for_calc += global_status.target_value_setting.target_Lumi_Lowlight - current_Y_pro;
                    }
                    else
                    {
                        // 初回のみ前のデータをとる処理
                        delta_data.x = current_data.x;
                        // delta_data keeps the first valid reading of this call and is passed
                        // unchanged to every later guess.
                        delta_data.y = current_data.y;
                        delta_data.Y = current_data.Y;
                        
                        // データ元保存
                        writeDebugFileIndexBias();
                    }

                    // 次の設定値の推定
                    calc_setting_value.guessNextBiasUserWbPvmx(
                        x_for_calc,                                        // [IN] 
                        y_for_calc,                                        // [IN] 
                        Y_for_calc,                                        // [IN] 
                        delta_data);
                    
                    // 計算した値がsetting 範囲外でないか check
                    int result = checkUserWBBiasSettingVaulePvmx(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                    // The check above and the send below both read R, G and B from
                    // currentSettingValue after the guess. Bits 0x01, 0x02 and 0x04 flag R, G and
                    // B. The mask also lets 0x08 through, which gets no label. Example: a result
                    // of 0x05 writes "R Value NG,B Value NG,".
                    if((result & 0x0F) != 0){
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write("" + logs + ",");
                            global_status.matrix_writer.Write("" + current_data.x +","+ current_data.y + "," + current_data.Y + ",");
                            global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                            global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                            global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbBiasR + "," + global_status.currentSettingValue.UserWbBiasG + "," + global_status.currentSettingValue.UserWbBiasB + ",");
                            // No separator follows the last change column, so any NG labels
                            // continue directly on the same row.
                            global_status.matrix_writer.Write("" + (global_status.currentSettingValue.UserWbBiasR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbBiasG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbBiasB - debug_origin_z));
                            if ((result & 0x01) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((result & 0x02) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((result & 0x04) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            logs++;
                        }
                        // An out-of-range pass takes an extra step off bias_debug_roop, because
                        // the common path below takes another.
                        this.bias_debug_roop--;
                        // After the handler returns, the code goes on to send the same values that
                        // were checked.
                        this.Invoke(new MethodInvoker(this.settingValueErrorUserWBBiasPvmx));
                    }

                    // BiasGain Sending Setting to PVM-X
                    int ret;
                    // If the send fails, the error goes to errorInvoke, and the pass still goes on
                    // to count as a sent pass.
                    ret = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                    if (ErrorMsg.MNW_NO_ERROR != ret){
                        errorInvoke(ret);
                    }
                    // Reset only after a send, so the two invalid readings that trigger the report
                    // must come between sends.
                    ng_fer_empty = 0;
                    // Clearing the flag here moves every later pass into the target-correction
                    // branch.
                    is_user_wb_bias_was_not_calc = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write("" + logs + ",");
                        global_status.matrix_writer.Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                        global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                        global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                        global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbBiasR + "," + global_status.currentSettingValue.UserWbBiasG + "," + global_status.currentSettingValue.UserWbBiasB + ",");
                        global_status.matrix_writer.Write("" + (global_status.currentSettingValue.UserWbBiasR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbBiasG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbBiasB - debug_origin_z));
                        global_status.matrix_writer.WriteLine("");
                        logs++;
                    }
                    // Each sending pass takes one step off the debug counter and adds one to
                    // count_adjust_number. These are the two values that end the loop or raise the
                    // overrun report.
                    this.bias_debug_roop--;
                    this.count_adjust_number++;
                    // Fixed 300 ms pause after a bias send, on top of pvmx_measure_wait_msec at
                    // the top of the next pass.
                    Thread.Sleep(300);
                }
            }
        }

        //=============================================================================
        //* set_user_wb_bias_start_settingPvmx()
        // 機能概要：
        // 　User_Wb_Bias_VALUE設定開始設定SDCPコマンドを送信
        // 引数：なし
        // 戻り値：なし
        // 詳細説明：
        //=============================================================================
        private void 
        set_user_wb_bias_start_settingPvmx()
        {
            // SDCPプロトコル伝送開始
            Monitor.Enter(global_status.sync_object_network);
            // Sends the bias start command while holding sync_object_network, with
            // is_sync_object_network_locked showing that the lock is held. The finally block
            // releases the lock even if the command or errorInvoke throws. The wait of
            // SIGNAL_CHANGE_WAIT_TIME comes after the release, so other users of the lock are not
            // held up by it.
            global_status.is_sync_object_network_locked = true;

            try
            {
                // sdcpTcp is passed by reference, so the command may replace the shared connection
                // object.
                int ret = control_vms_command.execAutoColorTemperatureAdjustBiasSettingPvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret)
                {
                    errorInvoke(ret);
                }
            }
            finally
            {
                // SDCPプロトコル伝送終了
                Monitor.Exit(global_status.sync_object_network);
                // The flag is cleared only after Monitor.Exit, so for a short moment it still
                // reads true while the lock is already free.
                global_status.is_sync_object_network_locked = false;
            }

            // This wait runs on every call, whether or not the command failed.
            Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);
        }

        //=============================================================================
        //* autoWhiteBalanceUserWbGainPvmx()
        // 機能概要：
        // 　PVM-X用UserWhiteBalanceGainのホワイト調整を実行する
        // 引数：なし
        // 戻り値：[OUT] なし
        // 詳細説明：
        //=============================================================================
        private void
        autoWhiteBalanceUserWbGainPvmx() {
            // Adjusts the PVM-X user white-balance gain toward target_x10, target_y10 and the
            // high-light luminance target, following the same pass order as the bias loop. It
            // differs in several ways: it reads gain and bias each pass, turns probe sync off
            // after a valid reading, and scales luminance under D-Cine. It also guesses from the
            // gains stored when the matrix was built rather than from a snapshot of the first
            // reading.
            CIExyY current_data = new CIExyY();
            bool is_inspec = false;
            bool is_user_wb_gain_was_not_calc = true;

            // Y_for_calc starts from target_Lumi_Highlight with no screen reading taken first,
            // unlike the bias loop.
            int x_for_calc = global_status.target_value_setting.target_x10;
            int y_for_calc = global_status.target_value_setting.target_y10;
            float Y_for_calc = global_status.target_value_setting.target_Lumi_Highlight;

            float delta_x = 0;
            float delta_y = 0;
            float delta_Y = 0;
            int logs = 0;
            int ng_frr_empty = 0;
            // These are reassigned at the start of each pass, so each logged change column covers
            // one pass only.
            int debug_origin_x = 0;
            int debug_origin_y = 0;
            int debug_origin_z = 0;

            // ホワイト調整実行準備設定
            setStartPvmxUserWhiteBalanceAdjustGain();

            // Same exit rule as the bias loop, using gain_debug_roop. If the counter is already
            // negative and the first reading is in spec, only the first debug row is written and
            // the loop ends without sending any gain.
            while (!is_inspec || !(this.gain_debug_roop < 0))
            {
                if (this.count_adjust_number > global_status.pvmx_error_loop_num)
                {
                    this.Invoke(new MethodInvoker(this.settingPvmxErrorCounterOver));
                }
                getUserWbGainData();
                // In this method, the bias values in currentSettingValue are used only on the
                // first debug row.
                getUserWbBiasData();
                debug_origin_x = global_status.currentSettingValue.UserWbGainR;
                debug_origin_y = global_status.currentSettingValue.UserWbGainG;
                debug_origin_z = global_status.currentSettingValue.UserWbGainB;
                
                // モニタKeep時間待ち
                Thread.Sleep(global_status.pvmx_measure_wait_msec);

                // 測色
                current_data = readMonitorColorTempGainData();

                // An invalid reading ends the pass without a send or any counter change. Two in a
                // row bring ng_frr_empty to 2, which resets it and reports the wrong read.
                if (!checkCIExyYDataGain(current_data))
                {
                    ng_frr_empty++;
                    if (ng_frr_empty == 2)
                    {
                        ng_frr_empty = 0;
                        this.Invoke(new MethodInvoker(this.probeReadWrongData));
                    }
                    continue;
                }
                // Called on every valid pass, before the error and in-spec checks. Passes with an
                // invalid reading skip it.
                set_jeti_probe_sync_off();
                delta_x = (float)-(global_status.target_value_setting.target_x10 - current_data.x4) / 10000;
                delta_y = (float)-(global_status.target_value_setting.target_y10 - current_data.y4) / 10000;
                float current_Y_pro = current_data.Y;
                // With the D-Cine preset, the reading is scaled to 48 percent before it is
                // compared with the luminance target. Example: 100 becomes 48. Only delta_Y and
                // Y_for_calc use the scaled value; the in-spec check receives the raw
                // current_data.
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                    current_Y_pro = current_Y_pro * 48 / (float)100;

                // Percent error against the high-light target. It is used only in debug rows.
                delta_Y = (float)-(global_status.target_value_setting.target_Lumi_Highlight - current_Y_pro) / global_status.target_value_setting.target_Lumi_Highlight * 100;
                // 目標値内チェック
                is_inspec = calc_setting_value.inSpecUserWbGainPvmx(
                    current_data,                                        // [IN]
                    global_status.target_value_setting.target_x10,       // [IN]
                    global_status.target_value_setting.target_y10,       // [IN]
                    global_status.target_value_setting.target_Lumi_Highlight);// [IN]

                // The first row adds three empty change columns after the gains, then appends the
                // bias values past the end of the header.
                if (global_status.is_debug_file_write & is_user_wb_gain_was_not_calc)
                {
                    global_status.matrix_writer
                        .WriteLine("Gain Measure First");
                    global_status.matrix_writer
                        .WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer
                        .Write(logs + ",");
                    global_status.matrix_writer
                        .Write(current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                        .Write((x_for_calc /10000f) + "," + (y_for_calc / 10000f) + "," + Y_for_calc + ",");
                    global_status.matrix_writer
                        .Write((delta_x) + "," + delta_y + "," + delta_Y + ",");
                    global_status.matrix_writer
                        .WriteLine(global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ",,,,"
                        + global_status.currentSettingValue.UserWbBiasR + "," + global_status.currentSettingValue.UserWbBiasG + "," + global_status.currentSettingValue.UserWbBiasB);
                    logs++;
                }
                else if (global_status.is_debug_file_write & is_inspec & !(this.gain_debug_roop > 0))
                {
                    // Same early exit as in the bias loop: with debug writing on, an in-spec
                    // reading with gain_debug_roop at 0 or below returns without sending.
                    global_status.matrix_writer
                        .Write("Finish,");
                    global_status.matrix_writer
                        .Write(current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                        .Write(",,,");
                    global_status.matrix_writer
                        .WriteLine((delta_x) + "," + delta_y + "," + delta_Y + ",");

                    return;
                }

                if (!is_inspec || !(this.gain_debug_roop < 0))
                {
                    // makeGainCalcMatrixPVMX replaces current_data through its out parameter. This
                    // can happen only on the first sending pass of this call, where the target
                    // correction is skipped, so the returned data reaches only the debug rows of
                    // that pass.
                    if (!global_status.is_gain_matirx_make)
                    {
                        // 初回に差を取る用のターゲット値を計算
                        makeGainCalcMatrixPVMX(out current_data);
                        global_status.is_gain_matirx_make = true;
                        // The starting gains are captured after the matrix is built, and kept for
                        // the later gain passes of the run.
                        start_gain_r = global_status.currentSettingValue.UserWbGainR;
                        start_gain_g = global_status.currentSettingValue.UserWbGainG;
                        start_gain_b = global_status.currentSettingValue.UserWbGainB;
                    }

                    // Under D-Cine, the luminance correction adds the error against the scaled
                    // reading, which keeps Y_for_calc in the same scale as delta_Y.
                    if (!is_user_wb_gain_was_not_calc)
                    {
                        // 次の設定値の推定用のデータ用変数
                        x_for_calc += global_status.target_value_setting.target_x10 - current_data.x4;
                        y_for_calc += global_status.target_value_setting.target_y10 - current_data.y4;
                        Y_for_calc += global_status.target_value_setting.target_Lumi_Highlight - current_Y_pro;

                    }
                    else
                    {
                        // 初回のみ前のデータをとる処理
                        writeDebugFileIndexGain();
                    }
                    // 次の設定値の推定
                    calc_setting_value.guessNextGainUserWbPvmx(
                        x_for_calc,                                        // [IN] 
                        y_for_calc,                                        // [IN] 
                        Y_for_calc,                                        // [IN] 
                        start_gain_r,                                      // [IN]
                        start_gain_g,                                      // [IN]
                        start_gain_b);                                     // [IN]

                    // 計算した値がsetting 範囲外でないか check
                    int result = checkUserWBGainSettingVaulePvmx(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // The same bit meanings as in the bias loop. Here the NG labels come after a
                    // line break, so they sit on a row of their own.
                    if ((result & 0x0F) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write("" + logs + ",");
                            global_status.matrix_writer.Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                            global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                            global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                            global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ",");
                            global_status.matrix_writer.Write("" + (global_status.currentSettingValue.UserWbGainR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbGainG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbGainB - debug_origin_z));
                            global_status.matrix_writer.WriteLine("");

                            if ((result & 0x01) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((result & 0x02) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((result & 0x04) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            logs++;
                        }
                        // An out-of-range pass takes an extra step off gain_debug_roop, since the
                        // common path below takes another.
                        this.gain_debug_roop--;
                        // After the handler returns, the checked values are still sent unchanged.
                        this.Invoke(new MethodInvoker(this.settingValueErrorUserWBGainPvmx));
                    }

                    // GainBias Sending Setting to PVM-X
                    int ret;
                    // On failure the error is passed to errorInvoke, and the pass carries on and
                    // is counted.
                    ret = sendMonitorGainVaule(
                    global_status.currentSettingValue.UserWbGainR,
                    global_status.currentSettingValue.UserWbGainG,
                    global_status.currentSettingValue.UserWbGainB);

                    if (ErrorMsg.MNW_NO_ERROR != ret)
                    {
                        errorInvoke(ret);
                    }
                    // Fixed 100 ms pause after a gain send, before the next pass's measure wait.
                    Thread.Sleep(100);
                    // Reset only after a send, so the probe report needs two invalid readings
                    // between sends.
                    ng_frr_empty = 0;
                    is_user_wb_gain_was_not_calc = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write("" + logs + ",");
                        global_status.matrix_writer.Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                        global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                        global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                        global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ",");
                        global_status.matrix_writer.WriteLine("" + (global_status.currentSettingValue.UserWbGainR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbGainG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbGainB - debug_origin_z));
                        logs++;
                    }
                    // Each sending pass takes one step off the debug counter and adds one toward
                    // pvmx_error_loop_num.
                    this.gain_debug_roop--;
                    this.count_adjust_number++;
                }
            }
        }

        //=============================================================================
        //* setStartPvmxUserWhiteBalanceAdjustGain()
        // 機能概要：
        // 　User_White_BALANCE_GAIN設定開始設定SDCPコマンドを送信
        // 引数：なし
        // 戻り値：なし
        // 詳細説明：
        //=============================================================================
        private void 
        setStartPvmxUserWhiteBalanceAdjustGain()
        {
            // Same locking pattern as the bias start, but with the gain command and no wait
            // afterwards. The measure wait at the top of each loop pass is the only delay before
            // the first reading.
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;

            try
            {
                int ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret)
                {
                    errorInvoke(ret);
                }
            }
            finally
            {
                // SDCPプロトコル伝送終了
                Monitor.Exit(global_status.sync_object_network);
                // Cleared after the release, in the same order as in the bias start method.
                global_status.is_sync_object_network_locked = false;
            }
        }

        //=============================================================================
        //* autoWhiteBalanceUserWbGainBvmhx()
        // 機能概要：
        // 　BVM-HX用UserWhiteBalanceGainのホワイト調整を実行する
        // 引数：なし
        // 戻り値：[OUT] なし
        // 詳細説明：
        //=============================================================================
        private void
        autoWhiteBalanceUserWbGainBvmhx()
        {
            // Same pass structure and exit rule as the PVM-X gain loop. It uses the BVM-HX start,
            // in-spec, guess and range-check calls, bvmhx_error_loop_num, bvmhx_measure_wait_msec
            // and its own error handlers.
            CIExyY current_data = new CIExyY();
            bool is_inspec = false;
            bool is_user_wb_gain_was_not_calc = true;

            int x_for_calc = global_status.target_value_setting.target_x10;
            int y_for_calc = global_status.target_value_setting.target_y10;
            float Y_for_calc = global_status.target_value_setting.target_Lumi_Highlight;

            float delta_x = 0;
            float delta_y = 0;
            float delta_Y = 0;
            int logs = 0;
            int ng_frr_empty = 0;
            // These locals hide the start_gain fields, so this loop passes its own values: the
            // gains read when makeGainCalcMatrixBVMHX runs during this call, or 0 if
            // is_gain_matirx_make was already set on entry.
            int start_gain_r = 0;
            int start_gain_g = 0;
            int start_gain_b = 0;
            int debug_origin_x = 0;
            int debug_origin_y = 0;
            int debug_origin_z = 0;
            // ホワイト調整実行準備設定
            setStartBvmhxUserWhiteBalanceAdjustGain();      // start設定しても時間かかることがあるため先に設定する。
            
            // Ends only on an in-spec reading with gain_debug_roop negative, or through the
            // debug-only Finish return below.
            while(!is_inspec || !(this.gain_debug_roop < 0))
            {
                // count_adjust_number rises only on sending passes, so invalid readings do not
                // count toward bvmhx_error_loop_num.
                if(this.count_adjust_number > global_status.bvmhx_error_loop_num)
                {
                    this.Invoke(new MethodInvoker(this.settingBvmhxErrorCounterOver));
                }
                getUserWbGainData();
                getUserWbBiasData();
                debug_origin_x = global_status.currentSettingValue.UserWbGainR;
                debug_origin_y = global_status.currentSettingValue.UserWbGainG;
                debug_origin_z = global_status.currentSettingValue.UserWbGainB;

                // モニタKeep時間待ち
                Thread.Sleep(global_status.bvmhx_measure_wait_msec);//Keep時間

                // 測色
                current_data = readMonitorColorTempGainData();

                // An invalid reading skips the send and leaves both counters unchanged. The second
                // one in a row reports the wrong read and resets ng_frr_empty.
                if (!checkCIExyYDataGain(current_data))
                {
                    ng_frr_empty++;
                    if(ng_frr_empty == 2)
                    {
                        ng_frr_empty = 0;
                        this.Invoke(new MethodInvoker(this.probeReadWrongData));
                    }                                            
                    continue;
                }
                // Runs once per valid pass, before the error and in-spec checks.
                set_jeti_probe_sync_off();
                delta_x = (float)-(global_status.target_value_setting.target_x10 - current_data.x4) / 10000;
                delta_y = (float)-(global_status.target_value_setting.target_y10 - current_data.y4) / 10000;
                float current_Y_pro = current_data.Y;
                // Example: under D-Cine a reading of 200 is compared as 96. The in-spec check
                // still receives the unscaled current_data.
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                    current_Y_pro = current_Y_pro * 48 / (float)100;

                delta_Y = (float)-(global_status.target_value_setting.target_Lumi_Highlight - current_Y_pro) / global_status.target_value_setting.target_Lumi_Highlight * 100;

                // 目標値内チェック
                is_inspec = calc_setting_value.inSpecUserWbGainBvmhx(
                    current_data,                                        // [IN]
                    global_status.target_value_setting.target_x10,       // [IN]
                    global_status.target_value_setting.target_y10,       // [IN]
                    global_status.target_value_setting.target_Lumi_Highlight);// [IN]

                // The first valid reading writes the header and the starting gains and bias, so
                // the Finish check cannot end the run on that reading.
                if (global_status.is_debug_file_write & is_user_wb_gain_was_not_calc)
                {
                    global_status.matrix_writer
                        .WriteLine("Gain Measure First");
                    global_status.matrix_writer
                        .WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer
                        .Write(logs + ",");
                    global_status.matrix_writer
                        .Write(current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                        .Write((x_for_calc / 10000f) + "," + (y_for_calc / 10000f) + "," + Y_for_calc + ",");
                    global_status.matrix_writer
                        .Write((delta_x) + "," + delta_y + "," + delta_Y + ",");
                    global_status.matrix_writer
                        .WriteLine(global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ",,,,"
                        + global_status.currentSettingValue.UserWbBiasR + "," + global_status.currentSettingValue.UserWbBiasG + "," + global_status.currentSettingValue.UserWbBiasB);
                    logs++;
                }
                else if (global_status.is_debug_file_write & is_inspec & !(this.gain_debug_roop > 0))
                {
                    // With debug writing on, an in-spec reading at gain_debug_roop 0 or below
                    // returns here without sending.
                    global_status.matrix_writer
                        .Write("Finish,");
                    global_status.matrix_writer
                        .Write(current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                    global_status.matrix_writer
                        .Write(",,,");
                    global_status.matrix_writer
                        .WriteLine((delta_x) + "," + delta_y + "," + delta_Y + ",");

                    return;
                }
                if (!is_inspec || !(this.gain_debug_roop < 0))
                {
                    // makeGainCalcMatrixBVMHX replaces current_data through out. This happens on
                    // the first sending pass, so the returned data appears only in that pass's
                    // debug rows.
                    if (!global_status.is_gain_matirx_make)
                    {
                        // 初回に差を取る用のターゲット値を計算
                        makeGainCalcMatrixBVMHX(out current_data);
                        global_status.is_gain_matirx_make = true;
                        // Captured only on the pass that builds the matrix, and then used by every
                        // later guess of this call.
                        start_gain_r = global_status.currentSettingValue.UserWbGainR;
                        start_gain_g = global_status.currentSettingValue.UserWbGainG;
                        start_gain_b = global_status.currentSettingValue.UserWbGainB;
                    }

                    // Example: with target_y10 at 3290 and a reading of 3301 on the second pass,
                    // y_for_calc becomes 3279.
                    if (!is_user_wb_gain_was_not_calc)
                    {
                        // 次の設定値の推定用のデータ用変数
                        x_for_calc += global_status.target_value_setting.target_x10 - current_data.x4;
                        y_for_calc += global_status.target_value_setting.target_y10 - current_data.y4;
                        Y_for_calc += global_status.target_value_setting.target_Lumi_Highlight - current_Y_pro;

                    }
                    else
                    {
                        // 初回のみ前のデータをとる処理
                        writeDebugFileIndexGain();
                    }

                    // 次の設定値の推定
                    calc_setting_value.guessNextGainUserWbBvmhx(
                        x_for_calc,                                        // [IN] 
                        y_for_calc,                                        // [IN] 
                        Y_for_calc,                                        // [IN] 
                        start_gain_r,                                      // [IN]
                        start_gain_g,                                      // [IN]
                        start_gain_b);                                     // [IN]

                    // 計算した値がsetting 範囲外でないか check
                    int result = checkUserWBGainSettingVauleBvmhx(
                        global_status.currentSettingValue.UserWbGainR,
                        global_status.currentSettingValue.UserWbGainG,
                        global_status.currentSettingValue.UserWbGainB);
                    // Bits 0x01, 0x02 and 0x04 label R, G and B, each on its own row after the
                    // change columns.
                    if ((result & 0x0F) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write("" + logs + ",");
                            global_status.matrix_writer.Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                            global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                            global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                            global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ","); 
                            global_status.matrix_writer.Write("" + (global_status.currentSettingValue.UserWbGainR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbGainG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbGainB - debug_origin_z));
                            global_status.matrix_writer.WriteLine("");

                            if ((result & 0x01) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((result & 0x02) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((result & 0x04) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            logs++;
                        }
                        // Together with the decrement below, an out-of-range pass takes two steps
                        // off the counter.
                        this.gain_debug_roop--;
                        this.Invoke(new MethodInvoker(this.settingValueErrorUserWBGainBvmhx));
                    }

                    // GainBias Sending Setting to BVM-HX or BVM-E
                    int ret;
                    // The values are sent even after a range error.
                    ret = sendMonitorGainVaule(
                    global_status.currentSettingValue.UserWbGainR,
                    global_status.currentSettingValue.UserWbGainG,
                    global_status.currentSettingValue.UserWbGainB);
                    if (ErrorMsg.MNW_NO_ERROR != ret)
                    {
                        errorInvoke(ret);
                    }
                    // Fixed 100 ms pause after the send, followed by bvmhx_measure_wait_msec at
                    // the top of the next pass.
                    Thread.Sleep(100);
                    ng_frr_empty = 0;
                    is_user_wb_gain_was_not_calc = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write("" + logs + ",");
                        global_status.matrix_writer.Write("" + current_data.x + "," + current_data.y + "," + current_data.Y + ",");
                        global_status.matrix_writer.Write("" + x_for_calc / 10000f + "," + y_for_calc / 10000f + "," + Y_for_calc + ",");
                        global_status.matrix_writer.Write("" + delta_x + "," + delta_y + "," + delta_Y + ",");
                        global_status.matrix_writer.Write("" + global_status.currentSettingValue.UserWbGainR + "," + global_status.currentSettingValue.UserWbGainG + "," + global_status.currentSettingValue.UserWbGainB + ",");
                        global_status.matrix_writer.WriteLine("" + (global_status.currentSettingValue.UserWbGainR - debug_origin_x) + "," + (global_status.currentSettingValue.UserWbGainG - debug_origin_y) + "," + (global_status.currentSettingValue.UserWbGainB - debug_origin_z));
                        logs++;
                    }
                    // These two updates happen only on passes that reached the send.
                    this.gain_debug_roop--;
                    this.count_adjust_number++;
                }
            }
        }

        //=============================================================================
        //* setStartBvmhxUserWhiteBalanceAdjustGain()
        // 機能概要：
        // 　User_White_BALANCE_GAIN設定開始設定SDCPコマンドを送信
        // 引数：なし
        // 戻り値：なし
        // 詳細説明：
        //=============================================================================
        private void 
        setStartBvmhxUserWhiteBalanceAdjustGain()
        {
            // SDCPプロトコル伝送開始
            Monitor.Enter(global_status.sync_object_network);
            // Same lock, flag and finally pattern as the PVM-X starts, with no wait afterwards.
            global_status.is_sync_object_network_locked = true;

            try
            {
                // The BVM-HX start command gets the same connection by reference, and its errors
                // go to errorInvoke.
                int ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret)
                {
                    errorInvoke(ret);
                }
            }
            finally
            {
                // SDCPプロトコル伝送終了
                Monitor.Exit(global_status.sync_object_network);
                // Cleared after Monitor.Exit, matching the order in the other start methods.
                global_status.is_sync_object_network_locked = false;
            }
        }
    }
}
