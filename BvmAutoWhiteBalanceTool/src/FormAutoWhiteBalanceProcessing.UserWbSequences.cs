/*
 * Runs the user white-balance sequences and the panel-correction gain and bias loops for each
 * supported monitor model, sending commands through control_vms_command over
 * global_status.sdcpTcp. Every command exchange holds the lock on
 * global_status.sync_object_network, and is_sync_object_network_locked is set while the lock is
 * held. A user WB sequence sends a start command and then sends chromaticity and luminance
 * targets, taken either from settings or from a probe reading. It applies model-specific setup,
 * turns probe sync on, clears both matrix flags and alternates gain and bias passes until
 * calc_setting_value.isUserWbDone() is true.
 */
using System;
using SysaRia;
using MonitorNetwork;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        //BVM 色温度パネル色補正（バイアス値算出)処理
        private void autoWhiteBalancePanelCorrectBias()
        {
            // The instance created here is replaced by every readMonitorColorTempBiasData call in
            // the loop below, so it only gives the variable a non-null starting value.
            CIExyY ciexyy = new CIExyY();

            ////算出したパラメータをモニターへ転送
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // The flag is raised only after Monitor.Enter succeeds and is lowered in finally right
            // after Monitor.Exit, so it mirrors whether this thread owns the network lock.
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret;
                // Picks the bias setup command by model: PVMA and LMDA share one command, and BVMX
                // and PVMX each have their own. Every other value of connected_monitor, BVMHX
                // included, gets the generic command. A model that needs its own setup needs a
                // branch here and in the gain method.
                if ((global_status.connected_monitor == (int)CONNECTED_MONITOR.PVMA) ||
                    (global_status.connected_monitor == (int)CONNECTED_MONITOR.LMDA))        //v2.0.x対応 2015.09.02
                    ret = control_vms_command.execAutoColorTemperatureAdjustBiasSettingPvmaLmda(ref global_status.sdcpTcp, this.sdcpPacket);
                else if(global_status.connected_monitor == (int)CONNECTED_MONITOR.BVMX)
                    ret = control_vms_command.execAutoColorTemperatureAdjustBiasSettingBvmx(ref global_status.sdcpTcp, this.sdcpPacket);
                else if(global_status.connected_monitor == (int)CONNECTED_MONITOR.PVMX)
                    ret = control_vms_command.execAutoColorTemperatureAdjustBiasSettingPvmx(ref global_status.sdcpTcp, this.sdcpPacket);
                else
                    ret = control_vms_command.execAutoColorTemperatureAdjustBiasSetting(ref global_status.sdcpTcp, this.sdcpPacket);
                // A failed setup is only reported through errorInvoke. Nothing here returns, so
                // the signal-change wait and the measurement loop still run after it.
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                // Releasing the lock in finally keeps it from staying held when a command throws,
                // which would block every later exchange on sync_object_network.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
            //信号切り替え反映待ち
            System.Threading.Thread.Sleep(SIGNAL_CHANGE_WAIT_TIME);

            //色験値 取得
            bool isEnd = false;
            // i counts invalid readings since the last successful send. Every second invalid
            // reading raises probeReadWrongData and resets i to 0, so bad data alone never ends
            // the loop.
            int i = 0;
            // There is no iteration cap. The loop ends only when guessNextBiasPanelCorrect returns
            // true.
            while (!isEnd)
            {
                //露光時間を含め2～3secかかる点に注意
                ciexyy = readMonitorColorTempBiasData();
                // An invalid reading skips the calculation and the range check and loops straight
                // back to another read.
                if (checkCIExyYDataBias(ciexyy) == false)
                {
                    i++;
                    if (i == 2)
                    {
                        i = 0;
                        // Control.Invoke is synchronous, so measuring pauses until
                        // probeReadWrongData has returned on the UI thread.
                        this.Invoke((MethodInvoker)probeReadWrongData);
                    }
                    continue;
                }
                //モニタから取得した色域からバイアス値を計算する
                isEnd = calc_setting_value.guessNextBiasPanelCorrect(ciexyy);

                //終了条件でなかったらモニタに計算したバイアス値を転送
                if (isEnd == false)
                {
                    // checkPanelCorrectBiasSettingVaule always sets 0x10, so only the low four
                    // bits carry per-channel errors. For example, R = 2100 with G and B in range
                    // returns 0x11, which masks to 0x01, and nothing is sent.
                    int ret = checkPanelCorrectBiasSettingVaule(global_status.currentSettingValue.PanelCorrectBiasR, global_status.currentSettingValue.PanelCorrectBiasG, global_status.currentSettingValue.PanelCorrectBiasB);
                    if ((ret & 0x0f) != 0)
                    {
                        // After an out-of-range result nothing is sent and i keeps its count. The
                        // next pass measures the unchanged panel and asks the calculator again.
                        this.Invoke((MethodInvoker)settingValueErrorPanelCorrectBias);
                    }
                    else
                    {
                        //送信
                        System.Threading.Monitor.Enter(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = true;
                        try
                        {
                            // Sends the three newly computed bias values under the same lock that
                            // guarded the setup command.
                            ret = control_vms_command.execSetAutoColorTemperaturePanelCorrectBiasValue(ref global_status.sdcpTcp, sdcpPacket,
                                                   global_status.currentSettingValue.PanelCorrectBiasR,
                                                   global_status.currentSettingValue.PanelCorrectBiasG,
                                                   global_status.currentSettingValue.PanelCorrectBiasB);
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(global_status.sync_object_network);
                            global_status.is_sync_object_network_locked = false;
                        }
                        // The send result is checked only after the lock is released, so this
                        // errorInvoke call runs without holding sync_object_network.
                        if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                        //通信が完了するのを待つ
                        System.Threading.Thread.Sleep(100);
                        // Resetting i after a successful send restarts the invalid-reading count
                        // for the new setting.
                        i = 0;
                    }
                }
            }
        }

        //BVM 色温度パネル色補正（ゲイン値算出)処理
        private void autoWhiteBalancePanelCorrectGain()
        {
            // As in the bias method, this instance is only a starting value that the readings
            // below replace.
            CIExyY ciexyy = new CIExyY();

            //算出したパラメータをモニターへ転送
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            // loop_count plays the role that i plays in the bias method: it counts invalid
            // readings since the last send and triggers a notice on every second one.
            int loop_count = 0;
            try
            {
                int ret;
                // The gain setup has more model branches than the bias setup: BVMHX, PVMXXX00 and
                // BVMHXXX10 each have a dedicated command here. Any model not listed gets the
                // generic command.
                if ((global_status.connected_monitor == (int)CONNECTED_MONITOR.PVMA) ||
                    (global_status.connected_monitor == (int)CONNECTED_MONITOR.LMDA))        //v2.0.x
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmaLmda(ref global_status.sdcpTcp, this.sdcpPacket);
                else if(global_status.connected_monitor == (int)CONNECTED_MONITOR.BVMX)
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmx(ref global_status.sdcpTcp, this.sdcpPacket);
                else if(global_status.connected_monitor == (int)CONNECTED_MONITOR.PVMX)
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmx(ref global_status.sdcpTcp, this.sdcpPacket);
                else if (global_status.connected_monitor == (int)CONNECTED_MONITOR.BVMHX)
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmhx(ref global_status.sdcpTcp, this.sdcpPacket);
                else if (global_status.connected_monitor == (int)CONNECTED_MONITOR.PVMXXX00)
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingPvmxxx00(ref global_status.sdcpTcp, this.sdcpPacket);
                else if (global_status.connected_monitor == (int)CONNECTED_MONITOR.BVMHXXX10)
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSettingBvmhxxx10(ref global_status.sdcpTcp, this.sdcpPacket);
                else
                    ret = control_vms_command.execAutoColorTemperatureAdjustGainSetting(ref global_status.sdcpTcp, this.sdcpPacket);
                // As with bias, a setup error is reported, but the measurement loop still starts.
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            //色験値 取得
            bool isEnd = false;
            // Unlike the bias loop, no SIGNAL_CHANGE_WAIT_TIME pause comes before the first
            // reading here.
            while (!isEnd)
            {
                //露光時間を含め2～3secかかる点に注意
                ciexyy = readMonitorColorTempGainData();
                // Only a valid reading reaches set_jeti_probe_sync_off and the calculation. The
                // sync-off call is repeated on every valid pass, just before
                // guessNextGainPanelCorrect.
                if (checkCIExyYDataGain(ciexyy) == false)
                {
                    loop_count++;
                    if (loop_count == 2)
                    {
                        loop_count = 0;
                        // probeReadWrongData runs on the UI thread, and the loop waits for it to
                        // return before measuring again.
                        this.Invoke((MethodInvoker)probeReadWrongData);
                    }
                    continue;
                }

                //JetiProbeの同期オフ
                set_jeti_probe_sync_off();

                
                //モニタから取得した色域からゲイン値を計算する
                isEnd = calc_setting_value.guessNextGainPanelCorrect(ciexyy);
                //終了条件でなかったらモニタに計算したゲイン値を転送
                if (isEnd == false)
                {
                    // The gain check starts from 0 rather than 0x10, but the same 0x0f mask is
                    // applied. For example, G = 0 gives 0x02 and blocks the send.
                    int ret = checkPanelCorrectGainSettingVaule(global_status.currentSettingValue.PanelCorrectGainR, global_status.currentSettingValue.PanelCorrectGainG, global_status.currentSettingValue.PanelCorrectGainB);
                    if ((ret & 0x0f) != 0)
                    {
                        // On a range error the gains are not sent and loop_count keeps its value,
                        // so the panel is measured again unchanged.
                        this.Invoke((MethodInvoker)settingValueErrorPanelCorrectGain);
                    }
                    else
                    {
                        System.Threading.Monitor.Enter(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = true;
                        try
                        {
                            // Sends the computed gains, held as floats in currentSettingValue,
                            // while holding the network lock.
                            ret = control_vms_command.execSetAutoColorTemperaturePanelCorrectGainValue(ref global_status.sdcpTcp, sdcpPacket,
                                                                           global_status.currentSettingValue.PanelCorrectGainR,
                                                                           global_status.currentSettingValue.PanelCorrectGainG,
                                                                           global_status.currentSettingValue.PanelCorrectGainB);
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(global_status.sync_object_network);
                            global_status.is_sync_object_network_locked = false;
                        }
                        // As in the bias loop, the result is checked after the lock has been
                        // released.
                        if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                        //通信が完了するのを待つ
                        System.Threading.Thread.Sleep(100);
                        // Resetting after a send makes the bad-reading count start fresh for the
                        // new gains.
                        loop_count = 0;
                    }
                }
            }
        }

        //色温度調整、ゲインの設定済みパラメータをチェック
        private int checkPanelCorrectGainSettingVaule(float r_data, float g_data, float b_data)
        {
            // Sets 0x01, 0x02 and 0x04 for an R, G or B value outside the half-open range (0, 2],
            // so 0 means all three are accepted. For example, (1.0, 0.0, 2.5) returns 0x06, while
            // (2.0, 0.5, 1.0) returns 0.
            int result = 0x00;
            if ((r_data <= 0) || (r_data > 2))
                result |= 0x01;
            if ((g_data <= 0) || (g_data > 2))
                result |= 0x02;
            if ((b_data <= 0) || (b_data > 2))
                result |= 0x04;

            return result;
        }
        //色温度調整、バイアスの設定済みパラメータをチェック
        private int checkPanelCorrectBiasSettingVaule(int r_data, int g_data, int b_data)
        {
            // The result starts at 0x10, so it is never 0 even when every channel passes, and
            // callers test (ret & 0x0f). Each channel must lie in (-2048, 2048]: (0, -2048, 2048)
            // returns 0x12, because -2048 fails and 2048 passes.
            int result = 0x10;
            if ((r_data <= -2048) || (r_data > 2048))
                result |= 0x01;
            if ((g_data <= -2048) || (g_data > 2048))
                result |= 0x02;
            if ((b_data <= -2048) || (b_data > 2048))
                result |= 0x04;

            return result;
        }
        
        /// <summary>
        /// Runs the user WB sequence on the BVM path: start command, settings-based targets, probe
        /// sync on, then alternating gain and bias passes. Unlike the other models, it has no
        /// measured-target branch and no contrast step.
        /// </summary>
        private void autoWhiteBalanceUserWb()
        {
            // Sets progressUserWb.inSpecBias to true before any pass. The LMDA sequence does not
            // do this.
            calc_setting_value.progressUserWb.inSpecBias = true;
            // processing_state is a form-level field, and it is shown through the BVM status
            // message helper before any command is sent.
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokeBvmStatusMessage(processing_state);

            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The start command and the target update share one lock hold, so no other network
                // exchange can come between them.
                int ret = control_vms_command.execStartUserWbAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                int high, low;
                int x_data, y_data;
                // high is the highlight target truncated to int. low is the lowlight target scaled
                // by lumi_high_min and truncated toward zero, so a product of 26.8 is sent as 26.
                high = (int)global_status.target_value_setting.target_Lumi_Highlight;
                low = (int)((float)global_status.target_value_setting.target_Lumi_Lowlight * lumi_high_min);
                x_data = global_status.target_value_setting.target_x;
                y_data = global_status.target_value_setting.target_y;
                // For the XYZ signal format, the targets are shifted by fixed offsets: x becomes
                // target_x - 1 and y becomes target_y - 22. So 314 and 351 are sent as 313 and
                // 329.
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (int)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (int)(329 + (global_status.target_value_setting.target_y - 351));
                }
                // All four targets go out as ushort values, in the order x, y, high, low.
                ret = control_vms_command.execSetAutoColorTemperatureTargetValue(ref global_status.sdcpTcp, sdcpPacket,
                                                                                      (ushort)x_data, (ushort)y_data,
                                                                                      (ushort)high, (ushort)low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            // Both matrix flags are cleared before the adjustment loop starts in every user WB
            // sequence here.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;
            //***** debug! *****
            gain_debug_roop = global_status.bvm_adjust_roop_num_gain;
            // Copies the BVM loop counts into the form fields gain_debug_roop and bias_debug_roop,
            // which every model's sequence overwrites with its own counts.
            bias_debug_roop = global_status.bvm_adjust_roop_num_bias;
            //色度目標値に合うように調整する
            while (true)
            {
                // isUserWbDone is checked before each gain pass and again before each bias pass,
                // so the sequence can end after either step. There is no pass limit.
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGain();
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** バイアス算出 **************
                autoWhiteBalanceUserWbBias();
            }
        }

        /// <summary>
        /// Runs the PVMA user WB sequence. Targets come from settings when is_y_adjustment_pvma is
        /// true. Otherwise the current luminance is measured and becomes the highlight target, with
        /// a fixed low target of 27. Contrast is set before the gain/bias loop starts.
        /// </summary>
        private void autoWhiteBalanceUserWbPvma()
        {
            calc_setting_value.progressUserWb.inSpecBias = true;
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokePvmaStatusMessage(processing_state);
            

            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret = control_vms_command.execStartUserWbAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // All four targets start at 0 and are assigned on both branches below before they are
            // sent.
            ushort target_high = 0, target_low = 0, x_data = 0, y_data = 0;
            // A true value means the settings already hold the luminance targets. A false value
            // means the target luminance is measured from the panel as it is now.
            if (global_status.target_value_setting.is_y_adjustment_pvma == true)
            {
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                float temp = global_status.target_value_setting.target_Lumi_Lowlight * lumi_high_min;
                // Casting the float product to ushort truncates toward zero, so 26.8 becomes 26.
                target_low = (ushort)temp;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            else
            {
                //現在のL*u*v*計測
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The initial setting command runs before the probe read, and
                    // pvma_measure_wait_msec elapses between the two.
                    int ret = control_vms_command.execAutoColorTemperatureAdjustInitialSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                    if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
                System.Threading.Thread.Sleep(global_status.pvma_measure_wait_msec);//(1) 目標輝度測定waitを導入 
                CIExyY ciexyy = new CIExyY();
                // A single reading is taken, with no validity check or retry, unlike in the LMDA
                // sequence.
                ciexyy = readColorTempData();
                // Y is rounded half away from zero to a whole number: 99.5 gives 100 and 99.4
                // gives 99.
                target_high = (ushort)Math.Round(ciexyy.Y, MidpointRounding.AwayFromZero);//Y輝度値
                // The measured luminance is stored back into the settings before the range check.
                // A value below 40 or above 150, such as 35, is reported through
                // probeValueErrorOutOfRange on the UI thread, but the sequence carries on with
                // that value.
                global_status.target_value_setting.target_Lumi_Highlight = target_high;

                //目標値の確認
                if((40 > target_high) || (150 < target_high))
                this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));

                // In measured mode the low target is a fixed 27 instead of the lowlight target
                // times lumi_high_min.
                target_low = 27;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }

            //色度調整 目標値 更新
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The PVMA target update uses the command that is shared with LMDA.
                int ret = control_vms_command.execSetAutoColorTemperatureTargetValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket,
                                                                      x_data, y_data, target_high, target_low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // Contrast is set only after the targets are on the monitor, and probe sync is turned
            // on after that.
            contrastSettingPvmaAutoWhiteBalance();

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            // The matrix flags are cleared before the loop, as in the BVM sequence.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;
            //***** debug! *****
            gain_debug_roop = global_status.pvma_adjust_roop_num_gain;
            // The PVMA loop counts go into the same shared fields that every other model writes.
            bias_debug_roop = global_status.pvma_adjust_roop_num_bias;

            //色度目標値に合うように調整する
            while (true)
            {
                // Runs the same gain-then-bias loop with the PVMA pass methods, ending only when
                // isUserWbDone is true.
                if (calc_setting_value.isUserWbDone())
                    return;
                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGainPvma();
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** バイアス算出 **************
                autoWhiteBalanceUserWbBiasPvma();
            }
        }

        /// <summary>
        /// Runs the BVMX sequence, which has the same shape as the PVMA one but uses the Bvmx
        /// commands, is_y_adjustment_bvmx and bvmx_measure_wait_msec.
        /// </summary>
        private void autoWhiteBalanceUserWbBvmx()
        {
            calc_setting_value.progressUserWb.inSpecBias = true;
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokeBvmxStatusMessage(processing_state);

            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret = control_vms_command.execStartUserWbAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            ushort target_high = 0, target_low = 0, x_data = 0, y_data=0;
            // Settings mode reuses the stored targets. Measured mode takes the highlight target
            // from the probe.
            if (global_status.target_value_setting.is_y_adjustment_bvmx == true)
            {
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                float temp = global_status.target_value_setting.target_Lumi_Lowlight * lumi_high_min;
                target_low = (ushort)temp;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            else
            {
                //現在のL*u*v*計測
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The BVMX initial setting command is sent before the probe reading in
                    // measured mode.
                    int ret = control_vms_command.execAutoColorTemperatureAdjustInitialSettingBvmx(ref global_status.sdcpTcp, sdcpPacket);
                    if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
                // The wait before the reading is bvmx_measure_wait_msec, and the reading itself is
                // not validated.
                System.Threading.Thread.Sleep(global_status.bvmx_measure_wait_msec);//(1) 目標輝度測定waitを導入 
                CIExyY ciexyy = new CIExyY();
                ciexyy = readColorTempData();
                // Uses the same whole-number rounding as the PVMA path, so 120.5 becomes 121.
                target_high = (ushort)Math.Round(ciexyy.Y, MidpointRounding.AwayFromZero);//Y輝度値
                // The value is stored before the 40 to 150 check. An out-of-range value is
                // reported but is still used as the target.
                global_status.target_value_setting.target_Lumi_Highlight = target_high;

                //目標値の確認
                if((40 > target_high) || (150 < target_high))
                this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));

                // As on the PVMA path, measured mode sends a fixed low target of 27.
                target_low = 27;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }

            //色度調整 目標値 更新
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The targets are sent with the BVMX-specific command.
                int ret = control_vms_command.execSetAutoColorTemperatureTargetValueBvmx(ref global_status.sdcpTcp, sdcpPacket,
                                                                    x_data, y_data, target_high, target_low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            //コントラスト設定
            contrastSettingBvmxAutoWhiteBalance();

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;
            //***** debug! *****
            gain_debug_roop = global_status.bvmx_adjust_loop_num_gain;
            // Copies the BVMX loop counts into the shared fields.
            bias_debug_roop = global_status.bvmx_adjust_loop_num_bias;

            //色度目標値に合うように調整する
            while (true)
            {
                // The loop alternates the BVMX gain and bias passes until isUserWbDone is true.
                if (calc_setting_value.isUserWbDone())
                    return;
                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGainBvmx();
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** バイアス算出 **************
                autoWhiteBalanceUserWbBiasBvmx();
            }
        }
        /// <summary>
        /// Builds the out-of-range message from the resource format string and the measured
        /// luminance, then hands it to AutoAdjustProcessErrorCommon. The sequences call it through
        /// this.Invoke, so it runs on the UI thread.
        /// </summary>
        public void probeValueErrorOutOfRange(int target_lumi)
        {
            var errorMsg = String.Format(global::BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_CURRENT_LUMINANCE_IS_OUT_OF_RANGE, target_lumi);
            AutoAdjustProcessErrorCommon(errorMsg);
        }

        /// <summary>
        /// Runs the LMDA sequence, which differs from the others in several ways. It does not set
        /// progressUserWb.inSpecBias and keeps the low target at 27 in both modes. It validates the
        /// measured reading with retries and skips the 40 to 150 check. It applies backlight and
        /// internal-signal settings instead of contrast.
        /// </summary>
        private void autoWhiteBalanceUserWbLmda()
        {
            //// 調整開始
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokeLmdaStatusMessage(processing_state);

            // target_low is never reassigned in this method, so 27 is sent whether the targets
            // come from settings or from measurement.
            ushort target_high = 0, target_low = 27, x_data = 0, y_data = 0;

            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret = control_vms_command.execStartUserWbAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }


            // In settings mode only the highlight target is taken, and target_Lumi_Lowlight is not
            // used.
            if (global_status.target_value_setting.is_y_adjustment_lmda == true)
            {
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            else
            {
                //現在のL*u*v*計測
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // Uses the same initial-setting command as the PVMA measured path.
                    int ret = control_vms_command.execAutoColorTemperatureAdjustInitialSettingPvmaLmda(ref global_status.sdcpTcp, sdcpPacket);
                    if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }

                //JetiProbeの同期オン
                set_jeti_probe_sync_on();

                // The retry loop exits only through break on a valid reading. When i reaches 2, it
                // raises probeReadWrongData and is reset to 0, so the while condition never ends
                // the loop.
                int i = 0;
                CIExyY ciexyy = new CIExyY();
                while (i != 2)
                {
                    // Each attempt waits lmda_measure_wait_msec before reading, including retries
                    // after an invalid reading.
                    System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);//(1) 目標輝度測定waitを導入 
                    ciexyy = readColorTempData();
                    if (checkCIExyYDataGain(ciexyy) == false)
                    {
                        i++;
                        if (i == 2)
                        {
                            i = 0;
                            this.Invoke((MethodInvoker)probeReadWrongData);
                        }
                    }
                    else break;
                }

                // Y is rounded to one decimal, and the ushort cast then drops the fraction. For
                // example, 99.96 rounds to 100.0 and sends 100, while 99.94 rounds to 99.9 and
                // sends 99.
                target_high = (ushort)Math.Round(ciexyy.Y, 1, MidpointRounding.AwayFromZero);
                // The measured highlight is written back into the settings, and no range check
                // follows.
                global_status.target_value_setting.target_Lumi_Highlight = target_high;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }

            //色度調整 目標値 更新
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The targets are sent with the command shared with PVMA.
                int ret = control_vms_command.execSetAutoColorTemperatureTargetValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket,
                                                                      x_data, y_data, target_high, target_low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }


            // LMDA 調整値確定
            BacklightSettingLmda(target_high);
            // The backlight is set from the final target_high after the targets have reached the
            // monitor. The internal-signal step follows it, and probe sync is turned on after
            // that.
            InternalSignalPvmaLmdaAutoWhiteBalance();

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            //色域変換ができないこともあるので強制的に色域算出する
            global_status.is_bias_matirx_make = false;
            // Both flags are cleared here as in the other sequences, so the matrices are worked
            // out again during this adjustment.
            global_status.is_gain_matirx_make = false;
            ////////********* debug! ************
            //本来は gain_debug_roop も、BVMもで変数共用しているのは不適切
            gain_debug_roop = global_status.lmda_adjust_roop_num_gain; 
            // The LMDA loop counts overwrite the same shared fields that the BVM and other
            // sequences use.
            bias_debug_roop = global_status.lmda_adjust_roop_num_bias;

            //色度目標値に合うように調整する
            while (true)
            {
                // Alternates the LMDA gain and bias passes, checking isUserWbDone before each one.
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGainLmda();
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** バイアス算出 **************
                autoWhiteBalanceUserWbBiasLmda();
            }
        }

        /// <summary>
        /// Runs the PVMX sequence, which has the same shape as the PVMA and BVMX ones but uses the
        /// Pvmx commands, is_y_adjustment_pvmx and pvmx_measure_wait_msec.
        /// </summary>
        private void autoWhiteBalanceUserWbPvmx()
        {
            calc_setting_value.progressUserWb.inSpecBias = true;
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokePvmxStatusMessage(processing_state);

            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret = control_vms_command.execStartUserWbAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            ushort target_high = 0, target_low = 0, x_data = 0, y_data= 0;
            // Settings mode scales the lowlight target. Measured mode replaces it with a fixed 27.
            if (global_status.target_value_setting.is_y_adjustment_pvmx == true)
            {
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                float temp = global_status.target_value_setting.target_Lumi_Lowlight * lumi_high_min;
                target_low = (ushort)temp;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            else
            {
                //現在のL*u*v*計測
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The PVMX initial setting command is sent before the single, unvalidated
                    // probe reading.
                    int ret = control_vms_command.execAutoColorTemperatureAdjustInitialSettingPvmx(ref global_status.sdcpTcp, sdcpPacket);
                    if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }

                System.Threading.Thread.Sleep(global_status.pvmx_measure_wait_msec);//(1) 目標輝度測定waitを導入 
                CIExyY ciexyy = new CIExyY();
                ciexyy = readColorTempData();

                // Rounds to a whole number half away from zero, so 80.5 becomes 81.
                target_high = (ushort)Math.Round(ciexyy.Y, MidpointRounding.AwayFromZero);//Y輝度値
                // The value is stored before the range check, and an out-of-range value is
                // reported but still sent.
                global_status.target_value_setting.target_Lumi_Highlight = target_high;

                //目標値の確認
                if((40 > target_high) || (150 < target_high))
                this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));

                // The measured-mode low target is the same fixed 27 used by the PVMA and BVMX
                // paths.
                target_low = 27;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }

            //色度調整 目標値 更新
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The targets are sent with the PVMX-specific command, in the order x, y, high,
                // low.
                int ret = control_vms_command.execSetAutoColorTemperatureTargetValuePvmx(ref global_status.sdcpTcp, sdcpPacket,
                                                                    x_data, y_data, target_high, target_low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            //コントラスト設定
            contrastSettingPvmxAutoWhiteBalance();

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            // The matrix flags are cleared before the PVMX loop starts.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;
            //***** debug! *****
            gain_debug_roop = global_status.pvmx_adjust_loop_num_gain;
            // Copies the PVMX loop counts into the shared fields.
            bias_debug_roop = global_status.pvmx_adjust_loop_num_bias;

            //色度目標値に合うように調整する
            while (true)
            {
                // Alternates the PVMX gain and bias passes until isUserWbDone reports completion.
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGainPvmx();
                if (calc_setting_value.isUserWbDone())
                    return;

                //************** バイアス算出 **************
                autoWhiteBalanceUserWbBiasPvmx();
            }
        }
        //*** v1.2.005 BVM-HX310 対応
        private void autoWhiteBalanceUserWbBvmhx()
        {
            // Runs the BVMHX sequence, which follows the BVMX shape with the Bvmhx commands and
            // bvmhx_measure_wait_msec. Its final loop runs only gain passes.
            calc_setting_value.progressUserWb.inSpecBias = true;
            processing_state = START_USER_WB_PROCESSING_STATE;
            methodInvokeBvmhxStatusMessage(processing_state);
            
            //ユーザＷＢ開始（IQDC設定 → フラットB設定 → EVF設定）
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                int ret = control_vms_command.execStartUserWbAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            ushort target_high = 0, target_low = 0, x_data = 0, y_data=0;
            // Settings mode uses the stored targets. Measured mode takes the highlight target from
            // a single probe reading.
            if (global_status.target_value_setting.is_y_adjustment_bvmhx == true)
            {
                target_high = (ushort)global_status.target_value_setting.target_Lumi_Highlight;
                float temp = global_status.target_value_setting.target_Lumi_Lowlight * lumi_high_min;
                target_low = (ushort)temp;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }
            else
            {
                //現在のL*u*v*計測
                System.Threading.Monitor.Enter(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The BVMHX initial setting command is sent before the measurement in measured
                    // mode.
                    int ret = control_vms_command.execAutoColorTemperatureAdjustInitialSettingBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                    if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }

                // The wait before the reading is bvmhx_measure_wait_msec, and the reading is not
                // validated.
                System.Threading.Thread.Sleep(global_status.bvmhx_measure_wait_msec);//(1) 目標輝度測定waitを導入 
                CIExyY ciexyy = new CIExyY();
                ciexyy = readColorTempData();

                // Rounds half away from zero to a whole number, the same as the other measured
                // paths.
                target_high = (ushort)Math.Round(ciexyy.Y, MidpointRounding.AwayFromZero);//Y輝度値
                global_status.target_value_setting.target_Lumi_Highlight = target_high;

                //目標値の確認
                if((40 > target_high) || (150 < target_high))
                this.Invoke((MethodInvoker)(() => probeValueErrorOutOfRange(target_high)));

                // Measured mode sends a fixed low target of 27.
                target_low = 27;
                x_data = (ushort)global_status.target_value_setting.target_x;
                y_data = (ushort)global_status.target_value_setting.target_y;
                if(global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    x_data = (ushort)(313 + (global_status.target_value_setting.target_x - 314));
                    y_data = (ushort)(329 + (global_status.target_value_setting.target_y - 351));
                }
            }

            //色度調整 目標値 更新
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The targets are sent with the BVMHX-specific command.
                int ret = control_vms_command.execSetAutoColorTemperatureTargetValueBvmhx(ref global_status.sdcpTcp, sdcpPacket,
                                                                    x_data, y_data, target_high, target_low);
                if (ErrorMsg.MNW_NO_ERROR != ret) errorInvoke(ret);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            //コントラスト設定
            contrastSettingBvmhxAutoWhiteBalance();

            //Jetiの同期機能On(JETIの連続測定限度は35msecの制約あり)
            set_jeti_probe_sync_on();

            // The matrix flags are cleared before the gain-only loop.
            global_status.is_bias_matirx_make = false;
            global_status.is_gain_matirx_make = false;
            //***** debug! *****
            gain_debug_roop = global_status.bvmhx_adjust_loop_num_gain;
            // Copies the BVMHX loop counts into the shared fields, although only gain passes run
            // below.
            bias_debug_roop = global_status.bvmhx_adjust_loop_num_bias;

            //色度目標値に合うように調整する
            while (true)
            {
                // Each pass runs only autoWhiteBalanceUserWbGainBvmhx, and no bias step runs here.
                // The loop repeats until isUserWbDone is true, with no pass limit.
                if (calc_setting_value.isUserWbDone())
                    return;
                //************** ゲイン算出 **************
                autoWhiteBalanceUserWbGainBvmhx();
                // The second check has nothing after it, so it only ends the sequence one check
                // sooner after a gain pass.
                if (calc_setting_value.isUserWbDone())
                    return;
            }
        }
    }
}
