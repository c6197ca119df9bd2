/*
 * Runs the per-model automatic white-balance sequences on a worker thread, together with the
 * locked device commands those sequences send. Each threadMethod…AutoWbProcessing method posts a
 * status message and then runs three stages in order: initial setting, user white balance and end.
 * Before each stage it blocks on manual_reset_auto_wb, and after the last stage it shows a
 * completion box and asks the UI thread to close the form. Except
 * resetMonitorStateLmdPvmNonLocled, each method here that sends through control_vmc_command or
 * control_vms_command itself holds the Monitor on global_status.sync_object_network, so packets on
 * the shared global_status.sdcpTcp connection and sdcpPacket from different threads do not
 * interleave. The LMDA path adds a coarse gain estimate from one probe reading and a backlight
 * search in steps of ten. Return codes other than ErrorMsg.MNW_NO_ERROR are handed to errorInvoke
 * or errorInvokeDebug.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using SysaRia;


namespace BvmAutoWhiteBalanceTool
{
    /// <summary>
    /// ˆêŽŸŒë·•ª•ÊƒNƒ‰ƒX
    /// </summary>
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        // LMD/PVME‚Ìable‚ð–ß‚·ˆ—
        private void resetMonitorStateLmdPvmNonLocled()
        {
            // LMD/PVME Ã•âÌØÎŒŒõÌ±°Ù
            if (lmd_pvm_status.is_get_start_value)
            {
                // Only runs when is_get_start_value is set; otherwise the monitor keeps its
                // current bias, gain, brightness and contrast. Values come from
                // lmd_pvm_status.start and go out in this order: blue, green, red bias, then blue,
                // green, red gain, then brightness and contrast. Each call passes
                // global_status.sdcpTcp by ref, so the command layer can replace the connection
                // object stored in global_status, and passes vmc_message_send_wait_time along.
                control_vmc_command.setBiasBlueDataLmd(
                    ref global_status.sdcpTcp, 
                    sdcpPacket, 
                    lmd_pvm_status.start.bias_b,
                    global_status.vmc_message_send_wait_time);
                control_vmc_command.setBiasGreenDataLmd(
                    ref global_status.sdcpTcp, 
                    sdcpPacket, 
                    lmd_pvm_status.start.bias_g,
                    global_status.vmc_message_send_wait_time);
                control_vmc_command.setBiasRedDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket,
                    lmd_pvm_status.start.bias_r,
                    global_status.vmc_message_send_wait_time);

                // The gains follow the three bias writes and keep the same blue, green, red
                // channel order.
                control_vmc_command.setGainBlueDataLmd(
                    ref global_status.sdcpTcp, 
                    sdcpPacket, 
                    lmd_pvm_status.start.gain_b,
                    global_status.vmc_message_send_wait_time);
                control_vmc_command.setGainGreenDataLmd(
                    ref global_status.sdcpTcp, 
                    sdcpPacket, 
                    lmd_pvm_status.start.gain_g,
                    global_status.vmc_message_send_wait_time);
                control_vmc_command.setGainRedDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket,
                    lmd_pvm_status.start.gain_r,
                    global_status.vmc_message_send_wait_time);

                // Brightness and contrast go last. returnLmdPvmContrastBrightValueBeforeAdjustment
                // sends just these two, but under the network lock.
                control_vmc_command.setBrightDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket,
                    lmd_pvm_status.start.brightness,
                    global_status.vmc_message_send_wait_time);
                // After this block the internal signal is switched off whether or not any start
                // values were restored. No lock is taken in this method.
                control_vmc_command.setContrastDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket,
                    lmd_pvm_status.start.contrast,
                    global_status.vmc_message_send_wait_time);
            }

            // internal signal off
            control_vmc_command.setInternalSignalOffLmd(ref global_status.sdcpTcp, sdcpPacket);
        }

        /// <summary>
        /// LMD/PVME’²®‚µ’† Ì°¼Þ°Æ²İî•ñ‚Ì•œ‹A ‚Ì‚İ
        /// </summary>
        private void returnLmdPvmContrastBrightValueBeforeAdjustment()
        {
            // message‘——pSingalCŠJn
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // The try/finally makes Monitor.Exit run even if a send throws, so this method never
            // leaves sync_object_network held. It leaves is_sync_object_network_locked unchanged.
            try
            {
                // Only brightness and contrast from lmd_pvm_status.start are written here; bias
                // and gain on the monitor stay as they are.
                control_vmc_command.setBrightDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket,
                    lmd_pvm_status.start.brightness,
                    global_status.vmc_message_send_wait_time);
                control_vmc_command.setContrastDataLmd(
                    ref global_status.sdcpTcp,
                    sdcpPacket, 
                    lmd_pvm_status.start.contrast,
                    global_status.vmc_message_send_wait_time);
            }                
            finally
            {
                // message‘——pSingalCŠJn
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
        }

        /// <summary>
        /// BVME/BVM-E “ü¬µ÷̼°¹İ¼Ş§¯Ä
        /// </summary>
        private void threadMethodBvmAutoWbProcessing()
        {
            SysaRia.CIExyY target_chromaticity = new SysaRia.CIExyY();

            // ˆ—ó‘ÔˆÈ~
            methodInvokeBvmStatusMessage(processing_state);
            // Blocks until manual_reset_auto_wb is signalled. The same handle gates every stage
            // boundary below, so whichever thread controls it can hold the sequence between
            // stages. While the handle stays signalled, the waits return at once.
            manual_reset_auto_wb.WaitOne();

            // Stage order is fixed: initial setting, user white balance, end. Each stage starts
            // only after the previous one has returned and the handle has let the thread through.
            initialSettingBvmAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            // ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWb();
            // Third gate: endAutoWhiteBalance is not reached until this wait returns, so pausing
            // the handle here holds the sequence after the user stage.
            manual_reset_auto_wb.WaitOne();

            endAutoWhiteBalance();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
            // MessageBox.Show blocks this worker thread until the user dismisses the box, so the
            // form is closed only after that.
            try
            {
                // Invoke runs closeThisForm on the thread that owns the form's handle and waits
                // for it; a WinForms form must not be closed directly from a worker thread.
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Invoke throws if the handle is not created or the form is already disposed. The
                // message is only written to the console and the method returns normally.
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// BVME/BVM-E “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingBvmAutoWhiteBalance()
        {
            // Acquires the shared network lock before raising the flag, so
            // is_sync_object_network_locked is true only while this thread owns
            // sync_object_network. The lock spans both commands below, so no other thread's packet
            // can land between the start command and the hold setting.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustBVM_EF(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                // A code other than ErrorMsg.MNW_NO_ERROR is handed to errorInvoke. The hold
                // command below is still sent if errorInvoke returns.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // BVM® ‰F‘½²½¬Ûİ¸¼Þ]ÏÂOn/Off
                if (global_status.target_value_setting.is_contrast_bright_hold)
                {
                    // is_contrast_bright_hold in target_value_setting picks exactly one of the two
                    // hold commands, so exactly one hold command is sent on each run.
                    err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightHoldOn(
                                                        ref global_status.sdcpTcp,
                                                        sdcpPacket);
                    if (err_code != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(err_code);
                    }
                }
                else
                {
                    // The Off variant is sent whenever is_contrast_bright_hold is false.
                    err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightHoldOff(
                                                        ref global_status.sdcpTcp,
                                                        sdcpPacket);
                    if (err_code != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(err_code);
                    }
                }

            }
            finally
            {
                // Runs on both normal and exceptional exit, so a throw inside a command call still
                // releases sync_object_network and clears the flag.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// PVMA “ü¬µ÷̼°¹İ¼Ş§¯Ä
        /// </summary>
        private void threadMethodPvmaAutoWbProcessing()
        {
            SysaRia.CIExyY target_chromaticity = new SysaRia.CIExyY();

            // ˆ—ó‘ÔˆÈ~
            methodInvokePvmaStatusMessage(processing_state);
            // Same staged flow as the BVM thread, using the PVMA variant of each stage and of the
            // status message.
            manual_reset_auto_wb.WaitOne();

            initialSettingPvmaAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            autoWhiteBalanceUserWbPvma();

            // The gate sits after autoWhiteBalanceUserWbPvma returns. Holding the handle keeps
            // endAutoWhiteBalancePvma from running.
            manual_reset_auto_wb.WaitOne();

            endAutoWhiteBalancePvma();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);

            try
            {
                // The form is closed only after the completion box above has been dismissed.
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Failures of the close call are written to the console and otherwise dropped.
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// PVMA “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingPvmaAutoWhiteBalance()
        {
            // Same enter, flag, try and finally pattern as the BVM initial setting; both PVMA
            // commands go out under one hold of the lock.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E                
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustPVMA_EF(
                                                     ref global_status.sdcpTcp,
                                                     sdcpPacket);
                // A failed start command is handed to errorInvoke before the Y-adjustment mode is
                // chosen.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // PVMA® Y’²®Ý·Ï°ÄÞOn/Off
                if (global_status.target_value_setting.is_y_adjustment_pvma)
                {
                   // This block and the one below test is_y_adjustment_pvma and its negation, so
                   // exactly one of YAdjustmentModeOn and YAdjustmentModeOff is sent on each run.
                   err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModeOn(
                                                       ref global_status.sdcpTcp, sdcpPacket);
                    if (err_code != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(err_code);
                    }
                }

                if (!global_status.target_value_setting.is_y_adjustment_pvma)
                {
                    // Sent whenever is_y_adjustment_pvma is false, so the device is told the Off
                    // state explicitly rather than left unset.
                    err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModeOff(
                                                        ref global_status.sdcpTcp,
                                                        sdcpPacket);
                    if (err_code != ErrorMsg.MNW_NO_ERROR)
                    {
                        errorInvoke(err_code);
                    }
                }
            }
            finally
            {
                // Releasing the lock here lets the user white-balance stage and other senders
                // reach the monitor again.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// PVMA “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingPvmaAutoWhiteBalance()
        {
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // Runs the contrast/bright Y-adjustment command as a single locked step.
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecution(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Failures here go to errorInvokeDebug together with
                    // ERROR_MESSAGE_CONT_BRIT_INVALID, a different path from the errorInvoke used
                    // by the start commands.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// Sends the internal-signal-level calculation command under the network lock. It has the
        /// same shape as contrastSettingPvmaAutoWhiteBalance, only with a different command and
        /// error text.
        /// </summary>
        private void InternalSignalPvmaLmdaAutoWhiteBalance()
        {
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // “üÍM†«˜bŽæ“¾ƒPƒˆƒVƒýƒ‹“à•”M†ƒŒƒxƒ‹‚ðŽæ“¾
                err_code = control_vms_command.execAutoColorTemperatureAdjustInternalSignalLevelCalcExecution(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Failures are reported through errorInvokeDebug with
                    // ERROR_MESSAGE_INTERNAL_SIG_INVALID.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_INTERNAL_SIG_INVALID);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

        }

        /// <summary>
        /// Ã‚¼«“xŠŠ‚Q”ÍˆÍî•ñŽæ“¾(LMDA—p)
        /// </summary>
        private void ChromaticityCoarseAdjustment()
        {
            // Holds the network lock for the whole measure-and-send, including the sleep below, so
            // no other command reaches the monitor between the reading and the gain write; other
            // senders block for that time.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;

            try
            {
                // [‹P“xƒoƒbƒNƒ‰ƒCƒg’²®]‚Å’²®‚µ‚½‹P“x‚ª’Ê‰ß‚·‚é‚Ü‚Å‘Ò‚Â
                System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);

                SysaRia.CIExyY hogetasu;
                // readColorTempData returns a chromaticity and luminance reading (x, y, Y), taken
                // after the lmda_measure_wait_msec wait.
                hogetasu = readColorTempData();
                
                // conv_xyY_to_XYZ on global_status.make_matrix turns the reading into tristimulus
                // values X, Y and Z.
                XYZ_Value hoge = global_status.make_matrix.conv_xyY_to_XYZ(hogetasu);
                // These three rows are the standard XYZ-to-linear-RGB matrix for sRGB/BT.709
                // primaries. rfg, gf and bs are the linear red, green and blue content of the
                // measured colour.
                double rfg = 3.2409699 * hoge.X_data + -1.5373832 * hoge.Y_data + -0.4986108 * hoge.Z_data;
                double gf = -0.9692436 * hoge.X_data + 1.8759675 * hoge.Y_data + 0.0415551 * hoge.Z_data;
                double bs = 0.0556301 * hoge.X_data + -0.203977 * hoge.Y_data + 1.0569715 * hoge.Z_data;

                // kkk ends up as the largest of rfg, gf and bs; a tie picks the later channel,
                // which gives the same value. Example: rfg 0.8, gf 1.0 and bs 0.9 give kkk 1.0.
                double kkk = rfg;
                if (kkk <= gf)
                {
                    kkk = gf;
                }

                if (kkk <= bs)
                {
                    kkk = bs;
                }
                // Each channel is scaled so the strongest maps to 512 and the others follow in
                // proportion. For the example, 0.8 × 512 = 409.6 rounds to 410, green gives 512,
                // and 0.9 × 512 = 460.8 rounds to 461. Math.Round without a mode uses banker's
                // rounding, so an exact 460.5 would become 460.
                int gain_r = (int)Math.Round(rfg / kkk * 512.0);
                int gain_g = (int)Math.Round(gf / kkk * 512.0);
                int gain_b = (int)Math.Round(bs / kkk * 512.0);

                // All three gains go out in one sendMonitorGainVaule call while the lock is still
                // held. A non-success code is handed to errorInvoke.
                int err_code = sendMonitorGainVaule(gain_r, gain_g, gain_b);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }
            finally
            {
                // message‘——pSingalCŠJn
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// LMDA backlight setting
        /// </summary>
        private void BacklightSettingLmda(ushort target_hight)
        {
            // The whole search runs under the network lock, including every measurement wait, so
            // other senders block until the final backlight value has been written.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;

            try
            {
                // Puts the device into backlight setting before any backlight value is written.
                int err_code = control_vms_command.execAutoColorTemperatureAdjustBacklightSettingPvmaLmda(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // The search moves in steps of 10 within 0..100 and starts at 50.
                int backlight_min = 0;
                int backlight_max = 100;
                int backlight_value = 50;
                int measured_lumi = 0;
                // The goal is 10% above target_hight: for target_hight 100, target_lumi is 110.
                float target_lumi = target_hight * 1.1f;
                SysaRia.CIExyY measured = new SysaRia.CIExyY();

                // First write and probe happen at the midpoint value 50.
                err_code = control_vms_command.execSetAutoColorTempAdjBacklightValLmda(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket,
                                                    (short)backlight_value);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
                System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);
                measured = readColorTempData();
                // measured.Y is rounded to one decimal, away from zero, and the cast to ushort
                // then drops the fraction. Y 109.96 gives 110.0 and then 110, while Y 109.94 gives
                // 109.9 and then 109, so the comparisons below work in whole units.
                measured_lumi = (ushort)Math.Round((double)measured.Y, 1, MidpointRounding.AwayFromZero);

                // Three cases: a reading below the target steps up, a reading above it steps down,
                // and an equal reading keeps 50 and only the final write below is sent.
                if (target_lumi > measured_lumi)
                {
                    do
                    {
                        // Raises the setting by 10 until a reading reaches target_lumi; the first
                        // value whose reading is at least the target is kept. Example with target
                        // 110: 50 reads 80, 60 reads 95 and 70 reads 112, so 70 is kept.
                        backlight_value += 10;
                        // Once the step passes backlight_max, backlightLumiIsTooHigh is called
                        // with the last measured_lumi so the luminance message is shown on the UI
                        // thread.
                        if (backlight_value > backlight_max)
                        {
                            backlightLumiIsTooHigh(measured_lumi);
                        }
                        err_code = control_vms_command.execSetAutoColorTempAdjBacklightValLmda(
                                                            ref global_status.sdcpTcp,
                                                            sdcpPacket,
                                                            (short)backlight_value);
                        if (err_code != ErrorMsg.MNW_NO_ERROR)
                        {
                            errorInvoke(err_code);
                        }
                        System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);
                        measured = readColorTempData();
                        measured_lumi = (ushort)Math.Round((double)measured.Y, 1, MidpointRounding.AwayFromZero);
                    } while (target_lumi > measured_lumi);
                }
                else if (target_lumi < measured_lumi)
                {
                    // previous_value holds the last setting whose reading was still at or above
                    // target_lumi.
                    int previous_value = 0;
                    do
                    {
                        previous_value = backlight_value;
                        // Lowers the setting by 10 while readings stay at or above the target; the
                        // loop stops at the first reading below it.
                        backlight_value -= 10;
                        // Below backlight_min, backlightLumiIsTooLow receives the last
                        // measured_lumi.
                        if (backlight_value < backlight_min)
                        {
                            backlightLumiIsTooLow(measured_lumi);
                        }
                        err_code = control_vms_command.execSetAutoColorTempAdjBacklightValLmda(
                                                            ref global_status.sdcpTcp,
                                                            sdcpPacket,
                                                            (short)backlight_value);
                        if (err_code != ErrorMsg.MNW_NO_ERROR)
                        {
                            errorInvoke(err_code);
                        }
                        System.Threading.Thread.Sleep(global_status.lmda_measure_wait_msec);
                        measured = readColorTempData();
                        measured_lumi = (ushort)Math.Round((double)measured.Y, 1, MidpointRounding.AwayFromZero);
                    } while (target_lumi <= measured_lumi);
                    // Undoes the final step, so the chosen value is the lowest tried that still
                    // met the target. Example with target 110: 50 reads 140, 40 reads 120 and 30
                    // reads 105, so the loop stops at 30 and backlight_value goes back to 40.
                    backlight_value = previous_value;
                }

                // Writes the chosen value once more. In the downward case the device still holds
                // the last, too-low step, and this write restores the remembered one.
                err_code = control_vms_command.execSetAutoColorTempAdjBacklightValLmda(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket,
                                                    (short)backlight_value);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // Trace output only. After a downward search, measured.Y comes from the step that
                // was undone, not from the value just written.
                System.Console.WriteLine("last_set_backlight" + backlight_value.ToString());
                System.Console.WriteLine("last_set_backlight_probe" + measured.Y.ToString());
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// LMDA “ü¬µ÷̼°¹İ¼§¯Ä
        /// </summary>
        private void threadMethodLmdaAutoWbProcessing()
        {
            SysaRia.CIExyY target_chromaticity = new SysaRia.CIExyY();

            // ˆ—ó‘ÔˆÈ~
            methodInvokeLmdaStatusMessage(processing_state);
            // Same gated three-stage flow, using the LMDA status message and stages.
            manual_reset_auto_wb.WaitOne();

            initialSettingLmdaAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            // Runs only after the LMDA start command has been sent and the handle has let the
            // thread through again.
            autoWhiteBalanceUserWbLmda();
            manual_reset_auto_wb.WaitOne();

            // The end stage follows the third gate; the completion box comes only after it
            // returns.
            endAutoWhiteBalanceLmda();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);

            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Close failures are written to the console only.
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// LMDA “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingLmdaAutoWhiteBalance()
        {
            // Takes the network lock for a single command; LMDA has no hold or Y-adjustment mode
            // step here, unlike the other models.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustLMDA_EF(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                // A failed start is handed to errorInvoke before the lock is released in the
                // finally block.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }            
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }
        #region ƒƒbƒZ[ƒW•\Ž¦
        /// <summary>
        /// ‹P“x•s’ÒY°Øİ½ÈÓ°·Þx
        /// </summary>
        public void backlightLumiIsTooHigh(int target_lumi)
        {
            // string.Format puts the number into the ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MAX text,
            // so the resource needs a {0} placeholder for it to appear. A placeholder with a
            // higher index would make Format throw.
            string message_str = string.Format(Properties.Resources.ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MAX, target_lumi);

            //–­²ÄÞØ±İÓ°Ìß³‚©‚çÃŞØ±Ñ¯½‚Ö–ß‚·ˆ—
            this.Invoke(new MethodInvoker(delegate()
            {
                // Invoke runs the delegate on the UI thread and blocks the caller until it
                // finishes, so backlightLumiErrorMessage has completed before BacklightSettingLmda
                // moves on.
                backlightLumiErrorMessage(message_str);
            }
            ));
        }

        /// <summary>
        /// ‹P“x•s‘«Y°Øİ½ÈÓ°·Þx
        /// </summary>
        public void backlightLumiIsTooLow(int target_lumi)
        {
            // Same as the too-high case, but formatted with
            // ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MIN.
            string message_str = string.Format(Properties.Resources.ERROR_MESSAGE_LMDA_TARGET_LUMINANCE_MIN, target_lumi);
            
            //–­²ÄÞØ±İÓ°Ìß³‚©‚çÃŞØ±Ñ¯½‚Ö–ß‚·ˆ—
            this.Invoke(new MethodInvoker(delegate()
            {
                // Marshalled synchronously to the UI thread, like the too-high message.
                backlightLumiErrorMessage(message_str);
            }
            ));
        }
        #endregion
        /// <summary>
        /// BVMX “ü¬µ÷̼°¹İ¼Ş§¯Ä
        /// </summary>
        private void threadMethodBvmxAutoWbProcessing()
        {

            // ˆ—ó‘ÔˆÈ~
            methodInvokeBvmxStatusMessage(processing_state);
            // BVMX uses the same gated sequence as the other models, with its own stage methods.
            manual_reset_auto_wb.WaitOne();

            initialSettingBvmxAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            //ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWbBvmx();
            manual_reset_auto_wb.WaitOne();

            // Reached only after the third wait returns.
            endAutoWhiteBalanceBvmx();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);

            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into DEBUG builds, so in release builds a
                // failed close leaves no output at all.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// BVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingBvmxAutoWhiteBalance()
        {
            // Lock and flag handling matches the other initial-setting methods; both BVMX commands
            // go out under one hold of the lock.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustBvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                // A start failure goes to errorInvoke; the mode command below follows if
                // errorInvoke returns.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // “ü¬µ³°¼ÚÝâÀÊßØƒ‚[ƒhİ’è
                err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModeBvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket, 
                                                    global_status.target_value_setting.is_y_adjustment_bvmx);
                // Unlike PVMA's separate On and Off commands, the BVMX Y-adjustment mode is one
                // command that takes is_y_adjustment_bvmx as its argument.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }            
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// BVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingBvmxAutoWhiteBalance()
        {
            // Wraps one command in the network lock and the is_sync_object_network_locked flag.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Reports failures with ERROR_MESSAGE_CONT_BRIT_INVALID through
                    // errorInvokeDebug, as the PVMA version does.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }

            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }


        /// <summary>
        /// BVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void InternalSignalBvmxAutoWhiteBalance()
        {
            // Locked single command for the BVMX internal-signal-level calculation.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // “üÍM†«˜bŽæ“¾ƒPƒˆƒVƒýƒ‹“à•”M†ƒŒƒxƒ‹‚ðŽæ“¾
                err_code = control_vms_command.execAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionBvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Failures here carry ERROR_MESSAGE_INTERNAL_SIG_INVALID.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_INTERNAL_SIG_INVALID);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }



        /// <summary>
        /// PVMX “ü¬µ÷̼°¹İ¼§¯Ä
        /// </summary>
        private void threadMethodPvmxAutoWbProcessing()
        {
            // PVMX posts its status message first, then waits at the first gate.
            methodInvokePvmxStatusMessage(processing_state);
            manual_reset_auto_wb.WaitOne();

            // Sends the PVMX start and Y-adjustment mode before the user stage can run.
            initialSettingPvmxAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            //ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWbPvmx();
            manual_reset_auto_wb.WaitOne();

            // The PVMX end stage runs after the third gate.
            endAutoWhiteBalancePvmx();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Failed closes reach only the debug output.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// PVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingPvmxAutoWhiteBalance()
        {
            // Holds the network lock across the PVMX start and mode commands.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustPvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // “ü¬µ³°¼ÚÝâÀÊßØƒ‚[ƒhİ’è
                err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModePvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket,
                                                    global_status.target_value_setting.is_y_adjustment_pvmx);
                // is_y_adjustment_pvmx is passed straight to the mode command, so one command
                // covers both states.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// PVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingPvmxAutoWhiteBalance()
        {
            // Locked single command; the flag is cleared together with the release in finally.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // errorInvokeDebug receives the contrast/bright error text on failure.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }

            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// PVMX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void InternalSignalPvmxAutoWhiteBalance()
        {
            // Locked single command for the PVMX internal-signal-level calculation.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // “üÍM†«˜bŽæ“¾ƒPƒˆƒVƒýƒ‹“à•”M†ƒŒƒxƒ‹‚ðŽæ“¾
                err_code = control_vms_command.execAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionPvmx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Failures are reported with the internal-signal error text.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_INTERNAL_SIG_INVALID);
                }

            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// BVMHX “ü¬µ÷̼°¹İ¼§¯Ä
        /// </summary>
        private void threadMethodBvmhxAutoWbProcessing()
        {
            // ˆ—ó‘ÔˆÈ~
            methodInvokeBvmhxStatusMessage(processing_state);
            // BVMHX follows the same four waits and stages.
            manual_reset_auto_wb.WaitOne();

            initialSettingBvmhxAutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            // ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWbBvmhx();

            // Gate between autoWhiteBalanceUserWbBvmhx and endAutoWhiteBalanceBvmhx.
            manual_reset_auto_wb.WaitOne();

            endAutoWhiteBalanceBvmhx();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);

            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Debug-only output if the close cannot be marshalled.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// BVMHX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingBvmhxAutoWhiteBalance()
        {
            // The BVMHX start and mode commands share one hold of the lock.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustBvmhx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // “ü¬µ³°¼ÚÝâÀÊßØƒ‚[ƒhİ’è
                err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModeBvmhx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket, 
                                                    global_status.target_value_setting.is_y_adjustment_bvmhx);
                // The mode command takes is_y_adjustment_bvmhx as its argument; its failure is
                // handled the same way as a start failure.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// BVMHX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingBvmhxAutoWhiteBalance()
        {
            // Locked single command; released even if the call throws.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhx(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Same error text as the other contrast/bright steps.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }



        /// <summary>
        /// BVMHX “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void InternalSignalBvmhxAutoWhiteBalance()
        {
        }



        /// <summary>
        /// PVMXxxx00 “ü¬µ÷̼°¹İ¼§¯Ä
        /// </summary>
        private void threadMethodPvmxxx00AutoWbProcessing()
        {
            // Status first, then the first gate, as in the other threads.
            methodInvokePvmxxx00StatusMessage(processing_state);
            manual_reset_auto_wb.WaitOne();

            initialSettingPvmxxx00AutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            //ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWbPvmxxx00();
            manual_reset_auto_wb.WaitOne();

            // End stage for Pvmxxx00 after the third gate.
            endAutoWhiteBalancePvmxxx00();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Close failures go to debug output only.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// PVMXxxx00 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingPvmxxx00AutoWhiteBalance()
        {
            // Start and Y-adjustment mode for Pvmxxx00 under one hold of the lock.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustPvmxxx00(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // “ü¬µ³°¼ÚÝâÀÊßØƒ‚[ƒhİ’è
                err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModePvmxxx00(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket,
                                                    global_status.target_value_setting.is_y_adjustment_pvmxxx00);
                // The mode comes from is_y_adjustment_pvmxxx00 and is passed as an argument.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// PVMXxxx00 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingPvmxxx00AutoWhiteBalance()
        {
            // Locked single command.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmxxx00(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Failures go to errorInvokeDebug with the contrast/bright text.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }

            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }


        /// <summary>
        /// PVMXxxx00 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void InternalSignalPvmxxx00AutoWhiteBalance()
        {
        }

        /// <summary>
        /// BVMHX xxx10 “ü¬µ÷̼°¹İ¼§¯Ä
        /// </summary>
        private void threadMethodBvmhxxx10AutoWbProcessing()
        {
            // Bvmhxxx10 runs the same staged sequence.
            methodInvokeBvmhxxx10StatusMessage(processing_state);
            manual_reset_auto_wb.WaitOne();

            initialSettingBvmhxxx10AutoWhiteBalance();
            manual_reset_auto_wb.WaitOne();

            // ƒƒJ‚ªŽc‚éˆ—
            autoWhiteBalanceUserWbBvmhxxx10();

            // Last gate before endAutoWhiteBalanceBvmhxxx10.
            manual_reset_auto_wb.WaitOne();

            endAutoWhiteBalanceBvmhxxx10();

            // ’²®Š®—¹‚Ì•\Ž¦
            MessageBox.Show(Properties.Resources.AUTO_WB_PROCESS_MESSAGE_ADJUST_FINISH,
                            Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);

            try
            {
                this.Invoke(new MethodInvoker(closeThisForm));
            }
            catch (Exception ex)
            {
                // Close failures reach debug output only.
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// BVMHX xxx10 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void initialSettingBvmhxxx10AutoWhiteBalance()
        {
            // Start and mode commands for Bvmhxxx10 share one hold of the lock.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                // «“x’²®ŠJn E‚E‚E
                err_code = control_vms_command.execStartAutoColorTemperatureAdjustBvmhxxx10(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }

                // “ü¬µ³°¼ÚÝâÀÊßØƒ‚[ƒhİ’è
                err_code = control_vms_command.execAutoColorTemperatureAdjustYAdjustmentModeBvmhxxx10(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket, 
                                                    global_status.target_value_setting.is_y_adjustment_bvmhxxx10);
                // is_y_adjustment_bvmhxxx10 selects the mode through the command's argument.
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(err_code);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }

        /// <summary>
        /// BVMHX xxx10 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void contrastSettingBvmhxxx10AutoWhiteBalance()
        {
            // Locked single command with the flag raised while it is held.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            int err_code;

            // Lock‚µ‚Ä—áŠO”­¶‚³‚¹‚é‚Æsocket‚É“Ç¿ÝÃŞ°À‚ªc‚Á‚Ä‚Ü‚ˆ—Ž~‚È‚·
            try
            {
                err_code = control_vms_command.execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhxxx10(
                                                    ref global_status.sdcpTcp,
                                                    sdcpPacket);
                if (err_code != ErrorMsg.MNW_NO_ERROR)
                {
                    // Uses the contrast/bright error text, like every contrast setting method
                    // here.
                    errorInvokeDebug(err_code, Properties.Resources.ERROR_MESSAGE_CONT_BRIT_INVALID);
                }

            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }
        }



        /// <summary>
        /// BVMHX xxx10 “ü¬µ÷̼°¹İ¼Þ Ø·çİ’è
        /// </summary>
        private void InternalSignalBvmhxxx10AutoWhiteBalance()
        {
        }

        /// <summary>
        /// ‹P“x•s‘«Øİ½ÈÓ°¼Þ¸x
        /// </summary>
        public void backlightLumiErrorMessage(string message_str)
        {
            //І°Ìß³’²®’†‚Ìte“¤‚É±½°À“`‚¦‚ÄI—¹
            AutoAdjustProcessErrorCommon(message_str);
        }

        /// <summary>
        /// ƒpƒlƒ‹•â³’²®(SVC—p)
        /// </summary>
        private void autoWhiteBalancePanelCorrect()
        {
            // ƒpƒlƒ‹•â³Bias’l‚ðŽæ“¾
            getPanelCorrectBiasData();

            // ƒpƒlƒ‹•â³Gain’l‚ðŽæ“¾
            getPanelCorrectGainData();

            // ‚±‚±‚©‚çˆ—ó‘Ô‚ð‘Å‚¿‚ð’²®’†‚ÉƒŠƒZƒbƒg
            processing_state = 2;
            // Once the bias and gain data have been fetched, the BVM status message is refreshed
            // with processing_state 2.
            methodInvokeBvmStatusMessage(processing_state);

            // WINDOWSO ƒƒbƒZ[ƒW‚ªCOMPLETE‚É‚È‚Á‚½‚ç
            set_jeti_probe_sync_on();

            // Alternates gain and bias passes until calc_setting_value.isPanelCorrectDone reports
            // completion. The loop leaves only through the two breaks.
            do
            {
                // Checked before the first gain pass, so nothing is adjusted if correction is
                // already complete on entry.
                if (calc_setting_value.isPanelCorrectDone())
                {
                    break;
                }
                // Gain(ChromaticityNŒŸ¼–‚Ï°‚¾‚¯)’²®
                autoWhiteBalancePanelCorrectGain();
                // Example: if the first gain pass completes the correction, this break fires and
                // the bias pass is skipped.
                if (calc_setting_value.isPanelCorrectDone())
                {
                    break;
                }
                // Bias’²®
                autoWhiteBalancePanelCorrectBias();
            } while (true );
        }
    }
}
