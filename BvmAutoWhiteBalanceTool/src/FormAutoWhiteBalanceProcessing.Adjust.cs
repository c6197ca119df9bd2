/*
 * Drives closed-loop user white-balance gain adjustment for two monitor families, plus helpers
 * that write gain or bias values to the connected monitor and build a gain matrix. Each adjustment
 * method first sends a model-specific start command. It then repeats a cycle: read the current
 * gains and biases, wait, measure with the probe, compute the x, y and luminance errors against
 * the target, and test them against the spec. If a correction is needed, it predicts new R/G/B
 * gains with calc_setting_value and writes them back through sendMonitorGainVaule. The gain matrix
 * is built once, on the first pass that needs a correction, and the shared flag
 * is_gain_matirx_make records that. Every network command holds global_status.sync_object_network,
 * and is_sync_object_network_locked mirrors that lock, while optional CSV-style debug rows go to
 * matrix_writer and matrix_data_writer.
 */
namespace BvmAutoWhiteBalanceTool
{
    using System.Threading;
    using System.Windows.Forms;
    using SysaRia;
    using MonitorNetwork;

    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        #region "WB調整関連。VMS:本線、BVM:マスモニ、という前提。桁が多いので、#regionで折り畳む表示にしています。"

        #region PVMXXX00


        /// <summary>
        /// ユーザWBゲイン調整(PVMXXX00)
        /// </summary>
        private void autoWhiteBalanceUserWbGainPvmxxx00()
        {
            // f_data holds the latest probe reading. It is replaced by a fresh measurement at the
            // top of each pass, or by the out value of the matrix build.
            CIExyY f_data = new CIExyY();
            // in_spec is recomputed on every valid pass and, together with gain_debug_roop,
            // decides whether the loop continues.
            bool in_spec = false;
            // bfirst stays true until the first gain write, so the first pass logs the header and
            // skips the target correction.
            bool bfirst = true;

            // 初期状態で、できるだけでよいから一度は１つ以上条件変更せよ(0)
            int target_x10 = global_status.target_value_setting.target_x10;
            // target_x10, target_y10 and target_highlight start at the configured targets. From
            // the second write on, each pass shifts them by the measured error, so the prediction
            // aims past the target by the accumulated offset.
            int target_y10 = global_status.target_value_setting.target_y10;
            float target_highlight = global_status.target_value_setting.target_Lumi_Highlight;
            // sdx, sdy and sdlumi only feed the debug log. They are not passed to the prediction.
            float sdx = 0;
            float sdy = 0;
            float sdlumi = 0;
            // wb_error_counter counts invalid probe readings. It is reset after two failures and
            // on every pass that reaches the gain write.
            int wb_error_counter = 0;

            // Add featuring 2021/04/06 以下の数行を追加
            int wb_adjust_number = 0;

            // Add featuring 2021/04/06 以下の数行を追加
            int r_adjust_start = 0;
            // The three start gains are captured right after the matrix build and passed unchanged
            // to every prediction. If is_gain_matirx_make is already set when this method starts,
            // they keep their initial value of 0.
            int g_adjust_start = 0;
            int b_adjust_start = 0;

            // The model-specific start command is sent once, under the network lock, before any
            // measurement.
            setStartPvmxxx00UserWhiteBalanceAdjustGain();
            // The loop runs while the reading is out of spec or gain_debug_roop is still 0 or
            // more. A non-negative gain_debug_roop therefore forces extra passes even after the
            // spec is met, and each gain write decrements it at least once.
            while ((!in_spec) || (gain_debug_roop >= 0))
            {
                // countが上限値を超えたら上限超過処理を呼ぶ
                if (count_adjust_number > global_status.pvmxxx00_error_loop_num)
                {
                    // Invoke runs the over-limit handler on the form's thread and waits for it.
                    // The loop does not exit here, and the check repeats on every later pass while
                    // count_adjust_number stays above the limit.
                    this.Invoke(new MethodInvoker(settingPvmxxx00ErrorCounterOver));
                }

                // モニタからゲインを読み出す
                getUserWbGainData();
                // モニタからバイアスを読み出す
                getUserWbBiasData();

                // 保存
                int nowUserWbGainR = global_status.currentSettingValue.UserWbGainR;
                // The gains read back from the monitor are kept so the log rows can show how far
                // the prediction moved each channel in this pass.
                int nowUserWbGainG = global_status.currentSettingValue.UserWbGainG;
                int nowUserWbGainB = global_status.currentSettingValue.UserWbGainB;

                // The per-model wait comes before measuring, so the probe reads the panel after
                // the previous write has had time to take effect.
                Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);

                // モニタの色温度を読み出す
                f_data = readMonitorColorTempGainData();

                // Probe異常読み出し時は、再度行う
                if (!checkCIExyYDataGain(f_data))
                {
                    // An invalid reading skips the rest of the pass, so no prediction or write
                    // happens and count_adjust_number and gain_debug_roop stay unchanged.
                    wb_error_counter++;
                    // Example: the first bad reading sets the counter to 1 and retries. The second
                    // reaches 2, calls probeReadWrongData on the form's thread and resets the
                    // counter to 0, so the handler fires on every second failure.
                    if (wb_error_counter >= 2)
                    {
                        // コールバックで 異常データが何回かきているので、再度読み出し
                        wb_error_counter = 0;
                        this.Invoke(new MethodInvoker(probeReadWrongData));     // 強制で指示する
                    }
                    continue;   // Probe異常読み出しは、ループ先頭へ戻る
                }

                // 目標値との差分を計算
                set_jeti_probe_sync_off();

                // x4 and target_x10 use the same scale of 10000 per unit of x, so the difference
                // is divided back. For example, target 3127 and reading 3140 give sdx = 0.0013,
                // which is positive when the reading is above the target.
                sdx = -(float)(global_status.target_value_setting.target_x10 - f_data.x4) / 10000.0f;
                sdy = -(float)(global_status.target_value_setting.target_y10 - f_data.y4) / 10000.0f;

                // 2020/08/12 Y値を変更
                float domi_overwrite = f_data.Y;
                // For the d_cine preset the measured Y is scaled to 48 percent before it is
                // compared with the highlight target. The same scaled value is used in the
                // luminance target correction below.
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    domi_overwrite = (domi_overwrite * 48.0f) / 100.0f;
                }

