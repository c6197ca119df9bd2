/*
 * Runs closed-loop white-balance adjustment of a monitor's user bias and gain from probe readings.
 * Each adjusting method first sends a start command while holding
 * global_status.sync_object_network. It then loops: read the current settings from the monitor,
 * wait, measure CIE xyY, reject bad readings, and compare x and y (in units of 1/10000) and
 * luminance with the targets in global_status.target_value_setting. It asks calc_setting_value for
 * new values, range-checks them, sends them, and logs CSV rows to matrix_writer when
 * is_debug_file_write is set. State shared across calls includes count_adjust_number,
 * bias_debug_roop, gain_debug_roop, the is_bias_matirx_make/is_gain_matirx_make flags and
 * lmda_bias_base_value.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// WhiteBalance実処理画面
    /// </summary>
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        /// <summary>
        /// Bias loop for the Pvma path. It blocks with Thread.Sleep and reaches the form only
        /// through Invoke, which runs each handler on the UI thread and waits for it to return. The
        /// loop exits only when inSpecUserWbBiasPvma reports in spec and bias_debug_roop is below
        /// zero. With debug writing on, it instead returns at the Finish row as soon as a reading
        /// is in spec and bias_debug_roop is zero or less.
        /// </summary>
        private void autoWhiteBalanceUserWbBiasPvma()
        {
            // Reused for every measurement; each valid pass overwrites it from
            // readMonitorColorTempBiasData.
            SysaRia.CIExyY cieXyY = new SysaRia.CIExyY();
            // Filled only on the first adjusting pass with that pass's measurement, then passed
            // unchanged to every later guessNextBiasUserWbPvma call in this run.
            SysaRia.CIExyY bias_tmp = new SysaRia.CIExyY();

            // The start command and its SIGNAL_CHANGE_WAIT_TIME pause finish before the first
            // measurement, so the probe never reads the monitor in its previous state.
            set_user_wb_bias_start_settingPvma();

            // Result of the latest in-spec check; together with bias_debug_roop it decides when
            // the loop stops.
            bool bias_value_change = false;
            // True until the first adjusting pass completes; selects the header row, the capture
            // into bias_tmp and the absence of a target shift on that pass.
            bool bias_init_measure = true;
            // Row number written in the first column of the debug CSV; it only grows within this
            // call.
            int index = 0;

            // The luminance target is fixed at most once while is_get_bias_lumi_done stays false;
            // later calls keep target_Lumi_Lowlight as it stands.
            if (!is_get_bias_lumi_done)
            {
                // Unless Y adjustment is on with a probe other than MAIN_FORM_PROBE_i1_PRO_PRO2,
                // the measured Y from readColorTempData becomes the low-light target; otherwise
                // the configured target is kept.
                if (!global_status.target_value_setting.is_y_adjustment_pvma || global_status.select_probe.Equals(Properties.Resources.MAIN_FORM_PROBE_i1_PRO_PRO2))
                {
                    cieXyY = readColorTempData(); // 目標輝度計算
                    global_status.target_value_setting.target_Lumi_Lowlight = cieXyY.Y;
                }
                // Set whether or not a reading was taken, so the branch is skipped until other
                // code clears the flag.
                is_get_bias_lumi_done = true;
            }
            // Copied after the luminance target is settled so the locals include it. These locals
            // are the commanded targets, shifted every pass; the global values stay the fixed goal
            // used for the in-spec test and the deltas.
            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            float target_Lumi = global_status.target_value_setting.target_Lumi_Lowlight;
            // Counts rejected readings since the last adjusting pass or the last warning.
            int error_roop = 0;

            // Continue while out of spec or bias_debug_roop is still zero or above. Example: in
            // spec with bias_debug_roop at 0 gives one more adjusting pass, which drops it to -1;
            // the next in-spec reading then ends the loop.
            while (!bias_value_change || !(bias_debug_roop < 0))
            {
                // count_adjust_number grows in every adjusting pass of the bias and gain methods
                // and is not reset here. Above the limit the handler runs on every pass, and this
                // loop itself does not stop.
                if (count_adjust_number > global_status.pvma_error_roop_num)
                {
                    Invoke(new MethodInvoker(settingPvmaErrorCounterOver));
                }

                // Refreshes currentSettingValue so the before_* baselines below match what the
                // monitor holds.
                getUserWbBiasData(); // 現在の設定値の取得

                float diff_x_point = 0;
                float diff_y_point = 0;
                float diff_Y_point = 0;
                // Baselines for the delta columns of this pass's debug rows.
                int before_R_value = global_status.currentSettingValue.UserWbBiasR;
                int before_G_value = global_status.currentSettingValue.UserWbBiasG;
                int before_B_value = global_status.currentSettingValue.UserWbBiasB;

                // 輝度計から色を取得
                System.Threading.Thread.Sleep(global_status.pvma_measure_wait_msec);
                // The wait before reading lets the monitor settle after the values sent in the
                // previous pass.
                cieXyY = readMonitorColorTempBiasData(); // 測定値の取得
                // A rejected reading adjusts nothing and the loop measures again. Every second
                // rejection since the last reset invokes probeReadWrongData and starts the count
                // over.
                if (!checkCIExyYDataBias(cieXyY))
                {
                    error_roop++;
                    if (error_roop == 2)
                    {
                        error_roop = 0;
                        Invoke(new MethodInvoker(probeReadWrongData));
                    }
                }
                else
                {

                    // 目標地との差分を取る
                    bias_value_change = calc_setting_value.inSpecUserWbBiasPvma(cieXyY, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Lowlight);
                    // Positive means the reading lies above the target. Example: target_x10 3127
                    // and x4 3140 give (3140 - 3127) / 10000 = 0.0013.
                    diff_x_point = (-(float)(global_status.target_value_setting.target_x10 - cieXyY.x4)) / 10000.0f;
                    diff_y_point = (-(float)(global_status.target_value_setting.target_y10 - cieXyY.y4)) / 10000.0f;
                    float lumi_tmp = cieXyY.Y;
                    // Signed percent deviation of Y. Example: target 2.0 and reading 2.1 give +5.
                    // A zero target yields a non-finite float, since float division does not
                    // throw.
                    diff_Y_point = (-(global_status.target_value_setting.target_Lumi_Lowlight - lumi_tmp) / global_status.target_value_setting.target_Lumi_Lowlight) * 100.0f;

                    /* Bias設定値を保存 */
                    if (global_status.is_debug_file_write & bias_init_measure)
                    {
                        global_status.matrix_writer.WriteLine("Bias Measure First");
                        global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias");
                        global_status.matrix_writer.Write(index.ToString() + ",");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                        global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                        global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                        index++;
                    }
                    else if (global_status.is_debug_file_write & bias_value_change & !(bias_debug_roop > 0))
                    {
                        // OK時は1をデータを後に加算する
                        global_status.matrix_writer.Write("Finish,");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(",,,");
                        global_status.matrix_writer.WriteLine(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                        return;
                    }

                    // 目標値まで調整
                    if (!bias_value_change || !(bias_debug_roop < 0))
                    {
                        // The matrix is built once from this measurement. The flag lives in
                        // global_status, so later calls reuse the matrix until other code clears
                        // it.
                        if (!global_status.is_bias_matirx_make)
                        {
                            makeBiasCalcMatrixPVMA(cieXyY);
                            global_status.is_bias_matirx_make = true;
                        }

                        // Integral correction: the commanded target moves by the remaining error.
                        // Example: goal 3127 and reading 3140 give a commanded 3114; a next
                        // reading of 3130 gives 3111. Luminance is shifted the same additive way.
                        if (!bias_init_measure)
                        {
                            target_x += (global_status.target_value_setting.target_x10 - cieXyY.x4);
                            target_y += (global_status.target_value_setting.target_y10 - cieXyY.y4);
                            target_Lumi += (global_status.target_value_setting.target_Lumi_Lowlight - lumi_tmp);
                        }
                        else
                        {
                            // First pass: keep this measurement as the reference for every later
                            // guess, and write the debug index.
                            bias_tmp.x = cieXyY.x;
                            bias_tmp.y = cieXyY.y;
                            bias_tmp.Y = cieXyY.Y;
                            writeDebugFileIndexBias();
                        }
                        // The values checked and sent below are read back from
                        // global_status.currentSettingValue after this call.
                        calc_setting_value.guessNextBiasUserWbPvma(target_x, target_y, target_Lumi, bias_tmp);


                        // Bits 1, 2 and 4 flag R, G and B out of range; any of the low four bits
                        // set means at least one channel is out.
                        int result = checkUserWBBiasSettingVaulePvma(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                        if ((result & 0x0f) != 0) //設定値範囲をオーバーしていないかチェック
                        {
                            if (global_status.is_debug_file_write)
                            {
                                global_status.matrix_writer.Write(index.ToString() + ",");
                                global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                                global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                                global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                                global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                                global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_R_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_G_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_B_value).ToString());
                                if ((result & 1) != 0) //R
                                {
                                    global_status.matrix_writer.Write("R Value NG,");
                                }
                                if ((result & 2) != 0) //G
                                {
                                    global_status.matrix_writer.Write("G Value NG,");
                                }
                                if ((result & 4) != 0) //B
                                {
                                    global_status.matrix_writer.Write("B Value NG,");
                                }

                                global_status.matrix_writer.WriteLine("");
                                index++;
                            }
                            // An out-of-range pass decrements bias_debug_roop here and again
                            // below, so the counter drops by two. After the handler returns, the
                            // values are still sent.
                            bias_debug_roop--;
                            Invoke(new MethodInvoker(settingValueErrorUserWBBiasPvma));
                        }

                        // 設定値を反映させる
                        int setResult = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                                                    global_status.currentSettingValue.UserWbBiasG,
                                                                    global_status.currentSettingValue.UserWbBiasB);// 設定値の反映
                        if (ErrorMsg.MNW_NO_ERROR != setResult)
                        {
                            errorInvoke(setResult);
                        }
                        // After an adjusting pass the rejection count restarts, and later passes
                        // apply the target shift.
                        error_roop = 0;
                        bias_init_measure = false;
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(index.ToString() + ",");
                            global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                            global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                            global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_R_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_G_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_B_value).ToString());
                            global_status.matrix_writer.WriteLine("");
                            index++;
                        }
                        // Each adjusting pass uses up one step of bias_debug_roop and adds one to
                        // count_adjust_number, which is checked at the top of the loop.
                        bias_debug_roop--;
                        count_adjust_number++;

                        // Fixed 300 ms pause after sending, on top of pvma_measure_wait_msec
                        // before the next reading.
                        Thread.Sleep(300);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the bias start command over global_status.sdcpTcp while holding
        /// sync_object_network, reports failure through errorInvoke, releases the lock, and then
        /// waits SIGNAL_CHANGE_WAIT_TIME. The Lmda start method sends the same command.
        /// </summary>
        private void set_user_wb_bias_start_settingPvma()
        {
            //関数開始 ロック
            Monitor.Enter(global_status.sync_object_network);
            // Mirrors for other code whether this lock is held.
            global_status.is_sync_object_network_locked = true;
            // The finally block releases the lock even if the command throws.
            try
            {
                int setResult = control_vms_command.execAutoColorTemperatureAdjustBiasSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != setResult)
                {
                    errorInvoke(setResult);
                }
            }
            finally
            {
                //関数終了 アンロック
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The wait runs after the lock is released, so other network users are not held up by
            // it.
            Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);
        }

        /// <summary>
        /// Gain loop for the Pvma path, with the same exit rule as the bias loop but driven by
        /// gain_debug_roop and target_Lumi_Highlight. It also reads the bias values, turns probe
        /// sync off on each valid reading, and scales Y for the d-cine preset. It pauses 100 ms
        /// after each send instead of 300.
        /// </summary>
        private void autoWhiteBalanceUserWbGainPvma()
        {
            SysaRia.CIExyY cieXyY = new SysaRia.CIExyY();

            // Result of the latest in-spec check; together with gain_debug_roop it decides when
            // the loop stops.
            bool lumi_value_change = false;
            // True until the first adjusting pass completes; selects the header row and skips the
            // target shift on that pass.
            bool gain_init_measure = true;

            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            float target_Lumi = global_status.target_value_setting.target_Lumi_Highlight;
            float diff_x_point = 0;
            float diff_y_point = 0;
            float diff_Y_point = 0;
            int index = 0;

            // Gain baseline passed to every guessNextGainUserWbPvma call. It is captured only in
            // the pass that builds the gain matrix; otherwise it keeps its initial zero.
            int before_user_gain_R = 0;
            int before_user_gain_G = 0;
            int before_user_gain_B = 0;
            // Refreshed at the start of every pass, so the delta columns show the change made
            // within one pass.
            int R_value_initial_setting = 0;
            int G_value_initial_setting = 0;
            int B_value_initial_setting = 0;

            int error_roop = 0;


            // Unlike the bias start, no extra wait follows this command.
            setStartPvmaUserWhiteBalanceAdjustGain();

            // Continue while out of spec or gain_debug_roop is still zero or above.
            while (!lumi_value_change || !(gain_debug_roop < 0))
            {

                // Same pass limit as the bias loop, sharing count_adjust_number; the loop
                // continues after the handler returns.
                if (count_adjust_number > global_status.pvma_error_roop_num)
                {
                    Invoke(new MethodInvoker(settingPvmaErrorCounterOver));
                }

                // The bias values are used only in the first debug row.
                getUserWbGainData(); //　現在のGain設定値
                getUserWbBiasData(); //　現在のBias設定値

                R_value_initial_setting = global_status.currentSettingValue.UserWbGainR;
                G_value_initial_setting = global_status.currentSettingValue.UserWbGainG;
                B_value_initial_setting = global_status.currentSettingValue.UserWbGainB;

                System.Threading.Thread.Sleep(global_status.pvma_measure_wait_msec);
                cieXyY = readMonitorColorTempGainData(); //　輝度計　色度の取得
                // Rejected readings behave as in the bias loop: every second one invokes
                // probeReadWrongData.
                if (!checkCIExyYDataGain(cieXyY))
                {
                    error_roop++;
                    if (error_roop == 2)
                    {
                        error_roop = 0;
                        Invoke(new MethodInvoker(probeReadWrongData));
                    }
                }
                else
                {
                    // Called on every valid reading before any comparison.
                    set_jeti_probe_sync_off();

                    // 目標値との差分を取る
                    diff_x_point = (-(float)(global_status.target_value_setting.target_x10 - cieXyY.x4)) / 10000.0f;
                    diff_y_point = (-(float)(global_status.target_value_setting.target_y10 - cieXyY.y4)) / 10000.0f;

                    float readYData = cieXyY.Y;
                    // Y is scaled only for the difference and the target shift: a reading of 100
                    // becomes 48. inSpecUserWbGainPvma below receives cieXyY with its unscaled Y.
                    if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                    {
                        readYData = readYData * 48.0f / 100.0f;
                    }
                    // Signed percent deviation from the high-light target, using the scaled
                    // reading.
                    diff_Y_point = (-(global_status.target_value_setting.target_Lumi_Highlight - readYData) / global_status.target_value_setting.target_Lumi_Highlight) * 100.0f;

                    // 目標値かどうか確認
                    lumi_value_change = calc_setting_value.inSpecUserWbGainPvma(cieXyY, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Highlight);

                    /* ゲイン値を保存 */
                    if (global_status.is_debug_file_write & gain_init_measure)
                    {
                        global_status.matrix_writer.WriteLine("Gain Measure First");
                        global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                        global_status.matrix_writer.Write(index.ToString() + ",");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                        global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                        global_status.matrix_writer.WriteLine("" + global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",,,"
                            + "," + global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString());
                        index++;
                    }
                    else if (global_status.is_debug_file_write & lumi_value_change & !(gain_debug_roop > 0)) //OK時は1をデータを後に加算する
                    {
                        global_status.matrix_writer.Write("Finish,");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(",,,");
                        global_status.matrix_writer.WriteLine(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                        return;
                    }

                    // 目標値まで調整
                    if (!lumi_value_change || !(gain_debug_roop < 0))
                    {
                        // makeGainCalcMatrixPVMA overwrites cieXyY through its out parameter, so
                        // the rest of this pass (target shift and debug rows) uses the returned
                        // values, not the measurement.
                        if (!global_status.is_gain_matirx_make)
                        {
                            makeGainCalcMatrixPVMA(out cieXyY);
                            global_status.is_gain_matirx_make = true;
                            before_user_gain_R = global_status.currentSettingValue.UserWbGainR;
                            before_user_gain_G = global_status.currentSettingValue.UserWbGainG;
                            before_user_gain_B = global_status.currentSettingValue.UserWbGainB;
                        }

                        // Same integral correction as the bias loop; luminance is shifted by the
                        // scaled Y.
                        if (!gain_init_measure)
                        {
                            target_x = target_x + (global_status.target_value_setting.target_x10 - cieXyY.x4);
                            target_y = target_y + (global_status.target_value_setting.target_y10 - cieXyY.y4);
                            target_Lumi += (global_status.target_value_setting.target_Lumi_Highlight - readYData);
                        }
                        else
                        {
                            writeDebugFileIndexGain();
                        }
                        // New gains are read back from currentSettingValue for the range check and
                        // the send.
                        calc_setting_value.guessNextGainUserWbPvma(target_x, target_y, target_Lumi, before_user_gain_R, before_user_gain_G, before_user_gain_B);

                        int result = checkUserWBGainSettingVaulePvma(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                        // Bits 1, 2 and 4 mark R, G and B out of range.
                        if ((result & 0x0f) != 0) //設定値範囲をオーバーしていないかチェック
                        {
                            if (global_status.is_debug_file_write)
                            {
                                global_status.matrix_writer.Write(index.ToString() + ",");
                                global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                                global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                                global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                                global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                                global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - R_value_initial_setting).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - G_value_initial_setting).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - B_value_initial_setting).ToString());
                                // Here the line break comes before the NG flags, so they form a
                                // line of their own in the log.
                                global_status.matrix_writer.WriteLine("");
                                if ((result & 1) != 0) //R
                                {
                                    global_status.matrix_writer.Write("R Value NG,");
                                }
                                if ((result & 2) != 0) //G
                                {
                                    global_status.matrix_writer.Write("G Value NG,");
                                }
                                if ((result & 4) != 0) //B
                                {
                                    global_status.matrix_writer.Write("B Value NG,");
                                }

                                global_status.matrix_writer.WriteLine("");
                                index++;
                            }
                            // An out-of-range pass decrements gain_debug_roop here and again
                            // below; the values are still sent.
                            gain_debug_roop--;
                            Invoke(new MethodInvoker(settingValueErrorUserWBGainPvma));
                        }

                        // A send failure goes to errorInvoke, and the pass continues.
                        int setResult = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                        if (ErrorMsg.MNW_NO_ERROR != setResult)
                        {
                            errorInvoke(setResult);
                        }
                        // Short settle time after the send, on top of pvma_measure_wait_msec.
                        System.Threading.Thread.Sleep(100);

                        error_roop = 0;
                        gain_init_measure = false;
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(index.ToString() + ",");
                            global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                            global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                            global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                            global_status.matrix_writer.WriteLine((global_status.currentSettingValue.UserWbGainR - R_value_initial_setting).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - G_value_initial_setting).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - B_value_initial_setting).ToString());
                            index++;
                        }
                        // One step of gain_debug_roop and one count toward the pass limit per
                        // adjusting pass.
                        gain_debug_roop--;
                        count_adjust_number++;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the gain start command under sync_object_network, using the same lock and flag
        /// pattern as the bias start. No wait follows the command.
        /// </summary>
        private void setStartPvmaUserWhiteBalanceAdjustGain()
        {
            //関数開始 ロック
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int setResult = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != setResult)
                {
                    errorInvoke(setResult);
                }
            }
            finally
            {
                //関数終了 アンロック
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// Bias loop for the Lmda path. It tracks a threshold value from the x/y deviations,
        /// remembers the commanded targets with the smallest value, and stops on several
        /// conditions: too many out-of-spec readings, too many non-improving readings, a reading
        /// that worsens after being below lmda_finish_threshold_bias, or repeated equal values.
        /// When it stops, it recomputes the settings from chosen targets, sends them, and sets
        /// value_change. The loop exits once value_change is set and bias_debug_roop is negative.
        /// </summary>
        private void autoWhiteBalanceUserWbBiasLmda()
        {
            SysaRia.CIExyY cieXyY = new SysaRia.CIExyY();

            // The start command and its wait complete before any measurement.
            set_user_wb_bias_start_settingLmda();

            //userWBBias調整
            bool value_change = false;
            // entered_target starts each pass as the in-spec result and is then overwritten: false
            // keeps adjusting, true means stop. entered_target_later keeps the raw in-spec result
            // of this pass for the tests below.
            bool entered_target = false;
            bool entered_target_later = false;
            // bias_init_measure marks the first adjusting pass. finish_calc is set once the loop
            // reverts to the best targets, and it blocks the other stop tests.
            bool bias_init_measure = true;
            bool finish_calc = false;


            int index = 0;

            // Commanded targets; only x and y are shifted in this method.
            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            float target_Lumi = global_status.target_value_setting.target_Lumi_Lowlight;

            // Targets of the in-spec pass with the smallest threshold value. They stay zero until
            // such a pass occurs.
            int best_target_x = 0;
            int best_target_y = 0;
            float best_target_Lumi = 0;



            // The targets in effect when this pass's measurement was taken, saved before any
            // shift.
            int target_x_tmp = 0;
            int target_y_tmp = 0;
            float target_Lumi_tmp = 0;


            // c is the current value, b the best and t the previous pass's c. c and b start at 1,
            // so the first in-spec value below 1 becomes the best.
            double c_threshold_value = 1;
            double b_threshold_value = 1;
            double t_threshold_value = 0;
            double threshold_fexible_guess = global_status.lmda_finish_threshold_bias;

            int error_roop = 0;

            // Each counter is cumulative for the whole call and is never reset.
            int lmda_unsat_counter = 0;
            int lmda_target_counter = 0;

            int lmda_error_counter = 0;

            // Limits from settings: out-of-spec count, non-improving count and equal-value count.
            int lmda_unsat_loose = global_status.lmda_gain_bias_error_counter;
            int lmda_counter_loose = global_status.lmda_threshold_loose;
            int lmda_counter_tight = global_status.lmda_threshold_tight;

            // Exit needs value_change set and bias_debug_roop below zero.
            while (!value_change || !(bias_debug_roop < 0))
            {
                // Pass limit for Lmda; the loop continues after the handler returns.
                if (count_adjust_number > global_status.lmda_error_roop_num)
                {
                    Invoke(new MethodInvoker(settingLmdaErrorCounterOver));
                }

                getUserWbBiasData(); //設定値の取得

                float diff_x_point = 0;
                float diff_y_point = 0;
                float diff_Y_point = 0;
                int before_R_value = global_status.currentSettingValue.UserWbBiasR;
                int before_G_value = global_status.currentSettingValue.UserWbBiasG;
                int before_B_value = global_status.currentSettingValue.UserWbBiasB;

                // 輝度計から色を取得
                System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);
                cieXyY = readMonitorColorTempBiasData(); // 測定値の取得
                // Every second rejected reading invokes probeReadWrongData.
                if (!checkCIExyYDataBias(cieXyY))
                {
                    error_roop++;
                    if (error_roop == 2)
                    {
                        error_roop = 0;
                        Invoke(new MethodInvoker(probeReadWrongData));
                    }
                }
                else
                {
                    // The check uses target_Lumi_Lowlight before the possible overwrite just
                    // below.
                    entered_target = calc_setting_value.inSpecUserWbBiasLmda(cieXyY, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Lowlight);

                    // Until the bias matrix exists, the measured Y becomes the low-light target
                    // both locally and globally, so diff_Y_point is 0 on that pass.
                    if (!global_status.is_bias_matirx_make)
                    {
                        target_Lumi = cieXyY.Y;
                        global_status.target_value_setting.target_Lumi_Lowlight = cieXyY.Y;
                    }

                    diff_x_point = (-(float)(global_status.target_value_setting.target_x10 - cieXyY.x4)) / 10000.0f;
                    diff_y_point = (-(float)(global_status.target_value_setting.target_y10 - cieXyY.y4)) / 10000.0f;
                    diff_Y_point = (-(global_status.target_value_setting.target_Lumi_Lowlight - cieXyY.Y) / global_status.target_value_setting.target_Lumi_Lowlight) * 100.0f;

                    // Snapshot taken before any decision, so t holds the previous valid pass's c
                    // (1 on the first pass).
                    target_x_tmp = target_x;
                    target_y_tmp = target_y;
                    target_Lumi_tmp = target_Lumi;
                    t_threshold_value = c_threshold_value;
                    entered_target_later = entered_target;

                    if (entered_target)
                    {
                        // Luminance arguments are passed as zero. Smaller values count as better.
                        // Example: 0.4 then 0.3 moves the best to the current targets; a later 0.5
                        // leaves it.
                        c_threshold_value = calc_current_threshold_compare_value_Lmda(diff_x_point, diff_y_point, 0, 0);

                        if (b_threshold_value > c_threshold_value)
                        {
                            b_threshold_value = c_threshold_value;
                            best_target_x = target_x;
                            best_target_y = target_y;
                            best_target_Lumi = target_Lumi;
                        }
                    }

                    else
                    {
                        //目標地に入らないことがlmda_gain_bias_error_counter回
                        lmda_unsat_counter++;
                        // Example: with lmda_gain_bias_error_counter at 5, the sixth out-of-spec
                        // reading triggers this. If b is still above 0.9, probeReadWrongData is
                        // invoked and adjusting continues, repeating on each further out-of-spec
                        // reading.
                        if (lmda_unsat_counter > lmda_unsat_loose) //一定値を超えると脱出
                        {
                            if (b_threshold_value > 0.9)
                                Invoke(new MethodInvoker(probeReadWrongData));
                            else
                            {
                                //いままででよかったやつに戻る
                                finish_calc = true;
                                // Revert to the best: recompute from the best targets and
                                // lmda_bias_base_value, send, adopt those targets, and mark bias
                                // as in spec.
                                entered_target = true;
                                calc_setting_value.guessNextBiasUserWbLmda(best_target_x, best_target_y, best_target_Lumi, lmda_bias_base_value);

                                //プローブで最終確認可能な位置へ
                                int setResult = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                                                                                                        global_status.currentSettingValue.UserWbBiasG,
                                                                                                                        global_status.currentSettingValue.UserWbBiasB);
                                if (ErrorMsg.MNW_NO_ERROR != setResult)
                                {
                                    errorInvoke(setResult);
                                }

                                target_x = best_target_x;
                                target_y = best_target_y;
                                target_Lumi = best_target_Lumi;

                                calc_setting_value.progressUserWb.inSpecBias = true;
                                value_change = true;
                            }
                        }
                    }

                    // Not improving, equal included. An out-of-spec pass always passes this test,
                    // because its c equals t, but it does not count.
                    if (c_threshold_value >= t_threshold_value) //値が収束に近づいてるかどうか チェック
                    {
                        if (entered_target_later)
                        {
                            // Example: with lmda_threshold_loose at 3, the fourth non-improving
                            // in-spec pass finishes on the best targets.
                            lmda_target_counter++;
                        }

                        if (lmda_target_counter > lmda_counter_loose)
                        {
                            finish_calc = true;
                            entered_target = true;
                            calc_setting_value.guessNextBiasUserWbLmda(best_target_x, best_target_y, best_target_Lumi, lmda_bias_base_value);

                            //プローブで最終確認可能な位置へ
                            int setResult = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                                                                    global_status.currentSettingValue.UserWbBiasG,
                                                                                    global_status.currentSettingValue.UserWbBiasB);
                            if (ErrorMsg.MNW_NO_ERROR != setResult)
                            {
                                errorInvoke(setResult);
                            }
                            target_x = best_target_x;
                            target_y = best_target_y;
                            target_Lumi = best_target_Lumi;

                            calc_setting_value.progressUserWb.inSpecBias = true;
                            value_change = true;

                        }
                    }

                    // Even when in spec, a value above lmda_finish_threshold_bias counts as not
                    // yet reached.
                    if (!finish_calc)
                    {
                        if (c_threshold_value > threshold_fexible_guess)
                        {
                            entered_target = false;
                        }
                    }

                    // From the second pass on, unless already finishing, decide whether to stop at
                    // the settings just measured.
                    if (!bias_init_measure & !finish_calc)  //supposed target
                    {
                        bool finish_set_value = true;
                        // Only when this reading was in spec and the previous value was already
                        // below lmda_finish_threshold_bias.
                        if (entered_target_later && t_threshold_value < threshold_fexible_guess)
                        {
                            if (!entered_target)
                            {
                                //同じ場所にいないと判定
                                finish_set_value = false;
                            }
                            else
                            {
                                // The value got worse than the previous pass: stop.
                                if (c_threshold_value > t_threshold_value) // 発散して始めた場合
                                {
                                    //別のところに行く
                                    finish_set_value = false;
                                }
                                else if (c_threshold_value == t_threshold_value) //大昔のループにはまった場合
                                {
                                    // An equal value is counted; once the count exceeds
                                    // lmda_threshold_tight, stop.
                                    lmda_error_counter++;

                                    if (lmda_error_counter > lmda_counter_tight)
                                    {
                                        //ループから強制脱出
                                        finish_set_value = false;
                                    }
                                }
                            }
                        }
                        // Stopping waits until bias_debug_roop is zero or below. It recomputes
                        // from the targets that produced this measurement, sends them, marks bias
                        // in spec and restores those targets.
                        if (!finish_set_value && !(bias_debug_roop > 0))
                        {
                            entered_target = true;

                            calc_setting_value.guessNextBiasUserWbLmda(target_x_tmp, target_y_tmp, target_Lumi_tmp, lmda_bias_base_value);

                            int setResult = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                                                                    global_status.currentSettingValue.UserWbBiasG,
                                                                                    global_status.currentSettingValue.UserWbBiasB);
                            if (ErrorMsg.MNW_NO_ERROR != setResult)
                            {
                                errorInvoke(setResult);
                            }
                            calc_setting_value.progressUserWb.inSpecBias = true;
                            value_change = true;

                            target_x = target_x_tmp;
                            target_y = target_y_tmp;
                            target_Lumi = target_Lumi_tmp;
                        }
                        else
                        {
                            // Otherwise adjusting continues. This branch also runs when no stop
                            // test fired.
                            entered_target = false;
                        }

                    }

                    // The first row also carries the c, t and b threshold values.
                    if (global_status.is_debug_file_write & bias_init_measure)
                    {
                        global_status.matrix_writer.WriteLine("Bias Measure First");
                        global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias");
                        global_status.matrix_writer.Write(index.ToString() + ",");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                        global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                        global_status.matrix_writer.Write(c_threshold_value.ToString() + "," + t_threshold_value.ToString() + "," + b_threshold_value.ToString());
                        global_status.matrix_writer.WriteLine("");
                        index++;
                    }
                    else if (global_status.is_debug_file_write & value_change & !(bias_debug_roop > 0)) //OK時は1をデータを後に加算する
                    {
                        global_status.matrix_writer.Write("Finish,");
                        global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                        global_status.matrix_writer.Write(",,,");
                        global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");

                        global_status.matrix_writer.WriteLine(",,,,,,," + c_threshold_value.ToString() + "," + t_threshold_value.ToString() + "," + b_threshold_value.ToString());
                    }
                    //目標値まで調整
                    if (!entered_target || !(bias_debug_roop < 0))
                    {
                        // First build only: the matrix and lmda_bias_base_value come from this
                        // measurement, and every later Lmda guess uses them.
                        if (!global_status.is_bias_matirx_make)
                        {
                            makeBiasCalcMatrixLMDA(cieXyY);
                            global_status.is_bias_matirx_make = true;
                            lmda_bias_base_value.x = cieXyY.x;
                            lmda_bias_base_value.y = cieXyY.y;
                            lmda_bias_base_value.Y = cieXyY.Y;
                            writeDebugFileIndexBias();
                        }

                        // Only x and y are shifted; the luminance target stays fixed.
                        if (!bias_init_measure)
                        {
                            target_x = target_x + (global_status.target_value_setting.target_x10 - cieXyY.x4);
                            target_y = target_y + (global_status.target_value_setting.target_y10 - cieXyY.y4);
                        }

                        calc_setting_value.guessNextBiasUserWbLmda(target_x, target_y, target_Lumi, lmda_bias_base_value);

                        int result = checkUserWBBiasSettingVauleLmda(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                        // Bits 1, 2 and 4 mark R, G and B out of range.
                        if ((result & 0x0f) != 0) //設定値範囲をオーバーしていないかチェック
                        {
                            if (global_status.is_debug_file_write)
                            {
                                global_status.matrix_writer.Write(index.ToString() + ",");
                                global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                                global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                                global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                                global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                                global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_R_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_G_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_B_value).ToString());
                                if ((result & 1) != 0) //R
                                {
                                    global_status.matrix_writer.Write("R Value NG,");
                                }
                                if ((result & 2) != 0) //G
                                {
                                    global_status.matrix_writer.Write("G Value NG,");
                                }
                                if ((result & 4) != 0) //B
                                {
                                    global_status.matrix_writer.Write("B Value NG,");
                                }

                                global_status.matrix_writer.Write(",,"
                                    + c_threshold_value.ToString() + "," + t_threshold_value.ToString() + "," + b_threshold_value.ToString());
                                global_status.matrix_writer.WriteLine("");
                                index++;
                            }
                            // An out-of-range pass decrements bias_debug_roop here and again
                            // below; the values are still sent.
                            bias_debug_roop--;
                            Invoke(new MethodInvoker(settingValueErrorUserWBBiasLmda));
                        }

                        // 設定値を反映させる
                        int setResult = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                            global_status.currentSettingValue.UserWbBiasG,
                            global_status.currentSettingValue.UserWbBiasB);// 設定値の反映
                        if (ErrorMsg.MNW_NO_ERROR != setResult)
                        {
                            errorInvoke(setResult);
                        }
                        // Cleared on every adjusting pass.
                        calc_setting_value.progressUserWb.inSpecGain = false;

                        error_roop = 0;
                        bias_init_measure = false;
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(index.ToString() + ",");
                            global_status.matrix_writer.Write(cieXyY.x.ToString() + "," + cieXyY.y.ToString() + "," + cieXyY.Y.ToString() + ",");
                            global_status.matrix_writer.Write(((float)target_x / 10000.0f).ToString() + "," + ((float)target_y / 10000.0f).ToString() + "," + target_Lumi.ToString() + ",");
                            global_status.matrix_writer.Write(diff_x_point.ToString() + "," + diff_y_point.ToString() + "," + diff_Y_point.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_R_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_G_value).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_B_value).ToString());
                            global_status.matrix_writer.Write(",,"
                                + c_threshold_value.ToString() + "," + t_threshold_value.ToString() + "," + b_threshold_value.ToString());
                            global_status.matrix_writer.WriteLine("");
                            index++;

                        }
                        // One step of bias_debug_roop and one count toward the pass limit per
                        // adjusting pass, then a 300 ms settle time.
                        bias_debug_roop--;
                        count_adjust_number++;
                        Thread.Sleep(300);
                    }
                    else if (entered_target)
                    {
                        calc_setting_value.progressUserWb.inSpecBias = true;
                        value_change = true;
                    }

                }
            }
        }

        /// <summary>
        /// Same bias start command and lock pattern as the Pvma version, followed by
        /// SIGNAL_CHANGE_WAIT_TIME outside the lock.
        /// </summary>
        private void set_user_wb_bias_start_settingLmda()
        {
            //関数開始 ロック
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int setResult = control_vms_command.execAutoColorTemperatureAdjustBiasSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != setResult)
                {
                    errorInvoke(setResult);
                }
            }
            finally
            {
                //関数終了 アンロック
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);
        }
    }
}
