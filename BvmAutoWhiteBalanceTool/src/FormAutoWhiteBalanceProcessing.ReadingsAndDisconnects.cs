/*
 * Runs the probe-reading, read-back and shutdown side of the auto white balance form. Each probe
 * reading goes through readColorTempData, which waits on manual_reset_auto_wb and holds
 * sync_object_probe during the read; callers then push the values to the UI thread through
 * writeCurrentValue and screen them with the range checks. Monitor commands go through
 * control_vms_command over global_status.sdcpTcp while holding sync_object_network, and values
 * read back are stored in global_status.currentSettingValue. Cancel and the two disconnect
 * handlers reset manual_reset_auto_wb so later reads block, then tear down per monitor type and
 * close the form. Most error handlers choose a resource message, some from the stored gain values,
 * and pass it to AutoAdjustProcessErrorCommon.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SysaRia;
using MonitorNetwork;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : System.Windows.Forms.Form
    {
        #region BVM HX xxx10 end
        /// <summary>
        /// Publishes state 5, then sends the end command for the BVM_HX_xxx10 type while holding
        /// the network lock. A failed command is reported through errorInvoke and the method still
        /// returns normally, because it has no return value for the caller to check.
        /// </summary>
        private void endAutoWhiteBalanceBvmhxxx10()
        {
            processing_state = 5;
            methodInvokeBvmhxxx10StatusMessage(processing_state);
            int retVal;
            // The locked flag is set only after Enter succeeds and cleared before Exit. It is
            // therefore true only while this thread owns sync_object_network, which is what the
            // disconnect handlers rely on when they read it.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // If the command throws, the finally block still clears the flag and releases the
                // lock, so the network is never left locked.
                retVal = control_vms_command.execEndAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                if (ErrorMsg.MNW_NO_ERROR != retVal)
                {
                    errorInvoke(retVal);
                }
            }
            finally
            {
                global_status.is_sync_object_network_locked = false;
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
        }
        #endregion

        #region read and check probe data

        /// <summary>
        /// Takes a reading for a bias step and shows it. Luminance goes in the low field and the
        /// high field shows a dash placeholder.
        /// </summary>
        private SysaRia.CIExyY readMonitorColorTempBiasData()
        {
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();
            // The CIExyY built on the line above is replaced by the returned one. This call can
            // block inside readColorTempData until manual_reset_auto_wb is set.
            xyY_data = readColorTempData();
            // The x and y strings are built by prefixing "0" and arithmeticPoint to the integer
            // x3/y3. For example, with arithmeticPoint "." and x3 = 313, the display is "0.313".
            current_value_x = "0" + arithmeticPoint + xyY_data.x3.ToString();
            current_value_y = "0" + arithmeticPoint + xyY_data.y3.ToString();
            current_value_high = "----";
            // The "0.0" format rounds writeY to one decimal. For example, 123.46 is shown as
            // "123.5".
            current_value_low = xyY_data.writeY.ToString("0.0");
            // The display is refreshed only in processing states 2 and 3. In any other state the
            // current_value fields are still updated but not painted.
            if (processing_state == 2 || processing_state == 3)
            {
                this.Invoke(new MethodInvoker(writeCurrentValue));
            }
            return xyY_data;
        }

        /// <summary>
        /// Gain counterpart of readMonitorColorTempBiasData. Luminance goes in the high field, and
        /// the display is refreshed in every processing state.
        /// </summary>
        private SysaRia.CIExyY readMonitorColorTempGainData()
        {
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();
            xyY_data = readColorTempData();
            current_value_x = "0" + arithmeticPoint + xyY_data.x3.ToString();
            current_value_y = "0" + arithmeticPoint + xyY_data.y3.ToString();
            current_value_high = xyY_data.writeY.ToString("0.0");
            current_value_low = "----";
            // Invoke is synchronous, so the worker thread waits until the UI thread has run
            // writeCurrentValue before the reading is returned.
            this.Invoke(new MethodInvoker(writeCurrentValue));
            return xyY_data;
        }

        /// <summary>
        /// Reads the probe and shows the reading through the gain display helper. The unmodified
        /// reading is returned to the caller for checking.
        /// </summary>
        private SysaRia.CIExyY readMonitorColorTempLmdPvmGainData()
        {
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();
            xyY_data = readColorTempData();
            write_gain_data_form_lmd_pvm_gain(xyY_data);
            return xyY_data;
        }

        /// <summary>
        /// Same as the gain variant above, but shows the reading through the bias display helper.
        /// </summary>
        private SysaRia.CIExyY readMonitorColorTempLmdPvmBiasData()
        {
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();
            xyY_data = readColorTempData();
            write_gain_data_form_lmd_pvm_bias(xyY_data);
            return xyY_data;
        }

        /// <summary>
        /// Sets x, y and the high field from the reading, then repaints on the UI thread.
        /// current_value_low is not assigned, so it keeps whatever an earlier reading left in it.
        /// </summary>
        private void write_gain_data_form_lmd_pvm_gain(SysaRia.CIExyY xyY_data)
        {
            current_value_x = "0" + arithmeticPoint + xyY_data.x3.ToString();
            current_value_y = "0" + arithmeticPoint + xyY_data.y3.ToString();
            current_value_high = xyY_data.writeY.ToString("0.0");
            this.Invoke(new MethodInvoker(writeCurrentValue));
        }

        /// <summary>
        /// Writes the same three fields as the gain helper, including current_value_high, and
        /// leaves current_value_low unchanged before the synchronous repaint.
        /// </summary>
        private void write_gain_data_form_lmd_pvm_bias(SysaRia.CIExyY xyY_data)
        {
            current_value_x = "0" + arithmeticPoint + xyY_data.x3.ToString();
            current_value_y = "0" + arithmeticPoint + xyY_data.y3.ToString();
            current_value_high = xyY_data.writeY.ToString("0.0");
            this.Invoke(new MethodInvoker(writeCurrentValue));
        }

        /// <summary>
        /// Shared probe read used by every readMonitor* method. It blocks while auto white balance
        /// is paused, serialises probe access, and returns a reading whose x3, y3 and Y are zero
        /// when the probe reports anything other than LPS_SUCCESS.
        /// </summary>
        private SysaRia.CIExyY readColorTempData()
        {
            // Cancel and both disconnect handlers call Reset on this event. Once that happens, a
            // worker arriving here waits instead of touching the probe.
            manual_reset_auto_wb.WaitOne();
            probe_status probeStatus;
            SysaRia.CIExyY xyY_data = new SysaRia.CIExyY();
            // sync_object_probe keeps probe reads from different threads from overlapping. The
            // locked flag lets the disconnect handlers decide whether to try releasing this lock.
            System.Threading.Monitor.Enter(global_status.sync_object_probe);
            global_status.is_sync_object_probe_locked = true;
            try
            {
                // The raw status returned by probe.read is cast to probe_status. The reading is
                // filled in through the ref argument.
                probeStatus = (probe_status)global_status.probe.read(ref xyY_data);
            }
            finally
            {
                // The probe lock is released before the flag is cleared, so a disconnect handler
                // that sees the flag still set may try to exit a monitor this thread no longer
                // holds; both disconnect handlers guard that exit with a catch.
                System.Threading.Monitor.Exit(global_status.sync_object_probe);
                global_status.is_sync_object_probe_locked = false;
            }
            // Zeroing a failed reading guarantees that both range checks reject it, because x3 = 0
            // is below their lower bound of 50. writeY is left as read, so the display may still
            // show a luminance.
            if (probeStatus != probe_status.LPS_SUCCESS)
            {
                xyY_data.x3 = 0;
                xyY_data.y3 = 0;
                xyY_data.Y = 0.0F;
            }
            return xyY_data;
        }

        /// <summary>
        /// Validates a gain-step reading. x3 and y3 must lie in 50..color_data_max inclusive. Y is
        /// limited to lumi_high_min..lumi_high_max only for the monitor types listed below, or when
        /// contrast adjustment is enabled.
        /// </summary>
        private bool checkCIExyYDataGain(SysaRia.CIExyY xyY_data)
        {
            // Bounds are inclusive. x3 = 50 or x3 = color_data_max passes, while 49 fails. The
            // failed-read reading of zero fails here before y3 or Y is examined.
            if (xyY_data.x3 > color_data_max || xyY_data.x3 < 50)
            {
                return false;
            }
            else if (xyY_data.y3 > color_data_max || xyY_data.y3 < 50)
            {
                return false;
            }
            // The negated chain of "not equal" tests is true when connected_monitor is any one of
            // the eight listed types. The luminance test is also applied to every other type
            // whenever is_adjust_contrast_pvm_lmd is true.
            if ( !( global_status.connected_monitor != McLineupType.BVM &&  
                   global_status.connected_monitor != McLineupType.PVM_A && 
                   global_status.connected_monitor != McLineupType.LMDa && 
                   global_status.connected_monitor != McLineupType.BVMx && 
                   global_status.connected_monitor != McLineupType.PVMx && 
                   global_status.connected_monitor != McLineupType.BVM_HX && 
                   global_status.connected_monitor != McLineupType.PVM_HX_xxx00 && 
                   global_status.connected_monitor != McLineupType.BVM_HX_xxx10 ) || 
                   global_status.target_value_setting.is_adjust_contrast_pvm_lmd == true )
            {
                if (xyY_data.Y > lumi_high_max || xyY_data.Y < lumi_high_min)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates a bias-step reading. It uses the same x3/y3 window as the gain check, with Y
        /// limited to lumi_low_min..lumi_low_max.
        /// </summary>
        private bool checkCIExyYDataBias(SysaRia.CIExyY xyY_data)
        {
            if (xyY_data.x3 > color_data_max || xyY_data.x3 < 50)
            {
                return false;
            }
            else if (xyY_data.y3 > color_data_max || xyY_data.y3 < 50)
            {
                return false;
            }
            // This condition is true only when the monitor is BVM, PVM_A, BVMx or PVMx. For every
            // other type, Y is not checked at all in bias steps.
            if ( !(global_status.connected_monitor != McLineupType.BVM &&  
                 global_status.connected_monitor != McLineupType.PVM_A &&
                 global_status.connected_monitor != McLineupType.BVMx) ||
                 global_status.connected_monitor == McLineupType.PVMx)
            {
                if (xyY_data.Y > lumi_low_max || xyY_data.Y < lumi_low_min)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region GetSettingValue
        /// <summary>
        /// Reads the user white balance bias for R, G and B from the monitor, using the command
        /// that matches connected_monitor. It returns the command's error code.
        /// </summary>
        private int getUserWbBiasData()
        {
            int retVal;
            int r, g, b;

            // Only the monitor is taken here; is_sync_object_network_locked is not set. A
            // disconnect handler reading that flag during this call therefore sees it as false.
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            try
            {
                // PVM_A and LMDa share one command. Any type not named in this chain, including
                // LMD_V2 and PVM_V2, uses the generic command in the final else.
                if(global_status.connected_monitor == McLineupType.PVM_A || global_status.connected_monitor == McLineupType.LMDa)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVMx)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValueBvmx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.PVMx)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValuePvmx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVM_HX)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValueBvmhx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValuePvmxxx00(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValueBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbBiasValue(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
            // The stored bias values change only on success. On failure, currentSettingValue keeps
            // the previous values, errorInvoke reports the code, and the code is still returned.
            if (ErrorMsg.MNW_NO_ERROR == retVal)
            {
                global_status.currentSettingValue.UserWbBiasR = r;
                global_status.currentSettingValue.UserWbBiasG = g;
                global_status.currentSettingValue.UserWbBiasB = b;
            }
            else
            {
                errorInvoke(retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Gain counterpart of getUserWbBiasData. It uses the same per-type dispatch, lock handling
        /// and store-on-success rule.
        /// </summary>
        private int getUserWbGainData()
        {
            int retVal;
            int r, g, b;


            System.Threading.Monitor.Enter(global_status.sync_object_network);
            try
            {
                if(global_status.connected_monitor == McLineupType.PVM_A || global_status.connected_monitor == McLineupType.LMDa)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValuePvmaLmda(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVMx)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValueBvmx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.PVMx)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValuePvmx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVM_HX)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValueBvmhx(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValuePvmxxx00(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else if(global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValueBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
                else
                {
                    retVal = control_vms_command.execGetAutoColorTemperatureUserWbGainValue(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR == retVal)
            {
                // The is*UserWBGainRangeOver checks read these stored values. A range error
                // message therefore reflects the last successful gain read.
                global_status.currentSettingValue.UserWbGainR = r;
                global_status.currentSettingValue.UserWbGainG = g;
                global_status.currentSettingValue.UserWbGainB = b;
            }
            else
            {
                errorInvoke(retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the panel-correction bias with a single command for every monitor type. The values
        /// come back as Int16 and are stored only on success.
        /// </summary>
        private int getPanelCorrectBiasData()
        {
            int retVal;
            Int16 r, g, b;

            System.Threading.Monitor.Enter(global_status.sync_object_network);
            try
            {
                retVal = control_vms_command.execGetAutoColorTemperaturePanelCorrectBiasValue(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR == retVal)
            {
                global_status.currentSettingValue.PanelCorrectBiasR = r;
                global_status.currentSettingValue.PanelCorrectBiasG = g;
                global_status.currentSettingValue.PanelCorrectBiasB = b;
            }
            else
            {
                errorInvoke(retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the panel-correction gain as floats with a single command for every type, storing
        /// them only on success.
        /// </summary>
        private int getPanelCorrectGainData()
        {
            int retVal;
            float r, g, b;

            System.Threading.Monitor.Enter(global_status.sync_object_network);
            try
            {
                retVal = control_vms_command.execGetAutoColorTemperaturePanelCorrectGainValue(ref global_status.sdcpTcp, sdcpPacket, out r, out g, out b);
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
            }
            if (ErrorMsg.MNW_NO_ERROR == retVal)
            {
                global_status.currentSettingValue.PanelCorrectGainR = r;
                global_status.currentSettingValue.PanelCorrectGainG = g;
                global_status.currentSettingValue.PanelCorrectGainB = b;
            }
            else
            {
                errorInvoke(retVal);
            }
            return retVal;
        }
        #endregion

        #region LuminanceSensorCalibration
        /// <summary>
        /// Optionally runs the built-in luminance sensor calibration. It starts the calibration,
        /// polls its status until the status is anything other than 1, then either reports an error
        /// and ends the calibration, or applies it and ends it.
        /// </summary>
        private void luminanceSensorCalibration()
        {
            int retVal=0;
            // Models without a built-in sensor return immediately, and no command is sent.
            if (isHaveBuildInLunminaceSensor())
            {
                FormSelectLuminamceSensorCalibration formSelectLuminamceSensorCalibration = new FormSelectLuminamceSensorCalibration();
                // Any dialog result other than Yes skips the calibration.
                if (formSelectLuminamceSensorCalibration.ShowDialog() == DialogResult.Yes)
                {
                    // State 4 is set before the start command. A probe disconnect during
                    // calibration on BVM, PVM_A or LMDa then sends the cancel and end calibration
                    // commands instead of the cancel-adjust command.
                    processing_state = 4;
                    methodInvokeBvmStatusMessage(processing_state);
                    System.Threading.Monitor.Enter(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = true;
                    bool calibrationExecutionFlag, calibrationExecutionErrorFlag;
                    try
                    {
                        // A failed start is reported, but polling still begins afterwards.
                        retVal = control_vms_command.execStartLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                        if (ErrorMsg.MNW_NO_ERROR != retVal)
                        {
                            errorInvoke(retVal);
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = false;
                    }
                    // The error flag starts false, so status values 0 and 0x10 end the loop as a
                    // success and lead to the apply path.
                    calibrationExecutionFlag = true; calibrationExecutionErrorFlag = false;
                    // The network lock is taken and released on each poll instead of being held
                    // for the whole calibration. This gives other threads, such as
                    // disonnectProbe's TryEnter, a chance to acquire it between polls.
                    while (calibrationExecutionFlag)
                    {
                        byte execStatus;
                        System.Threading.Monitor.Enter(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = true;
                        try
                        {
                            // execStatus is an out argument, so it always has a value after the
                            // call, even when retVal reports an error.
                            retVal = control_vms_command.execGetLuminanceSensorCalibrationExecutionStatus(ref global_status.sdcpTcp, sdcpPacket, out execStatus);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                errorInvoke(retVal);
                            }
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(global_status.sync_object_network);
                            global_status.is_sync_object_network_locked = false;
                        }

                        // Only status 1 keeps polling. Every other value ends the loop; 0x20, 0x21
                        // and any unlisted status select an error message.
                        switch (execStatus)
                        {
                            case (byte)0:
                                calibrationExecutionFlag = false;
                                break;
                            case (byte)1:
                                calibrationExecutionFlag = true;
                                break;
                            // Status 2 is the only case that sets processing_state to 8. That
                            // later triggers the finished message, and it also makes a probe
                            // disconnect send nothing on BVM, PVM_A and LMDa.
                            case (byte)2:
                                processing_state = 8;
                                calibrationExecutionFlag = false;
                                calibrationExecutionErrorFlag = false;
                                break;
                            case (byte)0x10:
                                calibrationExecutionFlag = false;
                                calibrationExecutionErrorFlag = false;
                                break;
                            case (byte)0x20:
                                calibrationExecutionFlag = false;
                                calibrationExecutionErrorFlag = true;
                                calibration_error_message = Properties.Resources.ERROR_MESSAGE_CALIBRATION_LUMI_SEN;
                                break;
                            case (byte)0x21:
                                calibrationExecutionFlag = false;
                                calibrationExecutionErrorFlag = true;
                                calibration_error_message = Properties.Resources.ERROR_MESSAGE_CALIBRATION_TEMP_SEN;
                                break;
                            // Unknown status codes are treated as errors with the generic
                            // return-code message, not as "still running".
                            default:
                                calibrationExecutionFlag = false;
                                calibrationExecutionErrorFlag = true;
                                calibration_error_message = Properties.Resources.ERROR_MESSAGE_CALIBRATION_RET_CODE;
                                break;
                        }
                        // The same EX_LOCK_TIMEOUT value, passed as milliseconds, is used as the
                        // delay between polls.
                        System.Threading.Thread.Sleep(EX_LOCK_TIMEOUT);
                    }
                    // The error path shows the message on the UI thread through Invoke before
                    // sending the end command, so the end command waits until the user has
                    // dismissed the message box.
                    if (calibrationExecutionErrorFlag == true)
                    {
                        this.Invoke(new MethodInvoker(errorMessageCalibration));
                        System.Threading.Monitor.Enter(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = true;
                        try
                        {
                            retVal = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                errorInvoke(retVal);
                            }
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(global_status.sync_object_network);
                            global_status.is_sync_object_network_locked = false;
                        }
                    }
                    else
                    {
                        System.Threading.Monitor.Enter(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = true;
                        try
                        {
                            // Apply and end are sent back to back in one lock hold. The end
                            // command is sent even if apply failed, and each failure is reported
                            // separately.
                            retVal = control_vms_command.execApplyLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                errorInvoke(retVal);
                            }
                            retVal = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                errorInvoke(retVal);
                            }
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(global_status.sync_object_network);
                            global_status.is_sync_object_network_locked = false;
                        }
                        // After a successful loop exit with status 0 or 0x10, processing_state is
                        // still 4, so no finished message is shown.
                        if (processing_state == 8)
                        {
                            this.Invoke(new MethodInvoker(messageLuminauceCalibrationFinished));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke and shows the message selected by the polling loop.
        /// </summary>
        private void errorMessageCalibration()
        {
            message_box_error_message(calibration_error_message);
        }

        /// <summary>
        /// Runs on the UI thread. Cancel is disabled before the modal box is shown, so the user
        /// cannot start a cancel while the message is open.
        /// </summary>
        private void messageLuminauceCalibrationFinished()
        {
            button_Cancel.Enabled = false;
            System.Windows.Forms.MessageBox.Show(this, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_MESSAGE_CALIBRATION_FINISH, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE, System.Windows.Forms.MessageBoxButtons.OK);
        }

        /// <summary>
        /// True only when the model name exactly matches one of the two listed strings. The
        /// comparison is case-sensitive, and any other model name gives false.
        /// </summary>
        private bool isHaveBuildInLunminaceSensor()
        {
            return (global_status.select_monitor_setting.model_name == "BVM-E170" || global_status.select_monitor_setting.model_name == "BVM-F170") ? true : false;
        }
        #endregion

        /// <summary>
        /// Cancel handler. It pauses probe reads, sends the cancel routine for the connected
        /// monitor type, then closes the form.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Resetting the event first makes the worker block at its next probe read. This stops
            // a new measurement from starting while cancel commands are being sent.
            manual_reset_auto_wb.Reset();
            // Disabling the button first prevents a second click from running the cancel routine
            // again.
            button_Cancel.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            // LMD_V2 and PVM_V2 share resetMonitorStateLmdPvm. A type not listed here, such as
            // None after close_monitor_network_connection, skips straight to closing the form.
            if (global_status.connected_monitor == McLineupType.BVM)
            {
                cancelBvmAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.PVM_A)
            {
                cancelPvmaAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.LMDa)
            {
                cancelLmdaAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.LMD_V2)
            {
                resetMonitorStateLmdPvm();
            }
            else if (global_status.connected_monitor == McLineupType.PVM_V2)
            {
                resetMonitorStateLmdPvm();
            }
            else if (global_status.connected_monitor == McLineupType.BVMx)
            {
                cancelBvmxAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.PVMx)
            {
                cancelPvmxAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.BVM_HX)
            {
                cancelBvmhxAutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
            {
                cancelPvmxxx00AutoWhiteBalance();
            }
            else if (global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
            {
                cancelBvmhxxx10AutoWhiteBalance();
            }
            closeThisForm();
        }

        /// <summary>
        /// Handles a lost network connection. No monitor commands are sent; the handler stops the
        /// worker, releases the probe lock if needed, drops the connection and closes the form.
        /// </summary>
        public void disonnectNetwork()
        {
            // In processing states 6 and 7 this handler does nothing at all, and the form stays
            // open.
            if (processing_state == 6 || processing_state == 7)
            {

            }
            else
            {
                // The event is reset before the thread is aborted, so a worker that is still
                // running blocks at its next probe read.
                manual_reset_auto_wb.Reset();
                abortAutoWbThread();
                // The flag can still be set when the aborted worker was inside the probe read.
                // Exit from a thread that does not own the monitor throws, so the exception is
                // only written to the console.
                if (global_status.is_sync_object_probe_locked == true)
                {
                    try
                    {
                        System.Threading.Monitor.Exit(global_status.sync_object_probe);
                    }
                    catch (Exception exception)
                    {
                        System.Console.WriteLine(exception.Message);
                    }
                    
                    global_status.is_sync_object_probe_locked = false;
                }
                // Setting connected_monitor to None here makes later per-type dispatches match no
                // monitor type.
                close_monitor_network_connection();
                closeThisForm();
            }
        }

        /// <summary>
        /// Handles a lost probe. In states 6 and 7 it only shows the disconnect message. Otherwise
        /// it stops the worker, sends a cancel to the monitor if the network lock can be obtained,
        /// releases the probe lock, shows the message and closes the form.
        /// </summary>
        public void disonnectProbe()
        {
            // The form stays open in states 6 and 7, because no closeThisForm call is made on this
            // branch.
            if (processing_state == 6 || processing_state == 7)
            {
                message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_PROBE_DISCONNECT);
            }
            else
            {
                manual_reset_auto_wb.Reset();
                abortAutoWbThread();
                // TryEnter waits at most EX_LOCK_TIMEOUT milliseconds. If another thread still
                // holds the network lock, every monitor command is skipped, but the probe lock
                // release and closing still happen below.
                if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, EX_LOCK_TIMEOUT) == true)
                {
                    global_status.is_sync_object_network_locked = true;
                    try
                    {
                        if (global_status.connected_monitor == McLineupType.BVM)
                        {
                            // For BVM, PVM_A and LMDa, the states control what is sent. States 4
                            // and 7 cancel and then end calibration, states 5 and 8 send nothing,
                            // and any other state cancels the adjustment.
                            if (processing_state == 7 || processing_state == 4)
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    // When a cancel command fails, the connection is dropped
                                    // instead of being retried. For the calibration path, the end
                                    // command is sent only if the cancel succeeded.
                                    close_monitor_network_connection();
                                }
                                else
                                {
                                    retVal = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    if (ErrorMsg.MNW_NO_ERROR != retVal)
                                    {
                                        close_monitor_network_connection();
                                    }
                                }
                            }
                            else if (processing_state == 5 || processing_state == 8)
                            {
                                // do nothing
                            }
                            else
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelAutoColorTemperatureAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    close_monitor_network_connection();
                                }
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.PVM_A)
                        {
                            if (processing_state == 7 || processing_state == 4)
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    close_monitor_network_connection();
                                }
                                else
                                {
                                    retVal = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    if (ErrorMsg.MNW_NO_ERROR != retVal)
                                    {
                                        close_monitor_network_connection();
                                    }
                                }
                            }
                            else if (processing_state == 5 || processing_state == 8)
                            {
                                // do nothing
                            }
                            else
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    close_monitor_network_connection();
                                }
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.LMDa)
                        {
                            if (processing_state == 7 || processing_state == 4)
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    close_monitor_network_connection();
                                }
                                else
                                {
                                    retVal = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    if (ErrorMsg.MNW_NO_ERROR != retVal)
                                    {
                                        close_monitor_network_connection();
                                    }
                                }
                            }
                            else if (processing_state == 5 || processing_state == 8)
                            {
                                // do nothing
                            }
                            else
                            {
                                int retVal;
                                retVal = control_vms_command.execCancelAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                if (ErrorMsg.MNW_NO_ERROR != retVal)
                                {
                                    close_monitor_network_connection();
                                }
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.BVMx)
                        {
                            // For BVMx and the types after it, the type-specific cancel is sent
                            // whatever processing_state is.
                            int retVal;
                            retVal = control_vms_command.execCancelAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.PVMx)
                        {
                            int retVal;
                            retVal = control_vms_command.execCancelAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.BVM_HX)
                        {
                            int retVal;
                            retVal = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.PVM_HX_xxx00)
                        {
                            int retVal;
                            retVal = control_vms_command.execCancelAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else if (global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
                        {
                            int retVal;
                            retVal = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                            if (ErrorMsg.MNW_NO_ERROR != retVal)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else
                        {
                            // Remaining types, including LMD_V2, PVM_V2 and None, get
                            // resetMonitorStateLmdPvmNonLocled unless white_balance_state is ERROR
                            // or DONE. That variant is called while this thread holds
                            // sync_object_network.
                            if (white_balance_state == LMD_PVM_AUTO_White_BALANCE_STATE.ERROR || white_balance_state == LMD_PVM_AUTO_White_BALANCE_STATE.DONE)
                            {

                            }
                            else
                            {
                                resetMonitorStateLmdPvmNonLocled();
                            }
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = false;
                    }
                }
                // As in disonnectNetwork, exiting the probe lock throws if the current thread
                // does not own it, so the exception is only logged.
                if (global_status.is_sync_object_probe_locked == true)
                {
                    try
                    {
                        System.Threading.Monitor.Exit(global_status.sync_object_probe);
                    }
                    catch (Exception exception)
                    {
                        System.Console.WriteLine(exception.Message);
                    }
                    global_status.is_sync_object_probe_locked = false;
                }
                // The disconnect message is shown whether or not the network lock was obtained.
                message_box_error_message(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_PROBE_DISCONNECT);
                closeThisForm();
            }
        }

        /// <summary>
        /// Closes the SDCP target and marks no monitor as connected. Code that dispatches on
        /// connected_monitor afterwards treats the link as gone.
        /// </summary>
        private void close_monitor_network_connection()
        {
            global_status.sdcpTcp.closeTarget();
            global_status.connected_monitor = McLineupType.None;
        }

        /// <summary>
        /// Reports that the monitor is not ready. For BVMx and the HX types, state 1 shows the
        /// message and closes the form, and later states go through the common adjust-error path.
        /// Every other type always shows the message and closes.
        /// </summary>
        public void errorMonitorState()
        {
            if (global_status.connected_monitor == McLineupType.BVMx
            ||  global_status.connected_monitor == McLineupType.BVM_HX
            ||  global_status.connected_monitor == McLineupType.PVM_HX_xxx00
            ||  global_status.connected_monitor == McLineupType.BVM_HX_xxx10)
            {
                if (processing_state == 1)
                {
                    message_box_error_message(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
                    closeThisForm();
                }
                else
                {
                    AutoAdjustProcessErrorCommon(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
                }
            }
            else
            {
                message_box_error_message(Properties.Resources.ERROR_MESSAGE_MONITOR_NOT_READY);
                closeThisForm();
            }
        }

        /// <summary>
        /// Reports an out-of-range probe reading through the common adjust-error path.
        /// </summary>
        public void probeReadWrongData()
        {
            AutoAdjustProcessErrorCommon(Properties.Resources.ERROR_MESSAGE_PROBE_INVALID_VALUE);
        }

        /// <summary>
        /// Panel-correction gain and bias failures both use the same generic adjust-error message.
        /// </summary>
        public void settingValueErrorPanelCorrectGain()
        {
            AutoAdjustProcessErrorCommon(Properties.Resources.ERROR_MESSAGE_ADJUST_ERROR);
        }

        public void settingValueErrorPanelCorrectBias()
        {
            AutoAdjustProcessErrorCommon(Properties.Resources.ERROR_MESSAGE_ADJUST_ERROR);
        }

        /// <summary>
        /// Picks the message for a BVM user gain failure. It starts from the timeout message and
        /// replaces it with range-over or range-under according to the stored gain values.
        /// </summary>
        public void settingValueErrorUserWBGain()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            // Range-over is tested first, so if both tests were true the range-over message would
            // be shown. If neither is true, the timeout message is kept.
            if (isBvmUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isBvmUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainPvma()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isPvmaUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isPvmaUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        /// <summary>
        /// LMDa follows the same pattern, but its range messages come from the LMD_PVM resources
        /// instead of the BVM ones.
        /// </summary>
        public void settingValueErrorUserWBGainLmda()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isLmdaUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_LMD_PVM_RANGE_OVER;
            }
            else if (isLmdaUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_LMD_PVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainBvmx()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isBvmxUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isBvmxUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainPvmx()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isPvmxUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isPvmxUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainBvmhx()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isBvmhxUserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isBvmhxUserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainPvmxxx00()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isPvmxxx00UserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isPvmxxx00UserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        public void settingValueErrorUserWBGainBvmhxxx10()
        {
            string strErrorMessage;
            strErrorMessage = Properties.Resources.ERROR_MESSAGE_TIMEOUT;
            if (isBvmhxxx10UserWBGainRangeOver())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isBvmhxxx10UserWBGainRangeUnder())
            {
                strErrorMessage = Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }
            AutoAdjustProcessErrorCommon(strErrorMessage);
        }

        /// <summary>
        /// True when any one of the stored R, G or B user gains is strictly greater than the limit.
        /// A value equal to the limit is not over.
        /// </summary>
        private bool isBvmUserWBGainRangeOver()
        {
            // The limit depends on the signal format. USER_WB_XYZ_GAIN_VALUE_MAX applies when
            // is_signal_format_xyz is set, and USER_WB_GAIN_VALUE_MAX applies otherwise.
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                if (global_status.currentSettingValue.UserWbGainR > USER_WB_XYZ_GAIN_VALUE_MAX ||
                    global_status.currentSettingValue.UserWbGainG > USER_WB_XYZ_GAIN_VALUE_MAX ||
                    global_status.currentSettingValue.UserWbGainB > USER_WB_XYZ_GAIN_VALUE_MAX)
                {
                    return true;
                }
            }
            else
            {
                if (global_status.currentSettingValue.UserWbGainR > USER_WB_GAIN_VALUE_MAX ||
                    global_status.currentSettingValue.UserWbGainG > USER_WB_GAIN_VALUE_MAX ||
                    global_status.currentSettingValue.UserWbGainB > USER_WB_GAIN_VALUE_MAX)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares each stored gain with the per-model maximum held in
        /// global_status.pvma_resolutions rather than with a constant.
        /// </summary>
        private bool isPvmaUserWBGainRangeOver()
        {
            if( global_status.currentSettingValue.UserWbGainR > global_status.pvma_resolutions.user_wb_gain_value_max ||
                global_status.currentSettingValue.UserWbGainG > global_status.pvma_resolutions.user_wb_gain_value_max ||
                global_status.currentSettingValue.UserWbGainB > global_status.pvma_resolutions.user_wb_gain_value_max)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses a fixed limit of 512. For example, gains of 512, 300 and 400 return false, while
        /// 513 on any single channel returns true.
        /// </summary>
        private bool isLmdaUserWBGainRangeOver()
        {
            if (global_status.currentSettingValue.UserWbGainR > 512 ||
                global_status.currentSettingValue.UserWbGainG > 512 ||
                global_status.currentSettingValue.UserWbGainB > 512)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as the PVM_A version, using the maximum from global_status.bvmx_resolutions.
        /// </summary>
        private bool isBvmxUserWBGainRangeOver()
        {
            if( global_status.currentSettingValue.UserWbGainR > global_status.bvmx_resolutions.user_wb_gain_value_max ||
                global_status.currentSettingValue.UserWbGainG > global_status.bvmx_resolutions.user_wb_gain_value_max ||
                global_status.currentSettingValue.UserWbGainB > global_status.bvmx_resolutions.user_wb_gain_value_max)
            {
                return true;
            }
            return false;
        }
    }
}
