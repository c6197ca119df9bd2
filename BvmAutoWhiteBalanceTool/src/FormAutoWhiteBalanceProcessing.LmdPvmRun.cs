/*
 * Runs automatic white balance for a PVM or LMD connection as a state machine on a worker thread.
 * It alternates between bias adjustment of the low-light signal and gain adjustment of the
 * highlight signal. Each adjust pass waits, measures xyY and scores the error. It then keeps the
 * best in-spec setting, asks lmd_pvm_status to guess the next register values, writes them to the
 * monitor and logs a CSV row. The phases share the current, old and better_setting records in
 * lmd_pvm_status, plus the target variables and counters. The loop stops only when a completion,
 * error or count-over handler returns false; the thread then releases the UI, switches the
 * internal signal off, reports and closes the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Management;
using SysaRia;
using BvmAutoWhiteBalanceTool.Properties;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {

        /// <summary>
        /// Alternates READY_BIAS, ADJ_BIAS, READY_GAIN and ADJ_GAIN until a handler clears
        /// is_state_loop. A phase hands over to the other phase once it accepts its setting. Every
        /// register change in one phase marks the other phase as not in spec, so completion needs
        /// both phases accepted without a further step in between. UI calls go through Invoke
        /// because this method is not on the UI thread.
        /// </summary>
        private void threadMethodLmdPvmAutoWbProcessing()
        {
            // Holds the latest reading. After the loop it is passed to
            // error_finish_lmd_pvm_adjustment, so an error report shows the last measurement
            // taken.
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();

            //更新器計算用変数
            SysaRia.CIExyY xyY_update_data = new SysaRia.CIExyY();

            // Changed only by the return values of the completion, error and count-over handlers.
            bool is_state_loop = true;
            // -1 means another step is needed and 0 means the setting is accepted. is_gain_ok
            // starts at -1 so the bias phase cannot take the finish branch before any gain pass
            // has run.
            int is_bias_ok = -1;
            int is_gain_ok = -1;
            // True for the first reading after each READY state. That reading logs a start row and
            // the header, and it does not shift the targets.
            bool is_roop_first = true;
            // The gain phase steers its chromaticity targets through before_target_x and
            // before_target_y, while target_x and target_y are the bias phase's targets. All of
            // them are scaled by 10000: a value of 3127 is logged as 0.3127.
            int before_target_x = global_status.target_value_setting.target_x10;
            int before_target_y = global_status.target_value_setting.target_y10;
            int target_x = global_status.target_value_setting.target_x10;
            int target_y = global_status.target_value_setting.target_y10;
            float target_lumi_high = global_status.target_value_setting.target_Lumi_Highlight;
            float target_lumi_low = 0.0f;
            // Values from before the last step. They are restored when a step is rolled back to
            // the old setting.
            int before_target_x2 = global_status.target_value_setting.target_x10;
            int before_target_y2 = global_status.target_value_setting.target_y10;
            float before_target_lumi_high = global_status.target_value_setting.target_Lumi_Highlight;
            float before_target_lumi_low = 0.0f;
            // Targets saved together with better_setting. They are restored when a phase settles
            // on its best recorded setting.
            int before_target_x3 = global_status.target_value_setting.target_x10;
            int before_target_y3 = global_status.target_value_setting.target_y10;
            float before_target_lumi_high3 = global_status.target_value_setting.target_Lumi_Highlight;
            float before_target_lumi_low3 = 0.0f;
            // Counts readings whose score equals the previous one. Rollback happens once it
            // exceeds debug_threshold_tight.
            int threashold_counter = 0;
            // Counts non-improving readings while the previous reading was in spec. Once it
            // exceeds debug_threshold_loose, the phase settles on the best setting.
            int local_is_bias_setting_ok = 0;
            int local_is_gain_setting_ok = 0;
            // Counts out-of-spec readings in the current phase. It is compared with
            // local_count_threshold.
            int spec_error_counter = 0;
            // Cleared when a phase settles on its best setting and never set back to true in this
            // method. Every later pass of that phase therefore skips the finish-threshold override
            // and the rollback check.
            bool is_bias_error_loop = true;
            bool is_gain_error_loop = true;
            // Signed errors of the reading: x and y as chromaticity fractions, and Y as a percent
            // of the luminance target.
            float delta_x = 0.0f, delta_y = 0.0f, delta_Y = 0.0f;
            // Passed by reference to the reading checks. It is cleared at the start of each phase.
            int local_is_luminance_error = 0;
              //internalsignal設定処理
            int set_bias_colors;
            int set_gain_colors;
            // Supplies the internal-signal levels that READY_BIAS and READY_GAIN pass to
            // internal_signal_change_lmd_pvm.
            bool is_convert_suc = initial_setting_lmd_pvm_auto_white_balance(out set_bias_colors, out set_gain_colors);
            // Row numbers for the bias and gain debug logs. They advance only when a row is really
            // written.
            int bias_index_counter = 0;

            int gain_index_counter = 0;

            // Scores above these thresholds force another step even when the reading is in spec.
            double finish_threshold_bias;
            double finish_threshold_gain;

            double contrast_factor;
            // Remains 0.0 for PVM. Because the bias score multiplies delta_Y by this factor,
            // luminance never counts in the PVM bias score.
            double contrast_factor_low = 0.0;

            int debug_threshold_tight;
            int debug_threshold_loose;
            // Limit on out-of-spec readings before a phase gives up or settles.
            int local_count_threshold = 0;

                   //呼び出し側でもらったデバッグ用変数
            if (global_status.connected_monitor == CONNECTED_PVM)//PVM
            {
                // PVM settings. Any other value of connected_monitor takes the LMD settings below.
                this.gain_debug_roop = global_status.pvm_adjust_roop_num_gain;
                this.bias_debug_roop = global_status.pvm_adjust_roop_num_bias;
                finish_threshold_bias = global_status.pvm_finish_threshold_bias;
                finish_threshold_gain = global_status.pvm_finish_threshold_gain;
                contrast_factor = global_status.pvm_contrast_factor_high;
                debug_threshold_tight = global_status.pvm_threshold_tight;
                debug_threshold_loose = global_status.pvm_threshold_loose;
                local_count_threshold = global_status.pvm_gain_bias_error_counter;
            }
            else
            {
                // LMD settings. Unlike PVM, the low contrast factor is also loaded here.
                this.gain_debug_roop = global_status.lmd_adjust_roop_num_gain;
                this.bias_debug_roop = global_status.lmd_adjust_roop_num_bias;
                finish_threshold_bias = global_status.lmd_finish_threshold_bias;
                finish_threshold_gain = global_status.lmd_finish_threshold_gain;
                contrast_factor = global_status.lmd_contrast_factor_high;
                contrast_factor_low = global_status.lmd_contrast_factor_low;
                debug_threshold_tight = global_status.lmd_threshold_tight;
                debug_threshold_loose = global_status.lmd_threshold_loose;
                local_count_threshold = global_status.lmd_gain_bias_error_counter;
            }

            //自動調整状態管理ステートマシン
            manual_reset_auto_wb.WaitOne();
            // Set only once the reset event has let the thread through for the first time.
            processing_state = 3;

                      //任意変数初期化
            global_status.is_bias_matirx_make = false;
            // Clearing these flags makes the first bias reading and the first gain reading act as
            // the reference: they fix the luminance targets and build the calculation matrices.
            global_status.is_gain_matirx_make = false;
            this.is_luminance_error = 0;

            // Probe sync stays on through the bias phase. It is turned off once a gain reading has
            // been accepted.
            set_jeti_probe_sync_on();            

            // Each pass handles one state. States without a case, such as ERROR, leave the switch
            // doing nothing while the loop flag stays true.
            while (is_state_loop)
            {

                // Blocks here on every pass while the event is reset, which pauses the whole
                // adjustment between steps.
                manual_reset_auto_wb.WaitOne();//全体停止と消灯処理

                // Step limit for the whole run, taken from the connected monitor's settings.
                int error_roop;
                if (global_status.connected_monitor == CONNECTED_PVM)//PVM
                {
                    error_roop = global_status.pvm_error_roop_num; 
                }
                else
                {
                    error_roop = global_status.lmd_error_roop_num;
                }

                // count_adjust_number grows by one for each guessed step in either phase. Once it
                // passes the limit, the count-over handler decides whether the loop continues, and
                // the switch below still runs in this pass.
                if (count_adjust_number > error_roop)
                {
                    is_state_loop = set_adjust_error_count_over_pvm_lmd();
                }

                int guess_result;
                switch (this.white_balance_state)
                {
                    // Starts a bias phase. It clears the per-phase counters and switches to the
                    // bias signal level.
                    case LMD_PVM_AUTO_White_BALANCE_STATE.READY_BIAS:
                        local_is_luminance_error = 0;

                        this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_BIAS;
                        is_roop_first = true;
                        threashold_counter = 0;
                        local_is_bias_setting_ok = 0;
                        local_is_gain_setting_ok = 0;
                        spec_error_counter = 0;
                        // Also resets the current, old and best scores to 1.0, so the scores of
                        // the new phase are compared only with each other.
                        internal_signal_change_lmd_pvm(set_bias_colors);
                        break;

                    case LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_BIAS:

                        // Settling time after the last register write before measuring.
                        System.Threading.Thread.Sleep(global_status.pvm_lmd_measure_wait_msec); 

                        // When the reading is not usable, the state stays ADJ_BIAS. The next pass
                        // waits and measures again without counting a step.
                        if (false == this.readMonitorColorTempLmdPvmBiasData(ref xyY_data, ref local_is_luminance_error)) break;//ここで待つ

                        // Returns 0 when in spec and -1 when not, checked with the tolerances of
                        // the connected monitor.
                        is_bias_ok = this.checkInSpecBiasPvmLmd(xyY_data);

                        // The first bias reading of the run sets the low-light luminance target.
                        // The flag is set only when that reading leads to a step.
                        if (false == global_status.is_bias_matirx_make)//フルスペックで測定した時に輝度を記録しておく
                        {
                            target_lumi_low = xyY_data.Y;
                            before_target_lumi_low = target_lumi_low; 
                            global_status.target_value_setting.target_Lumi_Lowlight = xyY_data.Y;
                        }

                        // Reading minus target, converted from the 10000 scale. For example,
                        // target 3127 and reading 3150 give delta_x = 0.0023.
                        delta_x = -1.0f * (float)(global_status.target_value_setting.target_x10 - xyY_data.x4) / 10000.0f;
                        delta_y = -1.0f * (float)(global_status.target_value_setting.target_y10 - xyY_data.y4) / 10000.0f;
                        // Percent deviation from the low-light target. For example, target 0.50
                        // and reading 0.55 give +10.
                        delta_Y = -1.0f * (global_status.target_value_setting.target_Lumi_Lowlight - xyY_data.Y) / global_status.target_value_setting.target_Lumi_Lowlight * 100;

                        // Shifts current into old before this pass fills current, so old always
                        // describes the previous reading.
                        lmd_pvm_status.setAdjustValue(lmd_pvm_status.current, lmd_pvm_status.old);
                        lmd_pvm_status.current.inspec_bias = is_bias_ok;
                        // The score is recomputed only for in-spec readings, so only in-spec
                        // readings can become better_setting.
                        if (is_bias_ok == 0)//最適値かどうか
                        {
                            // Uses the low contrast factor, which is 0.0 for PVM.
                            calc_current_threshold_compare_value(delta_x, delta_y, delta_Y, contrast_factor_low);//最適値のときに最良記録を採るアルゴリズムにするぜよ
                            // A lower score is better. Since the scores start at 1.0, the first
                            // in-spec reading below 1.0 becomes the best, and its targets are
                            // saved with it.
                            if (lmd_pvm_status.better_setting.finish_reference_val > lmd_pvm_status.current.finish_reference_val) 
                            {
                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.current, lmd_pvm_status.better_setting);
                                before_target_x3 = target_x;
                                before_target_y3 = target_y;
                                before_target_lumi_low3 = target_lumi_low;
                            }
                        }


                        // Too many out-of-spec readings end the phase, either with an error or by
                        // settling on the best setting.
                        if (is_bias_ok == -1)
                        {
                            spec_error_counter++;
                            if (spec_error_counter > local_count_threshold)
                            {
                                // The best score starts at 1.0 in each phase, so a value above 0.9
                                // includes the case where no in-spec reading was recorded at all.
                                if (lmd_pvm_status.better_setting.finish_reference_val > 0.9)//最良値が0.9以上なら
                                {
                                    this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                    is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                                }
                                else
                                {
                                    // Settles the phase: it restores the best registers and their
                                    // targets, then accepts the result.
                                    is_bias_error_loop = false;
                                    is_bias_ok = 0;

                                    lmd_pvm_status.setAdjustValue(lmd_pvm_status.better_setting, lmd_pvm_status.current);
                                    setBiasSettingValueLmdPvm(lmd_pvm_status.better_setting.bias_r, lmd_pvm_status.better_setting.bias_g, lmd_pvm_status.better_setting.bias_b);

                                    target_x = before_target_x3;
                                    target_y = before_target_y3;
                                    target_lumi_low = before_target_lumi_low3;
                                }
                            }
                        }

                        // Counts readings that did not lower the score, but only while the
                        // previous reading was in spec.
                        if (lmd_pvm_status.current.finish_reference_val >= lmd_pvm_status.old.finish_reference_val)///改善が見られなかった時に測定する回数前半
                        {
                            if (lmd_pvm_status.old.inspec_bias == 0)
                            {
                                local_is_bias_setting_ok++;
                            }

                            // After more than debug_threshold_loose such readings, the phase
                            // settles on the best setting.
                            if (local_is_bias_setting_ok > debug_threshold_loose)
                            {
                                is_bias_error_loop = false;
                                is_bias_ok = 0;

                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.better_setting, lmd_pvm_status.current);
                                setBiasSettingValueLmdPvm(lmd_pvm_status.better_setting.bias_r, lmd_pvm_status.better_setting.bias_g, lmd_pvm_status.better_setting.bias_b);

                                target_x = before_target_x3;
                                target_y = before_target_y3;
                                target_lumi_low = before_target_lumi_low3;
                            }
                        }

                        // Even an in-spec reading asks for another step while its score is above
                        // the finish threshold.
                        if (is_bias_error_loop)
                        {
                            if (lmd_pvm_status.current.finish_reference_val > finish_threshold_bias)
                            {
                                is_bias_ok = -1;
                            }
                        }

                        // Skipped for the first reading and once the phase has settled. After the
                        // first reading, this block leaves is_bias_ok at 0 only through its
                        // rollback branch; every other path forces another step.
                        if (false == is_roop_first & is_bias_error_loop)//前Loopの値がinspecでない
                        {
                            // False means the previous setting was better, so the step is rolled
                            // back.
                            bool is_threashold_ok = true;//improvement over return to old setting

                            // Judged only when the previous reading was in spec and already below
                            // the finish threshold, that is, when the previous setting was
                            // acceptable on its own.
                            if (lmd_pvm_status.old.inspec_bias == 0 && lmd_pvm_status.old.finish_reference_val < finish_threshold_bias)//fullスペックで2回まで待つ-高輝度で2回まで待つ
                            {
                                // The new reading is out of spec or above the threshold, so it is
                                // worse than the acceptable previous one.
                                if (is_bias_ok == -1)//今回のが改善できていない
                                {
                                    is_threashold_ok = false;
                                }
                                else//改善判定
                                {
                                    // The score got worse, so go back to the previous setting.
                                    if (lmd_pvm_status.current.finish_reference_val > lmd_pvm_status.old.finish_reference_val)
                                    {
                                        is_threashold_ok = false;
                                    }
                                    else if (lmd_pvm_status.current.finish_reference_val == lmd_pvm_status.old.finish_reference_val)
                                    {
                                        // An unchanged score is tolerated debug_threshold_tight
                                        // times before rolling back.
                                        threashold_counter++;
                                        if (threashold_counter > debug_threshold_tight)//変化なしが1回あるので1回で下げてもいい
                                        {
                                            is_threashold_ok = false;
                                        }
                                    }
                                }
                            }

                            // Rollback happens only once the bias_debug_roop budget is used up.
                            // While the budget is positive, stepping continues.
                            if (is_threashold_ok == false && bias_debug_roop <= 0)
                            {
                                is_bias_ok = 0;
                                // Logs the Finish row before the registers and targets are
                                // restored.
                                bias_index_counter = this.writeStartAndEndDebugFileLmdPvmBias(xyY_data, is_bias_ok, is_roop_first, target_x, target_y, delta_x, delta_y, delta_Y, bias_index_counter);
                                // Restores the previous registers to the monitor and the targets
                                // from before the last shift.
                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.old, lmd_pvm_status.current);
                                this.setBiasSettingValueLmdPvm(lmd_pvm_status.old.bias_r, lmd_pvm_status.old.bias_g, lmd_pvm_status.old.bias_b);

                                target_x = before_target_x2;
                                target_y = before_target_y2;
                                target_lumi_low = before_target_lumi_low;
                            }
                            else
                            {
                                // No rollback yet, so another step is forced, even for an in-spec
                                // reading.
                                is_bias_ok = -1;
                            }
                        }

                        //書き込みは１回で。
                        if (0 != is_bias_ok || is_bias_error_loop == false || is_roop_first == true)
                        {
                            // Writes the start row on the first reading, or the Finish row when
                            // the phase ends. The condition skips the rollback case, which already
                            // wrote its row, so no Finish row is written twice.
                            bias_index_counter = this.writeStartAndEndDebugFileLmdPvmBias(xyY_data, is_bias_ok, is_roop_first, target_x, target_y, delta_x, delta_y, delta_Y, bias_index_counter);
                        }

                        // Steps while the reading needs work or while the debug budget still asks
                        // for steps.
                        if (-1 == is_bias_ok || bias_debug_roop >= 1)
                        {

                            // The first reading of the run builds the bias matrix. A copy of it is
                            // kept as xyY_update_data, which is passed to every later bias guess.
                            if (false == global_status.is_bias_matirx_make)//フルスペックで測定した時にマトリクス値を作る
                            {
                                this.makeBiasCalcMatrixPvmLmd(xyY_data);
                                global_status.is_bias_matirx_make = true;

                                //Good値更新用xyYデータ
                                xyY_update_data.x = xyY_data.x;
                                xyY_update_data.y = xyY_data.y;
                                xyY_update_data.Y = xyY_data.Y;
                            }

                            // Registers before the guess, used to log the size of each step.
                            int before_bias_r = lmd_pvm_status.current.bias_r;
                            int before_bias_g = lmd_pvm_status.current.bias_g;
                            int before_bias_b = lmd_pvm_status.current.bias_b;

                            // From the second reading on, each target is shifted by the remaining
                            // error. For example, target_x10 3127 and x4 3130 move target_x by -3.
                            if (false == is_roop_first)
                            {
                                before_target_x2 = target_x;
                                before_target_y2 = target_y;
                                before_target_lumi_low = target_lumi_low;

                                target_x += global_status.target_value_setting.target_x10 - xyY_data.x4;
                                target_y += global_status.target_value_setting.target_y10 - xyY_data.y4;
                                // Low-light luminance is steered only when connected_monitor is CONNECTED_LMD.
                                // Otherwise only chromaticity is corrected.
                                if(global_status.connected_monitor == CONNECTED_LMD)//LMDで輝度調整
                                    target_lumi_low += global_status.target_value_setting.target_Lumi_Lowlight - xyY_data.Y;
                            }
                            else
                            {
                                // The first step only writes the bias log header and keeps the
                                // targets unchanged.
                                writeDebugFileIndexBias();
                            }

                            //error値判定 0未満|10000超え なら Error
                            if(target_x < 0 || target_y < 0 || target_x > 10000 || target_y > 10000 )
                            {
                                // Targets outside 0 to 10000 set ERROR. The pass still continues
                                // to the guess below.
                                this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                            }

                            // A result of 0 means the guess succeeded. Any other result ends the
                            // run through the error handler.
                            guess_result = lmd_pvm_status.guessNextBias(xyY_update_data, target_x, target_y, target_lumi_low, global_status.connected_monitor == CONNECTED_PVM );//PVMのみプロファイル更新を行わない

                            if (0 == guess_result)
                            {
                                // Applies the guessed bias. It marks gain as not in spec, so the
                                // run cannot finish until gain has been accepted again.
                                this.setBiasSettingValueLmdPvm(lmd_pvm_status.current.bias_r, lmd_pvm_status.current.bias_g, lmd_pvm_status.current.bias_b);

                                is_gain_ok = -1;
                                lmd_pvm_status.current.inspec_gain = -1;
                            }
                            else
                            {
                                this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                            }
                            // Cleared even on error, so the next reading is treated as a
                            // continuation.
                            is_roop_first = false;

                            //書き込みは改善値のみで。
                            bias_index_counter = this.writeDebugFileProcessingDataLmdPvmBias(xyY_data, target_x, target_y, target_lumi_low, delta_x, delta_y, delta_Y, bias_index_counter, before_bias_r, before_bias_g, before_bias_b);

                            // Each step uses up one unit of the bias debug budget and one unit of
                            // the global step limit.
                            this.bias_debug_roop--;
                            this.count_adjust_number++;
                        }
                        else if (is_gain_ok == 0)//GAIN調整が実施済みの時に終了する
                        {
                            // Bias was accepted while gain was already accepted. The run completes
                            // once the debug budget is down to 1 or below; otherwise the state
                            // stays ADJ_BIAS and measures again.
                            if (bias_debug_roop <= 1)
                            {
                                is_state_loop = this.set_color_adjust_complete_pvm_lmd();
                            }
                        }//正解なら終わり
                        else
                        {
                            // Bias was accepted but gain is not yet, so the gain phase starts.
                            this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.READY_GAIN;
                        }//Bias調整いったん終わり
                        break;

                    // Mirrors READY_BIAS for the highlight signal. It leaves is_bias_error_loop
                    // and is_gain_error_loop unchanged.
                    case LMD_PVM_AUTO_White_BALANCE_STATE.READY_GAIN:
                        local_is_luminance_error = 0;

                        is_roop_first = true;
                        threashold_counter = 0;
                        local_is_bias_setting_ok = 0;
                        local_is_gain_setting_ok = 0;
                        spec_error_counter = 0;
                        internal_signal_change_lmd_pvm(set_gain_colors);
                        this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_GAIN;
                        break;

                    case LMD_PVM_AUTO_White_BALANCE_STATE.ADJ_GAIN:

                        System.Threading.Thread.Sleep(global_status.pvm_lmd_measure_wait_msec); 

                        // The first gain reading comes from readColorTempData.
                        // first_setting_contast_value_lmd_pvm returns false here, so that reading
                        // is always passed to write_gain_data_form_lmd_pvm_gain.
                        if (false == global_status.is_gain_matirx_make)//ゲインで測定したこと“がない“時
                        {
                            xyY_data = readColorTempData();
                            
                            if (first_setting_contast_value_lmd_pvm(xyY_data) == true)
                            {
                                xyY_data = readMonitorColorTempLmdPvmGainData();
                            }
                            else
                            {
                                write_gain_data_form_lmd_pvm_gain(xyY_data);//Write GAIN setting data from Gain measurement data
                            }
                        }
                        else
                        {
                            // Later gain passes read through the LMD/PVM gain path.
                            xyY_data = readMonitorColorTempLmdPvmGainData();
                        }

                        // An unusable reading keeps the state at ADJ_GAIN, and the next pass
                        // measures again.
                        if (false == check_color_data_lmd_pvm_gain(xyY_data, ref local_is_luminance_error)) break;

                        //gain調整に移ったらProbe外す
                        this.set_jeti_probe_sync_off();

                        // Unlike bias, the gain spec check takes no per-monitor tolerances here.
                        is_gain_ok = lmd_pvm_status.inSpecGain(xyY_data);

                        // With contrast adjustment on, the configured highlight target is kept.
                        // Otherwise the first gain reading becomes the target.
                        if (false == global_status.is_gain_matirx_make && false == global_status.target_value_setting.is_adjust_contrast_pvm_lmd)//フルスペックで測定した時に輝度を記録しておく
                        {
                            target_lumi_high = xyY_data.Y;
                            before_target_lumi_high = target_lumi_high; 
                            global_status.target_value_setting.target_Lumi_Highlight = xyY_data.Y;
                        }

                        // Same error scaling as in the bias phase, but relative to the highlight
                        // target.
                        delta_x = -1.0f * (float)(global_status.target_value_setting.target_x10 - xyY_data.x4) / 10000.0f;
                        delta_y = -1.0f * (float)(global_status.target_value_setting.target_y10 - xyY_data.y4) / 10000.0f;
                        delta_Y = -1.0f * (global_status.target_value_setting.target_Lumi_Highlight - xyY_data.Y) / global_status.target_value_setting.target_Lumi_Highlight * 100;

                        lmd_pvm_status.setAdjustValue(lmd_pvm_status.current, lmd_pvm_status.old);
                        lmd_pvm_status.current.inspec_gain = is_gain_ok;
                        if (is_gain_ok == 0)//最適値かどうか
                        {
                            // Uses the high contrast factor, which is loaded for both monitors.
                            calc_current_threshold_compare_value(delta_x, delta_y, delta_Y, contrast_factor);//最適値のときに最良記録を採読アルゴリズムにするぜよ
                            if (lmd_pvm_status.better_setting.finish_reference_val > lmd_pvm_status.current.finish_reference_val) 
                            {
                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.current, lmd_pvm_status.better_setting);
                                before_target_x3 = target_x;
                                before_target_y3 = target_y;
                                before_target_lumi_high3 = target_lumi_high;
                            }
                        }


                        // Same give-up and settle rule as in the bias phase, restoring gain
                        // registers.
                        if (is_gain_ok == -1)
                        {
                            spec_error_counter++;
                            if (spec_error_counter > local_count_threshold)
                            {
                                if (lmd_pvm_status.better_setting.finish_reference_val > 0.9)//最良値が0.9以上なら
                                {
                                    this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                    is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                                }
                                else
                                {
                                    is_gain_error_loop = false;
                                    is_gain_ok = 0;

                                    lmd_pvm_status.setAdjustValue(lmd_pvm_status.better_setting, lmd_pvm_status.current);
                                    setGainSettingValueLmdPvm(lmd_pvm_status.better_setting.gain_r, lmd_pvm_status.better_setting.gain_g, lmd_pvm_status.better_setting.gain_b);

                                    target_x = before_target_x3;
                                    target_y = before_target_y3;
                                    target_lumi_high = before_target_lumi_high3;
                                }
                            }
                        }

                        // Counts readings that did not lower the score while the previous reading
                        // was in spec, with the same loose limit as bias.
                        if (lmd_pvm_status.current.finish_reference_val >= lmd_pvm_status.old.finish_reference_val)///改善が見られなかった時に測定する回数前半
                        {
                            if (lmd_pvm_status.old.inspec_gain == 0)
                            {
                                local_is_gain_setting_ok++;
                            }

                            if (local_is_gain_setting_ok > debug_threshold_loose)
                            {
                                is_gain_error_loop = false;
                                is_gain_ok = 0;

                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.better_setting, lmd_pvm_status.current);
                                setGainSettingValueLmdPvm(lmd_pvm_status.better_setting.gain_r, lmd_pvm_status.better_setting.gain_g, lmd_pvm_status.better_setting.gain_b);

                                target_x = before_target_x3;
                                target_y = before_target_y3;
                                target_lumi_high = before_target_lumi_high3;
                            }
                        }

                        // Scores above the gain finish threshold force another step.
                        if (is_gain_error_loop)
                        {
                            if (lmd_pvm_status.current.finish_reference_val > finish_threshold_gain)
                            {
                                is_gain_ok = -1;
                            }
                        }

                        // In addition to the bias conditions, this requires that the gain matrix
                        // already exists.
                        if ((this.global_status.is_gain_matirx_make && !is_roop_first) & is_gain_error_loop)
                        {
                            bool is_threashold_ok = true;//improvement over return to old setting

                            // Judged only when the previous gain reading was acceptable on its
                            // own.
                            if (lmd_pvm_status.old.inspec_gain == 0 && lmd_pvm_status.old.finish_reference_val < finish_threshold_gain)//fullスペックで2回まで待つ
                            {
                                if (is_gain_ok == -1)//今回のが改善できていない
                                {
                                    is_threashold_ok = false;
                                }
                                else if (is_gain_ok == 0)//改善判定
                                {
                                    if (lmd_pvm_status.current.finish_reference_val > lmd_pvm_status.old.finish_reference_val)
                                    {
                                        is_threashold_ok = false;
                                    }
                                    else if (lmd_pvm_status.current.finish_reference_val == lmd_pvm_status.old.finish_reference_val)
                                    {
                                        threashold_counter++;
                                        if (threashold_counter > debug_threshold_tight)
                                        {
                                            is_threashold_ok = false;
                                        }
                                    }
                                }
                            }

                            // Rollback waits until the gain debug budget is used up.
                            if (is_threashold_ok == false && gain_debug_roop <= 0)
                            {
                                is_gain_ok = 0;
                                // The gain phase logs its own targets, before_target_x and
                                // before_target_y.
                                gain_index_counter = this.writeStartAndEndDebugFileLmdPvmGain(xyY_data, is_gain_ok, is_roop_first, before_target_x, before_target_y, target_lumi_high, delta_x, delta_y, delta_Y, gain_index_counter);
                                // Restores the previous gain registers and the gain targets from
                                // before the last shift.
                                lmd_pvm_status.setAdjustValue(lmd_pvm_status.old, lmd_pvm_status.current);
                                this.setGainSettingValueLmdPvm(lmd_pvm_status.old.gain_r, lmd_pvm_status.old.gain_g, lmd_pvm_status.old.gain_b);

                                before_target_x = before_target_x2;
                                before_target_y = before_target_y2;
                                target_lumi_high = before_target_lumi_high;
                            }
                            else
                            {
                                // No rollback, so another gain step is forced.
                                is_gain_ok = -1;
                            }
                        }

                        //書き込みは１回で。
                        if (0 != is_gain_ok || is_gain_error_loop == false || is_roop_first == true)
                        {
                            // Same single-write rule as in the bias phase.
                            gain_index_counter = this.writeStartAndEndDebugFileLmdPvmGain(xyY_data, is_gain_ok, is_roop_first, before_target_x, before_target_y, target_lumi_high, delta_x, delta_y, delta_Y, gain_index_counter);
                        }

                        //最終判定出しているフラグから差し替える
                        if (-1 == is_gain_ok || false == this.global_status.is_gain_matirx_make || gain_debug_roop >= 1)
                        {

                            // On the first gain pass the matrix does not exist yet, so that pass
                            // always steps and builds it.
                            if (false == this.global_status.is_gain_matirx_make)//フルスペックで測定した時にマトリクス値を作る
                            {
                                this.makeGainCalcMatrixPvmLmd(xyY_data);
                                this.global_status.is_gain_matirx_make = true;
                            }

                            // Gain registers before the guess, used for the logged step sizes.
                            int before_gain_r = lmd_pvm_status.current.gain_r;
                            int before_gain_g = lmd_pvm_status.current.gain_g;
                            int before_gain_b = lmd_pvm_status.current.gain_b;

                            if (false == is_roop_first)
                            {
                                // The chromaticity targets shift by the remaining error, as in the
                                // bias phase, with the previous values kept for rollback.
                                before_target_x2 = before_target_x;
                                before_target_y2 = before_target_y;
                                before_target_x += global_status.target_value_setting.target_x10 - xyY_data.x4;
                                before_target_y += global_status.target_value_setting.target_y10 - xyY_data.y4;

                                // Highlight luminance is steered when contrast adjustment is on,
                                // or when connected_monitor is CONNECTED_LMD.
                                if (global_status.target_value_setting.is_adjust_contrast_pvm_lmd ||
                                    global_status.connected_monitor == CONNECTED_LMD)//輝度調整が設定されている場合は輝度調整
                                {
                                    before_target_lumi_high = target_lumi_high;
                                    target_lumi_high += global_status.target_value_setting.target_Lumi_Highlight - xyY_data.Y;
                                }
                            }
                            else
                            {
                                // The first gain step writes only the header and keeps the
                                // targets.
                                writeDebugFileIndexGain();
                            }

                            //error値判定 0未満|10000超え なら Error
                            if(before_target_x < 0 || before_target_y < 0 || before_target_x > 10000 || before_target_y > 10000 || target_lumi_high < 0 || target_lumi_high > 300 )
                            {
                                // Besides the chromaticity range, a highlight target outside 0 to
                                // 300 also sets ERROR, and the guess below still runs in this
                                // pass.
                                this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                            }
                            
                            // Uses the gain-phase targets. A result of 0 means success.
                            guess_result = lmd_pvm_status.guessNextGain(before_target_x, before_target_y, target_lumi_high);

                            if (0 == guess_result)
                            {
                                // Applies the guessed gain and marks bias as not in spec, so bias
                                // is adjusted again before the run can finish.
                                this.setGainSettingValueLmdPvm(lmd_pvm_status.current.gain_r, lmd_pvm_status.current.gain_g, lmd_pvm_status.current.gain_b);

                                is_bias_ok = -1;
                                lmd_pvm_status.current.inspec_bias = -1;
                            }
                            else
                            {
                                this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.ERROR;
                                is_state_loop = this.set_adjust_error_processing_pvm_lmd();
                                //PVM abl疑い
                                if (global_status.connected_monitor == CONNECTED_PVM)//PVM
                                {
                                    if (global_status.target_value_setting.is_adjust_contrast_pvm_lmd)//コントラスト調整有りの時
                                    {
                                        //輝度目標値が140以上
                                        if (global_status.target_value_setting.target_Lumi_Highlight > 140f)
                                        {
                                            //20 cd以上の偏差ならABL疑い
                                            if (target_lumi_high - global_status.target_value_setting.target_Lumi_Highlight > 20f)
                                                lmd_pvm_status.is_abl_suspection = true;                                                     
                                        }
                                    }
                                }
                            }
                            // Cleared even when the guess failed.
                            is_roop_first = false;

                            gain_index_counter = this.writeDebugFileProcessingDataLmdPvmGain(xyY_data, before_target_x, before_target_y, target_lumi_high, delta_x, delta_y, delta_Y, gain_index_counter, before_gain_r, before_gain_g, before_gain_b);

                            // Each gain step uses up one unit of the gain debug budget and one
                            // unit of the global step limit.
                            this.gain_debug_roop--;
                            this.count_adjust_number++;
                        }
                        else if (is_bias_ok == 0)//BIAS調整が実施済みの時に終了する
                        {
                            // Gain was accepted while bias was already accepted. The run completes
                            // once the gain debug budget is at 1 or below.
                            if (gain_debug_roop <= 1)
                            {
                                is_state_loop = this.set_color_adjust_complete_pvm_lmd();
                            }
                        }//正解なら終わり
                        else
                        {
                            // Gain was accepted but bias is not, so the run returns to the bias
                            // phase.
                            this.white_balance_state = LMD_PVM_AUTO_White_BALANCE_STATE.READY_BIAS;
                        }//調整いったん終わり
                        break;
                }
            }

            // Runs on the UI thread once the loop has ended.
            this.Invoke(new MethodInvoker(cancelButttonUnenabled)); //キャンセルボタンしたイネーブル処理
            // The internal signal is switched off whatever the outcome was.
            setInternalSignalOffLmdPvm();

            // Only DONE shows the finish message. ERROR and COUNT_OVER go to the error report, and
            // any other state shows nothing.
            if (LMD_PVM_AUTO_White_BALANCE_STATE.DONE == this.white_balance_state)
            {
                MessageBox.Show(Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH, Resources.AUTO_WB_PROCESS_FORM_TITLE);
            }
            else if (LMD_PVM_AUTO_White_BALANCE_STATE.ERROR == this.white_balance_state||
                     LMD_PVM_AUTO_White_BALANCE_STATE.COUNT_OVER == this.white_balance_state)
            {
                error_finish_lmd_pvm_adjustment(xyY_data);
            }

            // Invoke throws if the form's handle is gone. The exception is only written to the
            // console.
            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));//本フォームも閉じる

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }//非同期処理用スレットメソッド


        /// <summary>
        /// The score is the Euclidean distance of the xy error and the weighted luminance error.
        /// Luminance counts only when contrast adjustment is on or connected_monitor is CONNECTED_LMD. For
        /// example, deltas of 0.003 and 0.004 with no luminance term give 0.005.
        /// </summary>
        private void calc_current_threshold_compare_value(float delta_x, float delta_y, float delta_Y,double contrast_factor )
        {
            // The luminance term stays zero unless the condition below holds, so the score then
            // depends on chromaticity only.
            float delta_luminance = 0.0f;
            double local_factor = 0.0;

            if (global_status.target_value_setting.is_adjust_contrast_pvm_lmd ||
                global_status.connected_monitor == CONNECTED_LMD)//輝度調整が設定されている場合は輝度調整
                    {
                        delta_luminance = delta_Y;
                        local_factor = contrast_factor;
                    }

            // With luminance counted, for example dx 0.003, dy 0.004, dY 2 percent and factor
            // 0.001: sqrt(0.000009 + 0.000016 + 0.000004) is about 0.0054. delta_Y is in percent,
            // so the factor scales it down to chromaticity size.
            lmd_pvm_status.current.finish_reference_val = Math.Sqrt(Math.Pow(delta_x, 2) + Math.Pow(delta_y, 2) + Math.Pow(delta_luminance * local_factor, 2));
        }//最良 old値を採る

        /// <summary>
        /// Same formula, but the luminance term always counts and the score is returned instead of
        /// stored in current.
        /// </summary>
        private double calc_current_threshold_compare_value_Lmda(float delta_x, float delta_y, float delta_Y, double contrast_factor)
        {
            return  Math.Sqrt(Math.Pow(delta_x, 2) + Math.Pow(delta_y, 2) + Math.Pow(delta_Y * contrast_factor, 2));
        }//良否判定閾値計算

        /// <summary>
        /// Used by both READY states with the bias or gain level. It resets all three scores to
        /// 1.0, so a new phase does not compare against scores from the other phase, then waits for
        /// the signal to settle.
        /// </summary>
        private void internal_signal_change_lmd_pvm(int set_bias_colorw )
        {
            set_internal_signal_white_level(set_bias_colorw);
            lmd_pvm_status.old.finish_reference_val = 1.0;
            lmd_pvm_status.better_setting.finish_reference_val = 1.0;
            lmd_pvm_status.current.finish_reference_val = 1.0;
            System.Threading.Thread.Sleep(global_status.pvm_lmd_signal_change_wait_msec);            
        }//Bias GAIN 調整用内部信号設定＋遅延

        /// <summary>
        /// Always returns false, so the first gain reading always takes the path that writes gain
        /// data from the measurement.
        /// </summary>
        private bool first_setting_contast_value_lmd_pvm( CIExyY xyY_data )
        {
            return false;
        }

        /// <summary>
        /// Writes one step row of the gain log in the column order of writeDebugFileIndexGain. The
        /// row number advances only when the row is written.
        /// </summary>
        private int writeDebugFileProcessingDataLmdPvmGain(CIExyY xyY_data, int target_x, int target_y, float target_lumi_high, float delta_x, float delta_y, float delta_Y, int gain_index_counter, int before_gain_r, int before_gain_g, int before_gain_b)
        {
            if (true == global_status.is_debug_file_write)
            {
                global_status.matrix_writer.Write(gain_index_counter.ToString() + ",");
                global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                // Targets are converted back from the 10000 scale, for example 3127 to 0.3127.
                global_status.matrix_writer.Write((target_x / 10000.0f).ToString() + "," + (target_y / 10000.0f).ToString() + "," + target_lumi_high.ToString() + ",");
                global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                global_status.matrix_writer.Write(lmd_pvm_status.current.gain_r.ToString() + "," + lmd_pvm_status.current.gain_g.ToString() + "," + lmd_pvm_status.current.gain_b.ToString() + ",");
                // Logs the register change of this step. The double comma fills the blank column
                // that the header places before the scores.
                global_status.matrix_writer.Write((lmd_pvm_status.current.gain_r - before_gain_r).ToString() + "," + (lmd_pvm_status.current.gain_g - before_gain_g).ToString() + "," + (lmd_pvm_status.current.gain_b - before_gain_b).ToString() + ",,");
                global_status.matrix_writer.Write(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
                global_status.matrix_writer.WriteLine("");
                gain_index_counter++;
            }
            return gain_index_counter;
        }//ファイル出力(ゲイン)

        /// <summary>
        /// Header for the step rows, written once before the first gain step.
        /// </summary>
        private void writeDebugFileIndexGain()
        {
            if (true == global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("Gain setting log");
                global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain,,Threshold Current,Threshold old,Threshold better");
            }
        }//ファイル出力(ゲイン)

        /// <summary>
        /// Writes a start row on the first reading, or a Finish row when gain is accepted with the
        /// debug budget used up. Only the start row advances the row number.
        /// </summary>
        private int writeStartAndEndDebugFileLmdPvmGain(CIExyY xyY_data, int is_gain_ok, bool is_roop_first, int target_x, int target_y, float target_lumi_high, float delta_x, float delta_y, float delta_Y, int gain_index_counter)
        {
            //0はデータ書き込み　１は固定設定数値
            if (true == global_status.is_debug_file_write && true == is_roop_first)
            {
                global_status.matrix_writer.WriteLine("Gain Measure First");
                global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain,,Threshold Current,Threshold old,Threshold better");
                global_status.matrix_writer.Write(gain_index_counter.ToString() + ",");
                global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                global_status.matrix_writer.Write((target_x / 10000.0f).ToString() + "," + (target_y / 10000.0f).ToString() + "," + target_lumi_high.ToString() + ",");
                global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                global_status.matrix_writer.Write(lmd_pvm_status.current.gain_r.ToString() + "," + lmd_pvm_status.current.gain_g.ToString() + "," + lmd_pvm_status.current.gain_b.ToString() + ",");
                // Leaves the three delta columns and the blank column empty, because the first
                // reading has no previous step.
                global_status.matrix_writer.Write(",,,,");
                global_status.matrix_writer.WriteLine(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
                gain_index_counter++;
            }
            else if (true == global_status.is_debug_file_write && 0 == is_gain_ok && gain_debug_roop <= 0)
            {
                // The Finish row takes "Finish" in place of a row number and leaves the target and
                // register columns empty.
                global_status.matrix_writer.Write("Finish,");
                global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                global_status.matrix_writer.Write(",,,");
                global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                global_status.matrix_writer.Write(",,,,,,,");
                global_status.matrix_writer.WriteLine(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
            }
            return gain_index_counter;
        }//ファイル出力(ゲイン)

        /// <summary>
        /// Bias counterpart of the gain step row, with the low-light luminance target in the target
        /// Y column.
        /// </summary>
        private int writeDebugFileProcessingDataLmdPvmBias(CIExyY xyY_data, int target_x, int target_y, float target_lumi_low, float delta_x, float delta_y, float delta_Y, int bias_index_counter, int before_bias_r, int before_bias_g, int before_bias_b)
        {
            if (true == global_status.is_debug_file_write)
            {
                global_status.matrix_writer.Write(bias_index_counter.ToString() + ",");
                global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                global_status.matrix_writer.Write((target_x / 10000.0f).ToString() + "," + (target_y / 10000.0f).ToString() + "," + target_lumi_low.ToString() + ",");
                global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                global_status.matrix_writer.Write(lmd_pvm_status.current.bias_r.ToString() + "," + lmd_pvm_status.current.bias_g.ToString() + "," + lmd_pvm_status.current.bias_b.ToString() + ",");
                global_status.matrix_writer.Write((lmd_pvm_status.current.bias_r - before_bias_r).ToString() + "," + (lmd_pvm_status.current.bias_g - before_bias_g).ToString() + "," + (lmd_pvm_status.current.bias_b - before_bias_b).ToString() + ",,");
                global_status.matrix_writer.Write(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
                global_status.matrix_writer.WriteLine("");

                bias_index_counter++;
            }
            return bias_index_counter;
        }//ファイル出力(バイアス)

        /// <summary>
        /// Header for the bias step rows, written once before the first bias step.
        /// </summary>
        private void writeDebugFileIndexBias()
        {
            if (true == global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("Bias setting log");
                global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias,,Threshold Current,Threshold old,Threshold better");
            }
        }//ファイル出力(バイアス)

        /// <summary>
        /// Bias counterpart of the start and Finish rows. In the start row the target Y column
        /// stays empty.
        /// </summary>
        private int writeStartAndEndDebugFileLmdPvmBias(CIExyY xyY_data, int is_bias_ok, bool is_roop_first, int target_x, int target_y, float delta_x, float delta_y, float delta_Y, int bias_index_counter)
        {
            if (true == global_status.is_debug_file_write)
            {
                //0はデータ書き込み　１は固定設定数値
                if (true == is_roop_first)
                {
                    global_status.matrix_writer.WriteLine("Bias Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias,,Threshold Current,Threshold old,Threshold better");
                    global_status.matrix_writer.Write(bias_index_counter.ToString() + ",");
                    global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x / 10000.0f).ToString() + "," + (target_y / 10000.0f).ToString() + ",,");
                    global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                    global_status.matrix_writer.Write(lmd_pvm_status.current.bias_r.ToString() + "," + lmd_pvm_status.current.bias_g.ToString() + "," + lmd_pvm_status.current.bias_b.ToString() + ",");
                    global_status.matrix_writer.Write(",,,,");
                    global_status.matrix_writer.WriteLine(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
                    bias_index_counter++;
                }
                else if (0 == is_bias_ok && bias_debug_roop <= 0)
                {
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(xyY_data.x.ToString() + "," + xyY_data.y.ToString() + "," + xyY_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.Write(delta_x.ToString() + "," + delta_y.ToString() + "," + delta_Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,,,,,");
                    global_status.matrix_writer.WriteLine(lmd_pvm_status.current.finish_reference_val.ToString() + "," + lmd_pvm_status.old.finish_reference_val.ToString() + "," + lmd_pvm_status.better_setting.finish_reference_val.ToString() + ",");
                }
            }
            return bias_index_counter;
        }//ファイル出力(バイアス)

        /// <summary>
        /// Picks the bias x and y tolerances for the connected monitor. PVM uses its own values,
        /// and any other connection uses the LMD values.
        /// </summary>
        private int checkInSpecBiasPvmLmd(CIExyY xyY_data)
        {
            int state;
            if (global_status.connected_monitor == CONNECTED_PVM)
            {
                state = lmd_pvm_status.inSpecBias(xyY_data, global_status.pvm_accuracy_adjustment.bias_x, global_status.pvm_accuracy_adjustment.bias_y);
            }
            else
            {
                state = lmd_pvm_status.inSpecBias(xyY_data, global_status.lmd_accuracy_adjustment.bias_x, global_status.lmd_accuracy_adjustment.bias_y);
            }
            return state;
        }//自動調整精度の計算
    
        
    }
}