                // sdlumi is the luminance error as a percent of the target: target 100 and a
                // scaled reading of 95 give -(100 - 95) / 100 * 100 = -5. Because this is float
                // division, a target of 0 gives an infinite or NaN value rather than an exception.
                sdlumi = -(global_status.target_value_setting.target_Lumi_Highlight - domi_overwrite) / (float)global_status.target_value_setting.target_Lumi_Highlight * 100;

                // 規格値内かチェックする
                // 輝度と色度が規格値内か判定
                in_spec = calc_setting_value.inSpecUserWbGainPvmxxx00(f_data, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Highlight);

                // デバック表示
                if ((global_status.is_debug_file_write) && (bfirst))
                {
                    // The first pass writes the column header and one row. That row leaves the
                    // three delta columns empty and appends the three biases after them, past the
                    // end of the header.
                    global_status.matrix_writer.WriteLine("Gain Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer.Write(wb_adjust_number.ToString() + ",");
                    global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");
                    global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                    global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",,,," +
                        global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString()
                        );
                    wb_adjust_number++;
                }
                else if ((global_status.is_debug_file_write) && (in_spec) && (gain_debug_roop <= 0))
                {
                    // This branch is reached only with debug output on, after the first pass, once
                    // the reading is in spec and gain_debug_roop is 0 or below. It ends the loop
                    // even when gain_debug_roop is exactly 0, which the while condition alone
                    // would not do.
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.WriteLine(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                    break;
                }

                // Without debug output, an in-spec reading with gain_debug_roop below 0 skips this
                // block, and the while condition then ends the loop.
                if ((!in_spec) || (gain_debug_roop >= 0))
                {
                    // 最初は計算できないので、先にマトリックスを計算する
                    if (!global_status.is_gain_matirx_make)
                    {
                        // The build runs only while the shared flag is unset, on the first pass
                        // that needs a correction. f_data is an out argument, so afterwards it
                        // holds the builder's value rather than the reading tested above.
                        makeGainCalcMatrixPVMXXX00(out f_data);     // 内部で計測しているのでf_dataが変わる

                        // マトリックスを一度作成したら終わり
                        global_status.is_gain_matirx_make = true;
                        // 次回値を作るように更新
                        r_adjust_start = global_status.currentSettingValue.UserWbGainR;
                        g_adjust_start = global_status.currentSettingValue.UserWbGainG;
                        b_adjust_start = global_status.currentSettingValue.UserWbGainB;
                    }

                    // デバック表示のために次のデータは保持しておく。
                    if (!bfirst)
                    {
                        // From the second write on, each target is pushed by the current error,
                        // and the shifts add up across passes. For example, target 3127 with
                        // reading 3140 moves target_x10 by -13 to 3114. The configured target is
                        // always the reference, and f_data here may be the matrix build's value.
                        target_x10 += global_status.target_value_setting.target_x10 - f_data.x4;
                        target_y10 += global_status.target_value_setting.target_y10 - f_data.y4;
                        // The luminance shift uses domi_overwrite, so the d_cine scaling also
                        // applies here.
                        target_highlight += (global_status.target_value_setting.target_Lumi_Highlight - domi_overwrite);
                    }
                    else
                    {
                        // On the first write the targets stay at their configured values, and only
                        // the debug index header is written.
                        writeDebugFileIndexGain();
                    }

                    // The prediction takes the accumulated targets and start gains. The lines
                    // below read its result back from global_status.currentSettingValue.
                    calc_setting_value.guessNextGainUserWbPvmxxx00(target_x10, target_y10, target_highlight, r_adjust_start, g_adjust_start, b_adjust_start);

                    // 規格外(S:X)であればログだけ出力し、正常値で合わせるようにする
                    int error_code = checkUserWBGainSettingVaulePvmxxx00(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // Bits 0x1, 0x2 and 0x4 flag R, G and B. The mask 0xf also catches 0x8, which
                    // gets no label in the log. A flagged result is still sent to the monitor
                    // after the handler returns.
                    if ((error_code & 0xf) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            // This uses the same row layout as the normal row below, followed by a
                            // line naming the flagged channels.
                            global_status.matrix_writer.Write(wb_adjust_number.ToString() + ",");
                            global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                            global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");
                            global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - nowUserWbGainR).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - nowUserWbGainG).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - nowUserWbGainB).ToString());
                            global_status.matrix_writer.WriteLine("");
                            // エラー内容出力
                            if ((error_code & 0x1) != 0) global_status.matrix_writer.Write("R Value NG,");
                            if ((error_code & 0x2) != 0) global_status.matrix_writer.Write("G Value NG,");
                            if ((error_code & 0x4) != 0) global_status.matrix_writer.Write("B Value NG,");
                            global_status.matrix_writer.WriteLine("");
                            wb_adjust_number++;
                        }

                        // 計算上限ループ回数を減らす
                        gain_debug_roop--;

                        // On a flagged result, gain_debug_roop is decremented here and again after
                        // the write, so such a pass uses up two counts. The handler runs on the
                        // form's thread before the write.
                        this.Invoke(new MethodInvoker(settingValueErrorUserWBGainPvmxxx00));
                    }

                    // 計算後のデータを設定する。
                    int retSendMonitor = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // A failed write is reported through errorInvoke, but the pass continues and
                    // still counts as an adjustment.
                    if (retSendMonitor != GlobalStatus.OK_STATUS)
                    {
                        errorInvoke(retSendMonitor);
                    }
                    // This fixed 100 ms pause after the write comes on top of the per-model wait
                    // at the top of the next pass.
                    Thread.Sleep(100);
                    // Any pass that reaches this point clears the invalid-reading counter, so the
                    // two-failure rule counts only failures since the last write attempt.
                    wb_error_counter = 0;

                    // From now on the first-pass header branch is skipped and the finish branch
                    // can be reached.
                    bfirst = false;

                    if (global_status.is_debug_file_write)
                    {
                        // In the normal row, each delta column is the predicted gain minus the
                        // gain read at the start of this pass. For example, 512 read and 530
                        // predicted give 18.
                        global_status.matrix_writer.Write(wb_adjust_number.ToString() + ","); // No
                        global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");    // x,y,Y
                        global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");    // target x,target y,target Y
                        global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");    // delta x,delta y,delta Y
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");   // R Gain,G Gain,B Gain
                        global_status.matrix_writer.WriteLine((global_status.currentSettingValue.UserWbGainR - nowUserWbGainR).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - nowUserWbGainG).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - nowUserWbGainB).ToString());  // delta R Gain,delta G Gain,delta B Gain
                        wb_adjust_number++;
                    }

                    // 計算上限ループ回数を減らす
                    gain_debug_roop--;

                    // 調整回数をカウントする
                    count_adjust_number++;
                }
            }
        }

        /// <summary>
        /// 色温度調整のゲイン調整種追目の開始条件の設定 PVMXXX00用
        /// </summary>
        private void setStartPvmxxx00UserWhiteBalanceAdjustGain()
        {
            // The start command is sent while holding sync_object_network, so it cannot interleave
            // with other commands that take the same lock. The flag is set just after entering and
            // cleared just after leaving. A failure is only reported through errorInvoke, and the
            // caller proceeds anyway.
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                int ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                if (ret != GlobalStatus.OK_STATUS)
                {
                    errorInvoke(ret);
                }
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }
        #endregion


        #region BVMHXXX10

        /// <summary>
        /// ユーザWBゲイン調整(BVMHXXX10)
        /// </summary>
        private void autoWhiteBalanceUserWbGainBvmhxxx10()
        {
            // Uses the same algorithm as the PVMXXX00 loop. Only the start command, error-loop
            // limit, measure wait, spec and prediction routines, matrix builder, range check and
            // error handlers differ.
            CIExyY f_data = new CIExyY();
            bool in_spec = false;
            bool bfirst = true;

            // 初期状態で、できるだけでよいから一度は１つ以上条件変更せよ(0)
            int target_x10 = global_status.target_value_setting.target_x10;
            int target_y10 = global_status.target_value_setting.target_y10;
            float target_highlight = global_status.target_value_setting.target_Lumi_Highlight;
            float sdx = 0;
            float sdy = 0;
            float sdlumi = 0;
            int wb_error_counter = 0;

            // Add featuring 2021/04/06 以下の数行を追加
            int wb_adjust_number = 0;

            // Add featuring 2021/04/06 以下の数行を追加
            int r_adjust_start = 0;
            int g_adjust_start = 0;
            int b_adjust_start = 0;

            // The start command goes out under the network lock before the first reading.
            setStartBvmhxxx10UserWhiteBalanceAdjustGain();
            // The exit rules match the PVMXXX00 loop: a non-negative gain_debug_roop keeps the
            // loop running after the spec is met.
            while ((!in_spec ) || (gain_debug_roop >= 0))
            {
                // countが上限値を超えたら上限超過処理を呼ぶ
                if (count_adjust_number > global_status.bvmhxxx10_error_loop_num)
                {
                    // This is checked against bvmhxxx10_error_loop_num. As in the other loop,
                    // nothing here leaves the loop.
                    this.Invoke(new MethodInvoker(settingBvmhxxx10ErrorCounterOver));
                }

                // モニタからゲインを読み出す
                getUserWbGainData();
                // モニタからバイアスを読み出す
                getUserWbBiasData();

                // 保存
                int nowUserWbGainR = global_status.currentSettingValue.UserWbGainR;
                int nowUserWbGainG = global_status.currentSettingValue.UserWbGainG;
                int nowUserWbGainB = global_status.currentSettingValue.UserWbGainB;

                Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);

                // モニタの色温度を読み出す
                f_data = readMonitorColorTempGainData();

                // Probe異常読み出し時は、再度行う
                if (!checkCIExyYDataGain(f_data))
                {
                    // Two invalid readings in a row trigger probeReadWrongData on the form's
                    // thread. Each invalid reading skips the pass without changing
                    // count_adjust_number or gain_debug_roop.
                    wb_error_counter++;
                    if (wb_error_counter >= 2)
                    {
                        // コールバックで 異常データが何回かきているので、再度読み出し
                        wb_error_counter = 0;
                        this.Invoke(new MethodInvoker(probeReadWrongData));     // 強制で指示する
                    }
                    continue;   // Probe異常読み出しは、ループ先頭へ戻る
                }

                // 目標値との差分を計算
                set_jeti_probe_sync_off();
                // Same 10000 scaling as above: sdx and sdy are the reading minus the target in x
                // and y units, and they feed only the log.
                sdx = -(float)(global_status.target_value_setting.target_x10 - f_data.x4) / 10000.0f;
                sdy = -(float)(global_status.target_value_setting.target_y10 - f_data.y4) / 10000.0f;

                // 2020/08/12 Y値を変更
                float domi_overwrite = f_data.Y;
                // The d_cine preset scales Y to 48 percent before both the luminance comparison
                // and the target correction.
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    domi_overwrite = (domi_overwrite * 48.0f) / 100.0f;
                }

                // This is the luminance error as a percent of the highlight target; for example,
                // target 120 and reading 126 give +5.
                sdlumi = -(global_status.target_value_setting.target_Lumi_Highlight - domi_overwrite) / (float)global_status.target_value_setting.target_Lumi_Highlight * 100;


                // 規格値内かチェックする
                // 輝度と色度が規格値内か判定
                in_spec = calc_setting_value.inSpecUserWbGainBvmhxxx10(f_data, global_status.target_value_setting.target_x10, global_status.target_value_setting.target_y10, global_status.target_value_setting.target_Lumi_Highlight);

                // デバック表示
                if ((global_status.is_debug_file_write) && (bfirst))
                {
                    global_status.matrix_writer.WriteLine("Gain Measure First");
                    global_status.matrix_writer.WriteLine(",x,y,Y,target x,target y,target Y,delta x,delta y,delta Y,R Gain,G Gain,B Gain,delta R Gain,delta G Gain,delta B Gain");
                    global_status.matrix_writer.Write(wb_adjust_number.ToString() + ",");
                    global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");
                    global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                    global_status.matrix_writer.WriteLine(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",,,," +
                        global_status.currentSettingValue.UserWbBiasR.ToString() + "," + global_status.currentSettingValue.UserWbBiasG.ToString() + "," + global_status.currentSettingValue.UserWbBiasB.ToString()
                        );
                    wb_adjust_number++;
                }
                else if ((global_status.is_debug_file_write) && (in_spec) && (gain_debug_roop <= 0))
                {
                    // Reached only with debug output on, after the first pass, in spec and with
                    // gain_debug_roop at 0 or below.
                    global_status.matrix_writer.Write("Finish,");
                    global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                    global_status.matrix_writer.Write(",,,");
                    global_status.matrix_writer.WriteLine(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                    break;
                }

                // An out-of-spec reading, or a still non-negative gain_debug_roop, leads to a new
                // prediction and write.
                if ((!in_spec) || (gain_debug_roop >= 0))
                {
                    // 最初は計算できないので、先にマトリックスを計算する
                    if (!global_status.is_gain_matirx_make)
                    {
                        // is_gain_matirx_make is the same global flag the PVMXXX00 loop uses, so
                        // if it is already set the build is skipped here. f_data is replaced by
                        // the builder's out value.
                        makeGainCalcMatrixBVMHXXX10(out f_data);     // 内部で計測しているのでf_dataが変わる

                        // マトリックスを一度作成したら終わり
                        global_status.is_gain_matirx_make = true;
                        // 次回値を作るように更新
                        r_adjust_start = global_status.currentSettingValue.UserWbGainR;
                        g_adjust_start = global_status.currentSettingValue.UserWbGainG;
                        b_adjust_start = global_status.currentSettingValue.UserWbGainB;

                    }

                    // デバック表示のために次のデータは保持しておく。
                    if (!bfirst)
                    {
                        // Targets accumulate the per-pass error from the second write on, with the
                        // configured target as the reference each time.
                        target_x10 += global_status.target_value_setting.target_x10 - f_data.x4;
                        target_y10 += global_status.target_value_setting.target_y10 - f_data.y4;
                        target_highlight += (global_status.target_value_setting.target_Lumi_Highlight - domi_overwrite);
                    }
                    else
                    {
                        writeDebugFileIndexGain();
                    }

                    // The prediction takes the accumulated targets and the start gains captured at
                    // the matrix build. The new gains are read back from currentSettingValue
                    // below.
                    calc_setting_value.guessNextGainUserWbBvmhxxx10(target_x10, target_y10, target_highlight, r_adjust_start, g_adjust_start, b_adjust_start);

                    // 規格外(S:X)であればログだけ出力し、正常値で合わせるようにする
                    int error_code = checkUserWBGainSettingVauleBvmhxxx10(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // Any of the low four bits marks the prediction as out of range. It is logged
                    // and reported, then still written.
                    if ((error_code & 0xf) != 0)
                    {
                        if (global_status.is_debug_file_write)
                        {
                            global_status.matrix_writer.Write(wb_adjust_number.ToString() + ",");
                            global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");
                            global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");
                            global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");
                            global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");
                            global_status.matrix_writer.Write((global_status.currentSettingValue.UserWbGainR - nowUserWbGainR).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - nowUserWbGainG).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - nowUserWbGainB).ToString());
                            global_status.matrix_writer.WriteLine("");
                            // エラー内容出力
                            if ((error_code & 0x1) != 0) global_status.matrix_writer.Write("R Value NG,");
                            if ((error_code & 0x2) != 0) global_status.matrix_writer.Write("G Value NG,");
                            if ((error_code & 0x4) != 0) global_status.matrix_writer.Write("B Value NG,");
                            global_status.matrix_writer.WriteLine("");
                            wb_adjust_number++;
                        }

                        // 計算上限ループ回数を減らす
                        gain_debug_roop--;

                        // A pass that lands here decrements gain_debug_roop twice in total.
                        this.Invoke(new MethodInvoker(settingValueErrorUserWBGainBvmhxxx10));
                    }

                    // 計算後のデータを設定する。
                    int retSendMonitor = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
                    // sendMonitorGainVaule picks its command from connected_monitor, not from
                    // which adjustment loop is running.
                    if (retSendMonitor != GlobalStatus.OK_STATUS)
                    {
                        errorInvoke(retSendMonitor);
                    }
                    // This pause settles the panel after the write, before the next pass reads the
                    // gains back.
                    Thread.Sleep(100);
                    wb_error_counter = 0;

                    bfirst = false;

                    if (global_status.is_debug_file_write)
                    {
                        // The row layout matches the header written on the first pass.
                        global_status.matrix_writer.Write(wb_adjust_number.ToString() + ","); // No
                        global_status.matrix_writer.Write(f_data.x.ToString() + "," + f_data.y.ToString() + "," + f_data.Y.ToString() + ",");    // x,y,Y
                        global_status.matrix_writer.Write((target_x10 / 10000.0f).ToString() + "," + (target_y10 / 10000.0f).ToString() + "," + target_highlight.ToString() + ",");    // target x,target y,target Y
                        global_status.matrix_writer.Write(sdx.ToString() + "," + sdy.ToString() + "," + sdlumi.ToString() + ",");    // delta x,delta y,delta Y
                        global_status.matrix_writer.Write(global_status.currentSettingValue.UserWbGainR.ToString() + "," + global_status.currentSettingValue.UserWbGainG.ToString() + "," + global_status.currentSettingValue.UserWbGainB.ToString() + ",");   // R Gain,G Gain,B Gain
                        global_status.matrix_writer.WriteLine((global_status.currentSettingValue.UserWbGainR - nowUserWbGainR).ToString() + "," + (global_status.currentSettingValue.UserWbGainG - nowUserWbGainG).ToString() + "," + (global_status.currentSettingValue.UserWbGainB - nowUserWbGainB).ToString());  // delta R Gain,delta G Gain,delta B Gain
                        wb_adjust_number++;
                    }

                    // 計算上限ループ回数を減らす
                    gain_debug_roop--;

                    // 調整回数をカウントする
                    count_adjust_number++;
                }
            }
        }

        /// <summary>
        /// 色温度調整のゲイン調整種追目の開始条件の設定 BVMHXXX10用
        /// </summary>
        private void setStartBvmhxxx10UserWhiteBalanceAdjustGain()
        {
            // Same locking pattern as the PVMXXX00 start. The result is only reported, so the
            // adjustment loop starts whatever it is.
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                int ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                if (ret != GlobalStatus.OK_STATUS)
                {
                    errorInvoke(ret);
                }
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        #endregion

        #region SendMonitorVaule

        /// <summary>
        /// ユーザWBゲインの書き込み
        /// </summary>
        /// <param name="r_val">R値</param>
        /// <param name="g_val">G値</param>
        /// <param name="b_val">B値</param>
        /// <returns>処理結果</returns>
        private int sendMonitorGainVaule(int r_val, int g_val, int b_val)
        {
            int ret;

            // The lock is held for the whole dispatch and released in finally, so an exception
            // from a command still frees it before propagating.
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                // Dispatch depends on connected_monitor: LMD and PVMA share one command, BVMX,
                // PVMX, BVMHX, PVMXXX00 and BVMHXXX10 each have their own, and any other code
                // falls back to the generic command. Every branch assigns ret, so the return value
                // is the chosen command's status.
                if ((global_status.connected_monitor == ControlVmsCommand.LMD_MODEL_CODE) ||
                    (global_status.connected_monitor == ControlVmsCommand.PVMA_MODEL_CODE))
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.BVMX_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValueBvmx(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.PVMX_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValuePvmx(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.BVMHX_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValueBvmhx(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.PVMXXX00_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValuePvmxxx00(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.BVMHXXX10_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValueBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbGainValue(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            return ret;
        }

        /// <summary>
        /// ユーザWBバイアスの書き込み
        /// </summary>
        /// <param name="r_val">R値</param>
        /// <param name="g_val">G値</param>
        /// <param name="b_val">B値</param>
        /// <returns>処理結果</returns>
        private int sendMonitorBiasVaule(int r_val, int g_val, int b_val)
        {
            int ret;

            // Only LMD, PVMA, BVMX and PVMX have dedicated bias commands. Every other model,
            // including BVMHX, PVMXXX00 and BVMHXXX10, uses the generic bias command under the
            // same lock.
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                // マトリックスで、モデルで分ける場合は制御する必要がある
                if ((global_status.connected_monitor == ControlVmsCommand.PVMA_MODEL_CODE) ||
                    (global_status.connected_monitor == ControlVmsCommand.LMD_MODEL_CODE))
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.BVMX_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValueBvmx(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else if (global_status.connected_monitor == ControlVmsCommand.PVMX_MODEL_CODE)
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValuePvmx(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
                else
                {
                    ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValue(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
                }
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            return ret;
        }


        /// <summary>
        /// ユーザWBバイアスの書き込み
        /// </summary>
        /// <param name="r_val">R値</param>
        /// <param name="g_val">G値</param>
        /// <param name="b_val">B値</param>
        /// <returns>処理結果</returns>
        private int sendMonitorBiasVauleBVMX_MakeMatrix(int r_val, int g_val, int b_val)
        {
            // No model check is made here: the BVMX matrix-building bias command is always used.
            // ret starts as NG but is replaced by the command's status, and if the command throws,
            // the lock is released and nothing is returned.
            int ret = (int)ExecuteResult.NG;
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                // マトリックスで、モデルで分ける場合は制御する必要がある
                ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValueBvmx_MakeMatrix(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            return ret;
        }

        /// <summary>
        /// ユーザWBバイアスの書き込み
        /// </summary>
        /// <param name="r_val">R値</param>
        /// <param name="g_val">G値</param>
        /// <param name="b_val">B値</param>
        /// <returns>処理結果</returns>
        private int sendMonitorBiasVaulePVMX_MakeMatrix(int r_val, int g_val, int b_val)
        {
            // Regardless of connected_monitor, this always uses the PVMX matrix-building bias
            // command under the network lock.
            int ret = (int)ExecuteResult.NG;
            try
            {
                Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;

                // マトリックスで、モデルで分ける場合は制御する必要がある
                ret = control_vms_command.execSetAutoColorTemperatureUserWbBiasValuePvmx_MakeMatrix(ref global_status.sdcpTcp, sdcpPacket, r_val, g_val, b_val);
            }
            finally
            {
                Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            return ret;
        }
        #endregion

        #region ManxcCalc


        /// <summary>
        /// ゲインに関するマトリックスを作成する(BVM用)
        /// </summary>
        /// <param name="f_data">CIExyY</param>
        private void makeGainCalcMatrixBVM(out CIExyY f_data)
        {
            // Builds the gain matrix by perturbing one channel at a time. It measures at the
            // current gains, then with R, G and B each multiplied in turn by
            // bvm_calc_matrix_value_gain while the other two stay at their start values, and
            // derives the matrix from the four XYZ readings.
            XYZ_Value xyz_value;
            XYZ_Value xyz_change_r;
            XYZ_Value xyz_change_g;
            XYZ_Value xyz_change_b;
            float[,] matrix_data = new float[3, 3];

            // 初期値を読み込む
            int setR = global_status.currentSettingValue.UserWbGainR;
            int setG = global_status.currentSettingValue.UserWbGainG;
            int setB = global_status.currentSettingValue.UserWbGainB;

            // BVMへ送信後、一瞬では変化しない
            sendMonitorGainVaule(setR, setG, setB);
            // Each write is followed by bvm_measure_wait_msec before reading. The write status is
            // not checked in this method.
            Thread.Sleep(global_status.bvm_measure_wait_msec);

            // This baseline reading is the out value the caller receives.
            f_data = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            // first_gain
            int changeValue = (int)((float)(setR) * global_status.bvm_calc_matrix_value_gain);
            // Example: setR 512 with a factor of 1.1 gives (int)563.2 = 563, because the cast
            // truncates toward zero.
            sendMonitorGainVaule(changeValue, setG, setB);
            Thread.Sleep(global_status.bvm_measure_wait_msec);

            CIExyY r_change = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", r_change.x, r_change.y, r_change.Y);
            }

            // second_gain
            changeValue = (int)((float)(setG) * global_status.bvm_calc_matrix_value_gain);
            // Only green is changed and R goes back to setR, so each reading reflects a single
            // channel's change.
            sendMonitorGainVaule(setR, changeValue, setB);
            Thread.Sleep(global_status.bvm_measure_wait_msec);

            CIExyY g_change = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", g_change.x, g_change.y, g_change.Y);
            }

            // third_gain
            changeValue = (int)((float)(setB) * global_status.bvm_calc_matrix_value_gain);
            // After this step the monitor holds the changed blue gain, and no write in this method
            // restores setB.
            sendMonitorGainVaule(setR, setG, changeValue);
            Thread.Sleep(global_status.bvm_measure_wait_msec);

            CIExyY b_change = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", b_change.x, b_change.y, b_change.Y);
            }

            // ゲイン操作後の色度座標の変化量からマトリクスを求める
            xyz_value = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            // All four readings go through the same xyY to XYZ conversion before the matrix is
            // derived.
            xyz_change_r = global_status.make_matrix.conv_xyY_to_XYZ(r_change);
            xyz_change_g = global_status.make_matrix.conv_xyY_to_XYZ(g_change);
            xyz_change_b = global_status.make_matrix.conv_xyY_to_XYZ(b_change);

            matrix_data.Initialize();
            // make_matrix_gain receives the initial and step gain factors and the four XYZ values,
            // and writes the matrix to global_status.bvm_matrix_gain. matrix_data is local and
            // only reaches the debug logs.
            global_status.make_matrix.make_matrix_gain(global_status.bvm_init_matrix_value_gain, global_status.bvm_calc_matrix_value_gain, xyz_value, xyz_change_r, xyz_change_g, xyz_change_b, out global_status.bvm_matrix_gain, out matrix_data);

            if (global_status.is_debug_file_write)
            {
                // The same matrix block is written to both debug writers.
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MARIX");
                global_status.matrix_writer.WriteLine(global_status.bvm_matrix_gain[0, 0].ToString() + "," + global_status.bvm_matrix_gain[0, 1].ToString() + "," + global_status.bvm_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvm_matrix_gain[1, 0].ToString() + "," + global_status.bvm_matrix_gain[1, 1].ToString() + "," + global_status.bvm_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvm_matrix_gain[2, 0].ToString() + "," + global_status.bvm_matrix_gain[2, 1].ToString() + "," + global_status.bvm_matrix_gain[2, 2].ToString());
                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(matrix_data[0, 0].ToString() + "," + matrix_data[0, 1].ToString() + "," + matrix_data[0, 2].ToString());
                global_status.matrix_writer.WriteLine(matrix_data[1, 0].ToString() + "," + matrix_data[1, 1].ToString() + "," + matrix_data[1, 2].ToString());
                global_status.matrix_writer.WriteLine(matrix_data[2, 0].ToString() + "," + matrix_data[2, 1].ToString() + "," + matrix_data[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MARIX");
                global_status.matrix_data_writer.WriteLine(global_status.bvm_matrix_gain[0, 0].ToString() + "," + global_status.bvm_matrix_gain[0, 1].ToString() + "," + global_status.bvm_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvm_matrix_gain[1, 0].ToString() + "," + global_status.bvm_matrix_gain[1, 1].ToString() + "," + global_status.bvm_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvm_matrix_gain[2, 0].ToString() + "," + global_status.bvm_matrix_gain[2, 1].ToString() + "," + global_status.bvm_matrix_gain[2, 2].ToString());
                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(matrix_data[0, 0].ToString() + "," + matrix_data[0, 1].ToString() + "," + matrix_data[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(matrix_data[1, 0].ToString() + "," + matrix_data[1, 1].ToString() + "," + matrix_data[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(matrix_data[2, 0].ToString() + "," + matrix_data[2, 1].ToString() + "," + matrix_data[2, 2].ToString());
                //閉じるとマトリックス修正決定ボタンを押下した時にマトリックスのデータロジに保存できないのでループで行うことにした
                if (global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        #endregion

        #endregion
    }
}
