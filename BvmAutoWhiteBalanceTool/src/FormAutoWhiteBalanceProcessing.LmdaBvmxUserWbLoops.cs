/*
 * Runs the closed measure-and-adjust loops that move a monitor's user white-balance gain (an Lmda
 * and a Bvmx variant) and its Bvmx bias toward the configured x, y and luminance targets. Each
 * loop first sends a start command while holding the shared network lock. It then repeatedly reads
 * the current settings, waits, takes a probe reading and, if the reading is valid, compares it
 * with the target. A correction matrix is built on the first step while the global flag for it is
 * unset. Each later step shifts an aim point by the remaining error, asks calc_setting_value for
 * settings that should reach that aim, range-checks them and sends them. The Lmda gain loop also
 * scores readings and falls back to a stored aim when progress stalls; count_adjust_number and the
 * debug counters gain_debug_roop and bias_debug_roop are shared with the rest of the form, and
 * with debug writing on each step is logged as CSV rows to matrix_writer.
 */
using MonitorNetwork;
using System;
using System.Threading;
using System.Windows.Forms;
using SysaRia;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing
    {
        // The Lmda gains when the gain matrix was built: the base of every gain guess of the run.
        private int matrix_r_user_wb_gain = 0;
        /// <summary>
        /// These are set only by the Lmda gain loop when it builds the matrix; the Bvmx gain loop
        /// declares locals with the same names and leaves these fields untouched.
        /// </summary>
        private int matrix_g_user_wb_gain = 0;
        private int matrix_b_user_wb_gain = 0;

        /// <summary>
        /// Lmda gain loop. After each valid reading either an adjustment step runs, or the loop
        /// ends through b_gain_roop_end. Most endings come from finish branches that guess gains
        /// from a stored aim, send them and mark gain in spec. Out-of-spec readings count toward
        /// gain_count_matrix, and non-improving or repeating scores count toward the loose and
        /// tight limits.
        /// </summary>
        private void autoWhiteBalanceUserWbGainLmda()
        {
            // Holds the latest probe reading. The finish branches overwrite its x4, y4 and Y with
            // the chosen aim, so any later use of the reading in the same pass sees that aim
            // instead of the measurement.
            CIExyY CIExyYData = new CIExyY();
            bool b_gain_roop_end = false;
            // Set from the in-spec test each pass, then cleared wherever another adjustment step
            // is wanted; when it is false, the adjustment branch near the end of the pass runs.
            bool b_gain_repeat = false;
            // Copy of this pass's in-spec result that survives later changes to b_gain_repeat; it
            // gates the loose counter and the stall checks.
            bool b_is_gain_matirx_make = false;
            // True until the first adjustment step is sent; the first pass writes the log header
            // and leaves the aim at the target.
            bool b_first_time = true;
            // Cleared by the best-aim finish branches, so the threshold and stall checks later in
            // this pass and in every later pass leave b_gain_repeat alone.
            bool b_x_y_continue_flag = true;
            // Aim point handed to the gain guess. It starts at the target and is shifted by each
            // remaining error, so a steady offset between aim and reading is absorbed over the
            // steps.
            int target_x10_nextMeasure = global_status.target_value_setting.target_x10;
            int target_y10_nextMeasure = global_status.target_value_setting.target_y10;
            float target_Lumi_Highlight_nextMeasure = global_status.target_value_setting.target_Lumi_Highlight;
            // Aim that produced the lowest score among in-spec readings; the best-aim finish
            // branches guess from it.
            int target_x10_min_distance = 0;
            int target_y10_min_distance = 0;
            float target_Lumi_Highlight_min_distance = 0.0f;
            // Aim in effect for the reading just taken, copied each pass before the aim moves; the
            // stall finish falls back to it.
            int target_x10_max_lumi = 0;
            int target_y10_max_lumi = 0;
            float target_Lumi_Highlight_max_lumi = 0.0f;
            // Current score from calc_current_threshold_compare_value_Lmda. It is recomputed only
            // for in-spec readings, so an out-of-spec pass keeps the previous score.
            double compare_value_x_y = 1.0;
            // Starts at 1.0, so if it is still above 0.9 when the out-of-spec limit is passed,
            // that also covers a run where no in-spec reading was ever scored.
            double compare_value_x_y_min_distance = 1.0;
            double compare_value_x_y_before = 0.0;
            // A score at or below this threshold counts as close enough; a score above it asks for
            // another step.
            double compare_roop_finish_threshold = global_status.lmda_finish_threshold_gain;
            double contrast_factor_lmda = global_status.lmda_contrast_factor_high;
            float measure_diff_x = 0.0f;
            float measure_diff_y = 0.0f;
            float measure_diff_Y = 0f;
            // Counts invalid probe readings. It is reset only when an adjustment step is sent, so
            // two bad readings since the last step raise probeReadWrongData.
            int x_bias_p_counter = 0;
            // Counts out-of-spec readings over the whole run. Past gain_count_matrix the loop
            // either finishes on the best aim or reports a probe error.
            int gain_counter = 0;
            // Counts in-spec passes whose score did not improve on the previous one. Past
            // lmda_threshold_loose the loop finishes on the best aim.
            int gain_loose_counter = 0;
            int measure_counter = 0;
            // Counts in-spec passes whose score exactly equals the previous one, while that
            // previous score was under the finish threshold. Past lmda_threshold_tight the stall
            // finish runs.
            int gain_tight_counter = 0;
            int gain_count_matrix = global_status.lmda_gain_bias_error_counter;
            int gain_threshold_loose_counter = global_status.lmda_threshold_loose;
            int gain_threshold_tight_counter = global_status.lmda_threshold_tight;

            // The gain-adjust start command goes out under the network lock before the first
            // reading.
            setStartLmdaUserWhiteBalanceAdjustGain();
            // Keeps running until b_gain_roop_end is set and gain_debug_roop has fallen below
            // zero; each adjustment step lowers gain_debug_roop by one.
            while (!b_gain_roop_end || gain_debug_roop >= 0)
            {
                // count_adjust_number grows with each adjustment step and is not reset here. Once
                // it passes lmda_error_roop_num, the error handler runs on the UI thread, and
                // Invoke blocks this thread until it returns.
                if (count_adjust_number > global_status.lmda_error_roop_num)
                {
                    this.Invoke(new MethodInvoker(settingLmdaErrorCounterOver));
                }
                // The gains held in currentSettingValue right after these calls are kept as the
                // before values; the log's delta columns subtract them from the newly guessed
                // gains.
                getUserWbGainData();
                getUserWbBiasData();
                int before_user_wb_gain_r = global_status.currentSettingValue.UserWbGainR;
                int before_user_wb_gain_g = global_status.currentSettingValue.UserWbGainG;
                int before_user_wb_gain_b = global_status.currentSettingValue.UserWbGainB;
                // Gives the display time to settle after the last send before the probe reads.
                Thread.Sleep(global_status.lmda_measure_wait_msec);
                CIExyYData = readMonitorColorTempGainData();
                // An invalid reading skips the rest of the pass and measures again. The second one
                // since the last step raises probeReadWrongData on the UI thread and restarts the
                // count.
                if (!checkCIExyYDataGain(CIExyYData))
                {
                    x_bias_p_counter++;
                    if (x_bias_p_counter == 2)
                    {
                        x_bias_p_counter = 0;
                        this.Invoke(new MethodInvoker(probeReadWrongData));
                    }
                    continue;
                }
                set_jeti_probe_sync_off();
                // The in-spec test uses the real target, not the shifted aim.
                b_gain_repeat = calc_setting_value.inSpecUserWbGainLmda(CIExyYData, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Highlight);
                // x4, y4 and the targets share a scale of 10000, so dividing gives the error in
                // plain chromaticity units, positive when the reading is above target. Example:
                // target 3127 and reading 3140 give 0.0013.
                measure_diff_x = -(float)(global_status.target_value_setting.target_x10 - CIExyYData.x4) / 10000.0f;
                measure_diff_y = -(float)(global_status.target_value_setting.target_y10 - CIExyYData.y4) / 10000.0f;
                // Luminance error as a percentage of the target: a target of 100 and a reading of
                // 95 give -5.
                measure_diff_Y = -(global_status.target_value_setting.target_Lumi_Highlight - CIExyYData.Y) / global_status.target_value_setting.target_Lumi_Highlight * 100f;
                // Records the aim that produced this reading before the aim is shifted later in
                // the pass.
                target_x10_max_lumi = target_x10_nextMeasure;
                target_y10_max_lumi = target_y10_nextMeasure;
                target_Lumi_Highlight_max_lumi = target_Lumi_Highlight_nextMeasure;
                // Keeps the previous pass's score so the improvement and stall checks can compare
                // against it.
                compare_value_x_y_before = compare_value_x_y;
                b_is_gain_matirx_make = b_gain_repeat;
                // Only in-spec readings are scored; the lowest score and its aim are kept for the
                // best-aim finish branches.
                if (b_gain_repeat)
                {
                    compare_value_x_y = calc_current_threshold_compare_value_Lmda(measure_diff_x, measure_diff_y, measure_diff_Y, contrast_factor_lmda);
                    if (compare_value_x_y_min_distance > compare_value_x_y)
                    {
                        compare_value_x_y_min_distance = compare_value_x_y;
                        target_x10_min_distance = target_x10_nextMeasure;
                        target_y10_min_distance = target_y10_nextMeasure;
                        target_Lumi_Highlight_min_distance = target_Lumi_Highlight_nextMeasure;
                    }
                }
                else
                {
                    gain_counter++;
                    // Too many out-of-spec readings over the run.
                    if (gain_counter > gain_count_matrix)
                    {
                        // No in-spec reading has scored 0.9 or lower, so the run is reported as a
                        // probe error instead of finishing.
                        if (compare_value_x_y_min_distance > 0.9)
                        {
                            this.Invoke(new MethodInvoker(probeReadWrongData));
                        }
                        else
                        {
                            // Finishes on the best-scoring aim. The guess is made from the matrix
                            // base gains and sent directly, and the reading is overwritten with
                            // that aim.
                            b_x_y_continue_flag = false;
                            b_gain_repeat = true;
                            calc_setting_value.guessNextGainUserWbLmda(target_x10_min_distance, target_y10_min_distance, target_Lumi_Highlight_min_distance, matrix_r_user_wb_gain, matrix_g_user_wb_gain, matrix_b_user_wb_gain);
                            // The guessed gains are read back from currentSettingValue and sent; a
                            // send error is passed to errorInvoke.
                            int result = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                            if (ErrorMsg.MNW_NO_ERROR != result)
                            {
                                errorInvoke(result);
                            }
                            target_x10_nextMeasure = target_x10_min_distance;
                            target_y10_nextMeasure = target_y10_min_distance;
                            target_Lumi_Highlight_nextMeasure = target_Lumi_Highlight_min_distance;
                            // Marks gain as in spec in the progress state; the loop then ends once
                            // gain_debug_roop is below zero.
                            calc_setting_value.progressUserWb.inSpecGain = true;
                            b_gain_roop_end = true;
                            CIExyYData.x4 = target_x10_nextMeasure;
                            CIExyYData.y4 = target_y10_nextMeasure;
                            CIExyYData.Y = target_Lumi_Highlight_nextMeasure;
                        }
                    }
                }
                // The score did not improve. An out-of-spec pass leaves the score equal to the
                // previous one, so it also enters this branch, but only in-spec passes add to the
                // loose counter.
                if (compare_value_x_y >= compare_value_x_y_before)
                {
                    if (b_is_gain_matirx_make)
                    {
                        gain_loose_counter++;
                    }
                    // Too many non-improving in-spec passes: finish on the best-scoring aim, with
                    // the same steps as the out-of-spec finish.
                    if (gain_loose_counter > gain_threshold_loose_counter)
                    {
                        b_x_y_continue_flag = false;
                        b_gain_repeat = true;
                        calc_setting_value.guessNextGainUserWbLmda(target_x10_min_distance, target_y10_min_distance, target_Lumi_Highlight_min_distance, matrix_r_user_wb_gain, matrix_g_user_wb_gain, matrix_b_user_wb_gain);
                        int result = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                        if (ErrorMsg.MNW_NO_ERROR != result)
                        {
                            errorInvoke(result);
                        }
                        target_x10_nextMeasure = target_x10_min_distance;
                        target_y10_nextMeasure = target_y10_min_distance;
                        target_Lumi_Highlight_nextMeasure = target_Lumi_Highlight_min_distance;
                        calc_setting_value.progressUserWb.inSpecGain = true;
                        b_gain_roop_end = true;
                        CIExyYData.x4 = target_x10_nextMeasure;
                        CIExyYData.y4 = target_y10_nextMeasure;
                        CIExyYData.Y = target_Lumi_Highlight_nextMeasure;
                    }
                }
                if (b_x_y_continue_flag)
                {
                    // Above the finish threshold means not yet close enough, so another step is
                    // requested.
                    if (compare_value_x_y > compare_roop_finish_threshold)
                    {
                        b_gain_repeat = false;
                    }
                }
                // Stall checks, run from the second pass on, only once the matrix exists and no
                // best-aim finish has run. They judge only in-spec readings whose previous score
                // was already under the threshold.
                if ((global_status.is_gain_matirx_make && !b_first_time) && b_x_y_continue_flag)
                {
                    // Cleared when the score has risen back above the threshold, has got worse, or
                    // has repeated too often. Example with threshold 0.05 and previous score 0.03:
                    // a current score of 0.03 adds one to the tight counter, while 0.04 or 0.06
                    // clears the check at once.
                    bool b_y_value_check = true;
                    if (b_is_gain_matirx_make && (compare_value_x_y_before < compare_roop_finish_threshold))
                    {
                        if (!b_gain_repeat)
                        {
                            b_y_value_check = false;
                        }
                        else
                        {
                            if (compare_value_x_y > compare_value_x_y_before)
                            {
                                b_y_value_check = false;
                            }
                            else if (compare_value_x_y == compare_value_x_y_before)
                            {
                                gain_tight_counter++;
                                if (gain_tight_counter > gain_threshold_tight_counter)
                                {
                                    b_y_value_check = false;
                                }
                            }
                        }
                    }
                    // Stall finish, only when gain_debug_roop is zero or below. It guesses from
                    // the aim used for this reading rather than the best one, sends the result and
                    // ends the loop.
                    if (!b_y_value_check && gain_debug_roop <= 0)
                    {
                        b_gain_repeat = true;
                        calc_setting_value.guessNextGainUserWbLmda(target_x10_max_lumi, target_y10_max_lumi, target_Lumi_Highlight_max_lumi, matrix_r_user_wb_gain, matrix_g_user_wb_gain, matrix_b_user_wb_gain);
                        int result = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                        if (ErrorMsg.MNW_NO_ERROR != result)
                        {
                            errorInvoke(result);
                        }
                        calc_setting_value.progressUserWb.inSpecGain = true;
                        b_gain_roop_end = true;
                        target_x10_nextMeasure = target_x10_max_lumi;
                        target_y10_nextMeasure = target_y10_max_lumi;
                        target_Lumi_Highlight_nextMeasure = target_Lumi_Highlight_max_lumi;
                        CIExyYData.x4 = target_x10_nextMeasure;
                        CIExyYData.y4 = target_y10_nextMeasure;
                        CIExyYData.Y = target_Lumi_Highlight_nextMeasure;
                    }
                    else
                    {
                        // No stall was found, so another adjustment step is forced. From the
                        // second pass on, every pass that reaches this point adjusts again.
                        b_gain_repeat = false;
                    }
                }
                // The first pass writes the section title, the column header and the starting
                // reading; the last three values on this row are the bias settings read at the
                // start of the pass.
                if (global_status.is_debug_file_write && b_first_time)
                {
                    global_status.matrix_writer.WriteLine("Gain Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                    global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                    global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + "," + global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString());
                    measure_counter++;
                }
                else if (global_status.is_debug_file_write && b_gain_roop_end && gain_debug_roop <= 0)
                {
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.WriteLine(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                }
                // Adjustment step. It runs when another step is wanted, when the matrix does not
                // exist yet, or while the debug counter is still zero or above.
                if ((!b_gain_repeat || !global_status.is_gain_matirx_make) || gain_debug_roop >= 0)
                {
                    if (!global_status.is_gain_matirx_make)
                    {
                        // Building the matrix replaces CIExyYData with the reading it returns, and
                        // that reading drives the aim update below. The gains at build time become
                        // the base that every later guess of the run is computed from.
                        makeGainCalcMatrixLMDA(out CIExyYData);
                        // The flag lives on global_status, so the matrix is shared with the Bvmx
                        // gain loop, and neither loop rebuilds it while the flag stays set.
                        global_status.is_gain_matirx_make = true;
                        matrix_r_user_wb_gain = global_status.currentSettingValue.UserWbGainR;
                        matrix_g_user_wb_gain = global_status.currentSettingValue.UserWbGainG;
                        matrix_b_user_wb_gain = global_status.currentSettingValue.UserWbGainB;
                    }
                    // From the second step on, the aim moves by the remaining error. With target
                    // 3127, aim 3127 and reading 3140, the aim becomes 3114; a next reading of
                    // 3130 moves it to 3111.
                    if (!b_first_time)
                    {
                        target_x10_nextMeasure += global_status.target_value_setting.target_x10 - (int)CIExyYData.x4;
                        target_y10_nextMeasure += global_status.target_value_setting.target_y10 - (int)CIExyYData.y4;
                        target_Lumi_Highlight_nextMeasure += global_status.target_value_setting.target_Lumi_Highlight - CIExyYData.Y;
                    }
                    else
                    {
                        // On the first step the aim stays at the target and only the debug index
                        // row is written.
                        writeDebugFileIndexGain();
                    }
                    // The guess works from the aim and from the base gains stored when the matrix
                    // was built; the gains it produces are then read from currentSettingValue.
                    calc_setting_value.guessNextGainUserWbLmda(target_x10_nextMeasure, target_y10_nextMeasure, target_Lumi_Highlight_nextMeasure, matrix_r_user_wb_gain, matrix_g_user_wb_gain, matrix_b_user_wb_gain);
                    int result2 = checkUserWBGainSettingVauleLmda(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // The result is tested against the R_G_B_MAX_OR_MIN mask; the per-channel
                    // masks are used only to label the log line.
                    if ((result2 & (int)ALL_SETTING_VALUE_SPEC_NG.R_G_B_MAX_OR_MIN) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                            global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                            global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                            global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - before_user_wb_gain_r).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - before_user_wb_gain_g).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - before_user_wb_gain_b).ToString());
                            global_status.matrix_writer.WriteLine("");
                            if ((result2 & (int)ALL_SETTING_VALUE_SPEC_NG.R_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((result2 & (int)ALL_SETTING_VALUE_SPEC_NG.G_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((result2 & (int)ALL_SETTING_VALUE_SPEC_NG.B_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            measure_counter++;
                        }
                        // An out-of-range guess lowers the debug counter an extra time and shows
                        // the setting-value error on the UI thread; the send below then runs as
                        // usual.
                        gain_debug_roop--;
                        this.Invoke(new MethodInvoker(settingValueErrorUserWBGainLmda));
                    }
                    int result3 = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    if (ErrorMsg.MNW_NO_ERROR != result3)
                    {
                        errorInvoke(result3);
                    }
                    // Short fixed pause after the send; the next pass still waits
                    // lmda_measure_wait_msec before measuring.
                    Thread.Sleep(100);
                    // Every gain step clears the bias in-spec flag in the progress state.
                    calc_setting_value.progressUserWb.inSpecBias = false;
                    // Resets the invalid-reading count, so probeReadWrongData needs two bad
                    // readings after this step.
                    x_bias_p_counter = 0;
                    b_first_time = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                        global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                        global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                        global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                        global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - before_user_wb_gain_r).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - before_user_wb_gain_g).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - before_user_wb_gain_b).ToString());
                        // Two empty columns, then the current, previous and best scores, to follow
                        // the stop rules in the log.
                        global_status.matrix_writer.Write(",," + compare_value_x_y.ToString() + "," + compare_value_x_y_before.ToString() + "," + compare_value_x_y_min_distance.ToString());
                        global_status.matrix_writer.WriteLine("");
                        measure_counter++;
                    }
                    gain_debug_roop--;
                    count_adjust_number++;
                }
                else if (b_gain_repeat)
                {
                    calc_setting_value.progressUserWb.inSpecGain = true;
                    b_gain_roop_end = true;
                }
            }
        }

        /// <summary>
        /// Sends the Lmda gain-adjust start command while holding the shared network lock, so other
        /// code entering the same lock waits. The flag follows the lock and is cleared in finally
        /// even if the send throws.
        /// </summary>
        private void setStartLmdaUserWhiteBalanceAdjustGain()
        {
            //通信の送信終了を待機
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != result)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                //通信の使用許可を解除
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// Bvmx bias loop. It runs the same measure, aim-shift, guess and send cycle as the gain
        /// loops, but on the UserWbBias values against the low-light luminance target. It has no
        /// scoring and ends when the in-spec test passes and bias_debug_roop is below zero.
        /// </summary>
        private void autoWhiteBalanceUserWbBiasBvmx()
        {
            CIExyY CIExyYData = new CIExyY();
            // Copy of the first valid reading of this call, passed to every bias guess as a fixed
            // reference.
            CIExyY measure_target_x_y_Data = new CIExyY();
            // The start command and the signal-change wait come before the luminance read below.
            set_user_wb_bias_start_settingBvmx();
            bool b_bias_roop_end = false;
            bool b_first_time = true;
            int measure_counter = 0;

            // Runs once while is_get_bias_lumi_done is unset. Without Y adjustment, or with the
            // probe named by MAIN_FORM_PROBE_i1_PRO_PRO2, the low-light target is replaced by the
            // luminance measured now. The flag is set either way.
            if (!is_get_bias_lumi_done)
            {
                if (!global_status.target_value_setting.is_y_adjustment_bvmx|| global_status.select_probe.Equals(BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_PROBE_i1_PRO_PRO2))
                {
                    CIExyYData = readColorTempData();
                    global_status.target_value_setting.target_Lumi_Lowlight = CIExyYData.Y;
                }
                is_get_bias_lumi_done = true;
            }
            // The aim starts at the target, after the low-light target may have been replaced
            // above.
            int  target_x10_nextMeasure = global_status.target_value_setting.target_x10;
            int target_y10_nextMeasure = global_status.target_value_setting.target_y10;
            float target_Lumi_Lowlight_nextMeasure = global_status.target_value_setting.target_Lumi_Lowlight;
            // Counts invalid readings since the last sent step.
            int x_bias_p_counter = 0;
            // Keeps running until the in-spec test passes and bias_debug_roop is below zero; each
            // step lowers bias_debug_roop by one.
            while (!b_bias_roop_end || bias_debug_roop >= 0)
            {
                // Past bvmx_error_loop_num steps, the error handler runs on the UI thread,
                // blocking this thread until it returns.
                if (count_adjust_number > global_status.bvmx_error_loop_num)
                {
                    this.Invoke(new MethodInvoker(settingBvmxErrorCounterOver));
                }
                getUserWbBiasData();

                // Declared inside the loop, unlike in the gain loops, so each pass starts them at
                // zero.
                float measure_diff_x = 0.0f;
                float measure_diff_y = 0.0f;
                float measure_diff_Y = 0.0f;
                // Snapshot of the bias values before this pass's guess, for the log's delta
                // columns.
                int before_user_wb_bias_r = global_status.currentSettingValue.UserWbBiasR;
                int before_user_wb_bias_g = global_status.currentSettingValue.UserWbBiasG;
                int before_user_wb_bias_b = global_status.currentSettingValue.UserWbBiasB;
                Thread.Sleep(global_status.bvmx_measure_wait_msec);
                CIExyYData = readMonitorColorTempBiasData();
                // An invalid reading measures again; the second one since the last step raises
                // probeReadWrongData.
                if (!checkCIExyYDataBias(CIExyYData))
                {
                    x_bias_p_counter++;
                    if (x_bias_p_counter == 2)
                    {
                        x_bias_p_counter = 0;
                        this.Invoke(new MethodInvoker(probeReadWrongData));
                    }
                    continue;
                }
                // Here the in-spec result alone decides the end of the loop.
                b_bias_roop_end = calc_setting_value.inSpecUserWbBiasBvmx(CIExyYData, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Lowlight);
                measure_diff_x = -(float)(global_status.target_value_setting.target_x10 - CIExyYData.x4) / 10000.0f;
                measure_diff_y = -(float)(global_status.target_value_setting.target_y10 - CIExyYData.y4) / 10000.0f;
                float tmp_Lumi = CIExyYData.Y;
                // Percent error against the low-light target: a target of 0.5 and a reading of
                // 0.55 give 10.
                measure_diff_Y = -(global_status.target_value_setting.target_Lumi_Lowlight - tmp_Lumi) / global_status.target_value_setting.target_Lumi_Lowlight * 100f;
                // The first pass writes the section title, the column header and the starting
                // reading.
                if (global_status.is_debug_file_write && b_first_time)
                {
                    global_status.matrix_writer.WriteLine("Bias Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Bias,G Bias,B Bias,delta R Bias,delta G Bias,delta B Bias");
                    global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Lowlight_nextMeasure.ToString() + ",");
                    global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                    global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                    measure_counter++;
                }
                else if (global_status.is_debug_file_write && b_bias_roop_end && bias_debug_roop <= 0)
                {
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.WriteLine(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                    return;
                }
                // Adjustment step while not in spec or while the debug counter is still zero or
                // above.
                if (!b_bias_roop_end || bias_debug_roop >= 0)
                {
                    // The bias matrix is built from this valid reading, passed in, once while the
                    // global flag is unset.
                    if (!global_status.is_bias_matirx_make)
                    {
                        makeBiasCalcMatrixBVMX(CIExyYData);
                        global_status.is_bias_matirx_make = true;
                    }
                    // From the second step on, the aim moves by the remaining error: with target
                    // 0.5, aim 0.5 and reading 0.55, the aim becomes 0.45.
                    if (!b_first_time)
                    {
                        target_x10_nextMeasure += (global_status.target_value_setting.target_x10 - (int)CIExyYData.x4);
                        target_y10_nextMeasure += (global_status.target_value_setting.target_y10 - (int)CIExyYData.y4);
                        target_Lumi_Lowlight_nextMeasure += (global_status.target_value_setting.target_Lumi_Lowlight - tmp_Lumi);
                    }
                    else
                    {
                        // The first step stores the reading used as reference by every later guess
                        // in this call, then writes the debug index row.
                        measure_target_x_y_Data.x = CIExyYData.x;
                        measure_target_x_y_Data.y = CIExyYData.y;
                        measure_target_x_y_Data.Y = CIExyYData.Y;
                        writeDebugFileIndexBias();
                    }
                    // The bias guess uses the shifted aim and the first reading; the values sent
                    // next are read from currentSettingValue.
                    calc_setting_value.guessNextBiasUserWbBvmx(target_x10_nextMeasure, target_y10_nextMeasure, target_Lumi_Lowlight_nextMeasure, measure_target_x_y_Data);
                    int ret = checkUserWBBiasSettingVauleBvmx(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                    // If any channel is out of range, this is logged, the debug counter is lowered
                    // and the error is shown, but the send below still runs.
                    if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.R_G_B_MAX_OR_MIN) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                            global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                            global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Lowlight_nextMeasure.ToString() + ",");
                            global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_user_wb_bias_r).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_user_wb_bias_g).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_user_wb_bias_b).ToString());
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.R_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.G_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.B_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            measure_counter++;
                        }
                        bias_debug_roop--;
                        this.Invoke(new MethodInvoker(settingValueErrorUserWBBiasBvmx));
                    }
                    // Bias is sent through sendMonitorBiasVaule, which picks the Bvmx command.
                    int result = sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);
                    if (ErrorMsg.MNW_NO_ERROR != result)
                    {
                        errorInvoke(result);
                    }
                    // Resets the invalid-reading count after a sent step.
                    x_bias_p_counter = 0;
                    b_first_time = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write(measure_counter.ToString() + ",");
                        global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                        global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Lowlight_nextMeasure.ToString() + ",");
                        global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString() + ",");
                        global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbBiasR - before_user_wb_bias_r).ToString() + "," + (global_status.currentSettingValue.UserWbBiasG - before_user_wb_bias_g).ToString() + "," + (global_status.currentSettingValue.UserWbBiasB - before_user_wb_bias_b).ToString());
                        global_status.matrix_writer.WriteLine("");
                        measure_counter++;
                    }
                    bias_debug_roop--;
                    count_adjust_number++;
                    // A longer fixed pause than in the gain loops, before the next pass's own
                    // bvmx_measure_wait_msec wait.
                    Thread.Sleep(300);
                }
            }
        }

        /// <summary>
        /// Sends the Bvmx bias-adjust start command under the network lock. It then waits
        /// SIGNAL_CHANGE_WAIT_TIME after releasing the lock, so the display settles before the
        /// first reading.
        /// </summary>
        private void set_user_wb_bias_start_settingBvmx()
        {
            //通信の送信終了を待機
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execAutoColorTemperatureAdjustBiasSettingBvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != result)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                //通信の使用許可を解除
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);
        }

        /// <summary>
        /// Bvmx gain loop, shaped like the bias loop. It ends when the in-spec test passes and
        /// gain_debug_roop is below zero, with no scoring. Measured luminance is scaled for the
        /// d-cine preset before the error and the aim are computed.
        /// </summary>
        private void autoWhiteBalanceUserWbGainBvmx()
        {
            CIExyY CIExyYData = new CIExyY();
            bool b_gain_roop_end = false;
            bool b_first_time = true;
            // Row number for the debug log.
            int counter = 0;
            int target_x10_nextMeasure = global_status.target_value_setting.target_x10;
            int target_y10_nextMeasure = global_status.target_value_setting.target_y10;
            float target_Lumi_Highlight_nextMeasure = global_status.target_value_setting.target_Lumi_Highlight;
            float measure_diff_x = 0.0f;
            float measure_diff_y = 0.0f;
            float measure_diff_Y = 0.0f;
            int x_bias_p_counter = 0;
            setStartBvmxUserWhiteBalanceAdjustGain();
            // These locals hide the fields of the same names. They hold 0 until the matrix is
            // built inside this call, and their values are what the guess below receives as base
            // gains.
            int matrix_r_user_wb_gain = 0;
            int matrix_g_user_wb_gain = 0;
            int matrix_b_user_wb_gain = 0;
            while (!b_gain_roop_end || gain_debug_roop >= 0)
            {
                if (count_adjust_number > global_status.bvmx_error_loop_num)
                {
                    this.Invoke(new MethodInvoker(settingBvmxErrorCounterOver));
                }
                getUserWbGainData();
                getUserWbBiasData();
                int before_user_wb_gain_r = global_status.currentSettingValue.UserWbGainR;
                int before_user_wb_gain_g = global_status.currentSettingValue.UserWbGainG;
                int before_user_wb_gain_b = global_status.currentSettingValue.UserWbGainB;
                // Gives the display time to settle after the last send before the probe reads.
                Thread.Sleep(global_status.bvmx_measure_wait_msec);
                CIExyYData = readMonitorColorTempGainData();
                // An invalid reading measures again; the second one since the last step raises
                // probeReadWrongData.
                if (!checkCIExyYDataGain(CIExyYData))
                {
                    x_bias_p_counter++;
                    if (x_bias_p_counter == 2)
                    {
                        x_bias_p_counter = 0;
                        this.Invoke(new MethodInvoker(probeReadWrongData));
                    }
                    continue;
                }
                set_jeti_probe_sync_off();
                measure_diff_x = -(float)(global_status.target_value_setting.target_x10 - (int)CIExyYData.x4) / 10000.0f;
                measure_diff_y = -(float)(global_status.target_value_setting.target_y10 - (int)CIExyYData.y4) / 10000.0f;
                float tmp_Lumi = CIExyYData.Y;
                // With the d-cine picture preset, the measured luminance is scaled to 48 percent
                // before the error and the aim shift: 100 becomes 48. The in-spec test below still
                // gets the unscaled reading.
                if(global_status.select_monitor_setting.is_picture_preset_d_cine) tmp_Lumi=tmp_Lumi * 48.0f / 100.0f;
                measure_diff_Y = -(global_status.target_value_setting.target_Lumi_Highlight - tmp_Lumi) / global_status.target_value_setting.target_Lumi_Highlight * 100f;
                // The in-spec result alone decides the end of the loop.
                b_gain_roop_end = calc_setting_value.inSpecUserWbGainBvmx(CIExyYData, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Highlight);
                if (global_status.is_debug_file_write && b_first_time)
                {
                    global_status.matrix_writer.WriteLine("Gain Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer.Write(counter.ToString() + ",");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                    global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                    global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() +",,,,"+ global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString());
                    counter++;
                }
                else if (global_status.is_debug_file_write && b_gain_roop_end && gain_debug_roop <= 0)
                {
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.WriteLine(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                    return;
                }
                // Adjustment step while not in spec or while the debug counter is still zero or
                // above.
                if (!b_gain_roop_end || gain_debug_roop >= 0)
                {
                    if (!global_status.is_gain_matirx_make)
                    {
                        // As in the Lmda loop, the build replaces the reading with the one it
                        // returns, and the gains at this point become the base for every guess in
                        // this call.
                        makeGainCalcMatrixBVMX(out CIExyYData);
                        global_status.is_gain_matirx_make = true;
                        matrix_r_user_wb_gain = global_status.currentSettingValue.UserWbGainR;
                        matrix_g_user_wb_gain = global_status.currentSettingValue.UserWbGainG;
                        matrix_b_user_wb_gain = global_status.currentSettingValue.UserWbGainB;
                    }
                    if (!b_first_time)
                    {
                        // From the second step on, the aim moves by the remaining error, with
                        // luminance taken from the possibly scaled reading.
                        target_x10_nextMeasure += (global_status.target_value_setting.target_x10 - (int)CIExyYData.x4);
                        target_y10_nextMeasure += (global_status.target_value_setting.target_y10 - (int)CIExyYData.y4);
                        target_Lumi_Highlight_nextMeasure += (global_status.target_value_setting.target_Lumi_Highlight - tmp_Lumi);
                    }
                    else
                    {
                        writeDebugFileIndexGain();
                    }
                    // The guess uses the shifted aim and the local base gains; the gains sent next
                    // are read from currentSettingValue.
                    calc_setting_value.guessNextGainUserWbBvmx(target_x10_nextMeasure, target_y10_nextMeasure, target_Lumi_Highlight_nextMeasure, matrix_r_user_wb_gain, matrix_g_user_wb_gain, matrix_b_user_wb_gain);
                    int ret = checkUserWBGainSettingVauleBvmx(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // If any channel is out of range, this is logged, the debug counter is lowered
                    // and the error is shown, but the send below still runs.
                    if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.R_G_B_MAX_OR_MIN) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(counter.ToString() + ",");
                            global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                            global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                            global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - before_user_wb_gain_r).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - before_user_wb_gain_g).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - before_user_wb_gain_b).ToString());
                            global_status.matrix_writer.WriteLine("");
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.R_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("R Value NG,");
                            }
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.G_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("G Value NG,");
                            }
                            if ((ret & (int)ALL_SETTING_VALUE_SPEC_NG.B_VALUE_MAX_OR_MIN) != 0)
                            {
                                global_status.matrix_writer.Write("B Value NG,");
                            }
                            global_status.matrix_writer.WriteLine("");
                            counter++;
                        }
                        gain_debug_roop--;
                        this.Invoke(new MethodInvoker(settingValueErrorUserWBGainBvmx));
                    }
                    int result = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    if (ErrorMsg.MNW_NO_ERROR != result)
                    {
                        errorInvoke(result);
                    }
                    // Short fixed pause after the send, before the next pass's own wait.
                    Thread.Sleep(100);
                    x_bias_p_counter = 0;
                    b_first_time = false;
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.Write(counter.ToString() + ",");
                        global_status.matrix_writer.Write(CIExyYData.x.ToString() + "," + CIExyYData.y.ToString() + "," + CIExyYData.Y.ToString() + ",");
                        global_status.matrix_writer.Write((target_x10_nextMeasure / 10000f).ToString() + "," + (target_y10_nextMeasure / 10000f).ToString() + "," + target_Lumi_Highlight_nextMeasure.ToString() + ",");
                        global_status.matrix_writer.Write(measure_diff_x.ToString() + "," + measure_diff_y.ToString() + "," + measure_diff_Y.ToString() + ",");
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                        global_status.matrix_writer.WriteLine((global_status.currentSettingValue.UserWbGainR - before_user_wb_gain_r).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - before_user_wb_gain_g).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - before_user_wb_gain_b).ToString());
                        counter++;
                    }
                    gain_debug_roop--;
                    count_adjust_number++;
                }
            }
        }

        /// <summary>
        /// Sends the Bvmx gain-adjust start command while holding the shared network lock. The flag
        /// follows the lock and is cleared in finally even if the send throws.
        /// </summary>
        private void setStartBvmxUserWhiteBalanceAdjustGain()
        {
            //通信の送信終了を待機
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int result = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != result)
                {
                    errorInvoke(result);
                }
            }
            finally
            {
                //通信の使用許可を解除
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }
    }
}
