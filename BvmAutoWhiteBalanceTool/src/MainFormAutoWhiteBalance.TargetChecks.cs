/*
 * Checks and stores the white-balance targets the operator enters, and keeps related controls in
 * step with the connected monitor. The low-light box is filtered keystroke by keystroke against
 * its last accepted text. Each check* method parses a box or label and tests it against ranges
 * chosen from global_status.connected_monitor and the selected signal format or picture preset.
 * Only accepted values are written into global_status.target_value_setting, so callers must act on
 * the returned bool. Preset selection, the auto-offset widgets, the Y-adjustment flags and
 * shutdown cleanup share that same global_status object.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filters each edit to the low-light box: the text stays only if it has at most three
        /// characters, doesn't start with "00", parses as a float inside 0..TARGET_LOWLIGHT_MAX and
        /// passes check_demical_point. Otherwise the box reverts to old_targetLl_text, the last
        /// accepted text. For example "0.5" is kept and becomes the new old_targetLl_text, while
        /// "12.5" (four characters) or "-1" (below 0) puts back the previous text.
        /// </summary>
        private void textBox_TargetLumiLowlight_TextChanged(object sender, EventArgs e)
        {
            // Assigning Text to a different string raises TextChanged again, so trimmed text runs
            // through these checks a second time before this call finishes.
            textBox_TargetLumiLowlight.Text = textBox_TargetLumiLowlight.Text.Trim();
            // The three-character limit is tested before any parsing, so "0.55" is refused here
            // even though it would parse to an in-range number.
            if (textBox_TargetLumiLowlight.Text.Length > 3)
            {
                // Reverting to the last accepted text is the only undo this handler has, so
                // old_targetLl_text must only ever hold text that passed these checks.
                textBox_TargetLumiLowlight.Text = old_targetLl_text;
                // Moves the caret to the end with no selection; without it, replacing Text leaves
                // the caret at the start and the next keystroke lands in front of the old text.
                textBox_TargetLumiLowlight.Select(textBox_TargetLumiLowlight.Text.Length, 0);
            }
            else
            {
                // A leading "00" would still parse (for example "005" gives 5), so it is refused
                // on the raw text before parsing.
                if (textBox_TargetLumiLowlight.Text.Length >= 2 &&
                   textBox_TargetLumiLowlight.Text[0] == '0' &&
                   textBox_TargetLumiLowlight.Text[1] == '0')
                {
                    textBox_TargetLumiLowlight.Text = old_targetLl_text;
                    textBox_TargetLumiLowlight.Select(textBox_TargetLumiLowlight.Text.Length, 0);
                    return;
                }
                // Parsing uses the current culture, so the accepted decimal separator follows the
                // machine's regional settings.
                float targetLL;
                if (float.TryParse(textBox_TargetLumiLowlight.Text, out targetLL))
                {
                    float min = 0;
                    float max = MainFormAutoWhiteBalance.TARGET_LOWLIGHT_MAX;
                    // The endless loop runs once; each break serves as a jump past the rest of the
                    // checks, and the final break ends it on the accepted path.
                    for (; ; )
                    {
                        // 範囲チェック
                        if (((targetLL >= min) && (targetLL <= max)))
                        {
                            // 小数点2位以下あるか
                            if (!check_demical_point(textBox_TargetLumiLowlight.Text))
                            {
                                // In range but failing the decimal-place check: the operator is
                                // told, and the text goes back to the last accepted value.
                                message_demical_point_information();
                                textBox_TargetLumiLowlight.Text = old_targetLl_text;
                                break;
                            }
                            // Only this branch, and the empty-text branch below, advance
                            // old_targetLl_text; every other branch restores it.
                            old_targetLl_text = textBox_TargetLumiLowlight.Text;
                        }
                        else
                        {
                            // 小数点2位以下あるか
                            if (!check_demical_point(textBox_TargetLumiLowlight.Text))
                            {
                                // Out-of-range text is always reverted; the decimal-place message
                                // is shown only when the text also fails that check, so a value
                                // like "9" above the maximum reverts silently.
                                message_demical_point_information();
                            }
                            // Restoring here raises TextChanged again with the old text, which
                            // already passed these checks.
                            textBox_TargetLumiLowlight.Text = old_targetLl_text;
                            break;
                        }
                        break;
                    }
                }
                else
                {
                    // string.empyちぇっくを先にしないと売ら数字チェックるーちんをくぐりぬけてくる
                    if (textBox_TargetLumiLowlight.Text == "")
                    {
                        // 今入力されてる値5をoldへ保存
                        old_targetLl_text = textBox_TargetLumiLowlight.Text;
                    }
                    else
                    {
                        // 数値以外はだめ通知
                        if (!check_non_number_data(textBox_TargetLumiLowlight.Text))
                        {
                            message_demical_point_information();
                        }
                        // Text that doesn't parse (for example "a" or "-") is always reverted; the
                        // message appears only when check_non_number_data returns false for it.
                        textBox_TargetLumiLowlight.Text = old_targetLl_text;
                    }
                }
                // Runs for every branch that reaches here, keeping the caret at the end after a
                // revert or an accepted edit.
                textBox_TargetLumiLowlight.Select(textBox_TargetLumiLowlight.Text.Length, 0);
            }
        }

        /// <summary>
        /// Runs when focus leaves the low-light box and may clamp a parsed value into the range
        /// 0.5..TARGET_LOWLIGHT_MAX; unparseable or empty text is left as it is.
        /// </summary>
        private void textBox_TargetLumiLowlight_Leave(object sender, EventArgs e)
        {
            // The lower bound on leave is 0.5, stricter than the 0 allowed while typing, so values
            // between 0 and 0.5 are only caught here.
            float min = 0.5f;
            float max = MainFormAutoWhiteBalance.TARGET_LOWLIGHT_MAX;
            bool inner = false;
            float temp;
            if (float.TryParse(textBox_TargetLumiLowlight.Text, out temp))
            {
                // Chooses per connected monitor whether the clamp applies; an ID not listed gets a
                // debug trace with its number and no clamp.
                switch (global_status.connected_monitor)
                {
                    case MonitorData.RISH_BVM_X171_ID: inner = false; break;
                    case MonitorData.RISH_PVM_X180_ID: inner = false; break;
                    case MonitorData.RISH_BVM_HX310_ID: inner = false; break;
                    case MonitorData.RISH_PVM_X180_D2000: inner = false; break;
                    case MonitorData.RISH_BVM_HX310_D3100: inner = false; break;
                    case MonitorData.NOT_CONNECTED:
                    case MonitorData.NBM220_ID:
                    case MonitorData.BM240_ID:
                    case MonitorData.BM170_ID:
                    case MonitorData.RISH_PVM_A170_ID:
                    case MonitorData.RISH_LMD_A240_ID: inner = false; break;
                    default:
                        inner = false;
                        System.Diagnostics.Debug.WriteLine("範囲チェックセットなし[{0}]", global_status.connected_monitor);
                        break;
                }
                // Only when inner is true is the value clamped; for example 0.2 becomes "0.5" and
                // a value above the maximum becomes the maximum's ToString() text.
                if (inner)
                {
                    if (temp < min)
                        textBox_TargetLumiLowlight.Text = min.ToString();
                    // Both tests use the parsed value, so at most one of the two assignments takes
                    // effect.
                    if (temp > max)
                        textBox_TargetLumiLowlight.Text = max.ToString();
                }
            }
        }

        /// <summary>
        /// Lets a background thread update the auto-adjust button: Invoke runs the setter on the
        /// thread that owns the form's window handle and waits until it has finished.
        /// </summary>
        private void messageInvoke_button_AutoAdjustStart_enable_setting()
        {
            try
            {
                // Invoke throws if the form has no window handle yet or has been disposed, which
                // can happen while the form is closing.
                this.Invoke(new MethodInvoker(button_AutoAdjustStart_enable_setting));
            }
            catch (Exception e)
            {
                // Failures are only written to the console and not rethrown, so the button may
                // keep its previous state.
                Console.WriteLine(e.Message);
            }
            return;
        }

        /// <summary>
        /// Works out whether auto-adjust may start; it must run on the UI thread, which is why the
        /// Invoke wrapper above exists.
        /// </summary>
        private void button_AutoAdjustStart_enable_setting()
        {
            // プローブ接続されてないならfalse
            button_AutoAdjustStart.Enabled = false;
            // The button is first cleared and then enabled only when all three conditions hold: a
            // monitor is connected, the probe is calibrated and the start-measuring button is
            // enabled.
            if (global_status.connected_monitor != MonitorData.NOT_CONNECTED)
            {
                // Depends on button_StartMeasuring having been updated first, because its Enabled
                // state is read here rather than recomputed.
                if ((global_status.probeCalibrated == true)
                    && (button_StartMeasuring.Enabled == true))
                {
                    button_AutoAdjustStart.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads the monitor's current auto colour-temperature target-luminance mode and returns
        /// true only when it matches the mode implied by the selected signal format and picture
        /// preset.
        /// </summary>
        private bool checkMonitorChannelSetting()
        {
            byte nowSendValue;
            // Queries the monitor over the shared SDCP TCP connection, passed by ref, using the
            // form's sdcp_packet buffer; the reply byte is compared below.
            control_vms_command.execGetAutoColorTemperatureTargetLuminanceMode(
                        ref global_status.sdcpTcp, sdcp_packet, out nowSendValue);
            byte sendColtempTargetlumi;
            // The expected mode comes from two flags: XYZ with D-Cine gives XYZ_DCI, XYZ alone
            // gives XYZ, D-Cine alone gives MATRIX_DCI, and neither gives MATRIX_709.
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    sendColtempTargetlumi = (byte)VALUE_COLOR_TEMPERATURE_TARGET_LUMINANCE_MODE.XYZ_DCI;
                }
                else
                {
                    sendColtempTargetlumi = (byte)VALUE_COLOR_TEMPERATURE_TARGET_LUMINANCE_MODE.XYZ;
                }
            }
            else
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    sendColtempTargetlumi = (byte)VALUE_COLOR_TEMPERATURE_TARGET_LUMINANCE_MODE.MATRIX_DCI;
                }
                else
                {
                    sendColtempTargetlumi = (byte)VALUE_COLOR_TEMPERATURE_TARGET_LUMINANCE_MODE.MATRIX_709;
                }
            }

            // Compares raw bytes, so any reply value outside the four enum members counts as a
            // mismatch.
            return (nowSendValue == sendColtempTargetlumi);
        }

        // 色温度x値確認
        private bool checkTargetValueColorTempx()
        {
            // Returns true and stores target_x only when the text parses and the connected
            // monitor's check accepts it; with no monitor connected, or an ID not listed below,
            // the result is false.
            float targetValue;
            bool isInner = false;
            string targetStr;
            // オフセット自動になってるか
            if (checkBox_AutoOffset.Checked == true)
            {
                // 自動の場合ラベルから値を引っ張る
                targetStr = label_ColorTargetx.Text;
            }
            else
            {
                // マニュアルの場合テキストボックスから値を引っ張る
                targetStr = textBox_Targetx.Text;
            }
            // With auto offset on, the value comes from label_ColorTargetx, the already offset
            // target, rather than from what the operator typed.
            if (float.TryParse(targetStr, out targetValue))
            {
                // Converts the chromaticity to thousandths with rounding, the integer scale every
                // check and stored target uses; for example 0.3127 gives 312.7 + 0.5 = 313.2,
                // truncated to 313.
                int target = (int)((targetValue * 1000) + 0.5);
                // NBM220 shares the range check called check_target_x_valid_BVM.
                if (global_status.connected_monitor == MonitorData.NBM220_ID)
                {
                    isInner = check_target_x_valid_BVM(target);
                }
                else if ((global_status.connected_monitor == MonitorData.BM240_ID)
                        || (global_status.connected_monitor == MonitorData.BM170_ID))
                {
                    // BM240 and BM170 accept any value from 1 to 999, that is 0.001 to 0.999,
                    // whatever the signal format.
                    if ((target >= 1) && (target <= 999))
                    {
                        // As in every branch, target_x is written only on success, so a refused
                        // entry leaves the earlier stored target in place.
                        global_status.target_value_setting.target_x = target;
                        isInner = true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_A170_ID)
                {
                    isInner = check_target_x_valid_PVMA(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_LMD_A240_ID)
                {
                    isInner = check_target_x_valid_LMDA(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_X171_ID)
                {
                    isInner = check_target_x_valid_BVMX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_ID)
                {
                    isInner = check_target_x_valid_PVMX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_ID)
                {
                    isInner = check_target_x_valid_BVMHX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_D2000)
                {
                    isInner = check_target_x_valid_PVMXXX00(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_D3100)
                {
                    isInner = check_target_x_valid_BVMHXXX10(target);
                }
            }
            return isInner;
        }

        /// <summary>
        /// Accepts x from 300 to 350 (0.300 to 0.350) under an XYZ signal format and from 265 to
        /// 350 otherwise, storing it in target_x on success; for example 283 passes only when the
        /// format isn't XYZ.
        /// </summary>
        private bool check_target_x_valid_BVM(int set_value)
        {
            bool isInner = false;
            // The XYZ flag is read at the moment of checking, so changing the signal format
            // afterwards doesn't re-check a value already stored.
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }
        /// <summary>
        /// Applies the same two ranges as check_target_x_valid_BVM, 300 to 350 for XYZ and 265 to
        /// 350 otherwise, for the model that uses this check.
        /// </summary>
        private bool check_target_x_valid_PVMA(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }
        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM; each model keeps its own copy, so
        /// changing one range leaves the others as they are.
        /// </summary>
        private bool check_target_x_valid_LMDA(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM, storing target_x only when the
        /// value is accepted.
        /// </summary>
        private bool check_target_x_valid_BVMX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM; a refused value leaves target_x
        /// unchanged.
        /// </summary>
        private bool check_target_x_valid_PVMX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM, 300 to 350 for XYZ and 265 to 350
        /// otherwise.
        /// </summary>
        private bool check_target_x_valid_BVMHX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM for the model that uses this
        /// check.
        /// </summary>
        private bool check_target_x_valid_PVMXXX00(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                // PVM
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same x ranges as check_target_x_valid_BVM; both bounds are inclusive, so 265
        /// and 350 are accepted.
        /// </summary>
        private bool check_target_x_valid_BVMHXXX10(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= 300 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 265 &&
                    set_value <= 350)
                {
                    global_status.target_value_setting.target_x = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        // 色温度y値確認
        private bool checkTargetValueColorTempy()
        {
            // Mirrors checkTargetValueColorTempx for y: it picks the label or the text box by the
            // auto-offset box, scales to thousandths with rounding and sends the value to the
            // connected monitor's y check.
            float targetValue;
            bool isInner = false;
            string targetStr;
            // オフセット自動になってるか
            if (checkBox_AutoOffset.Checked == true)
            {
                // 自動の場合ラベルから値を引っ張る
                targetStr = label_ColorTargety.Text;
            }
            else
            {
                // マニュアルの場合テキストボックスから値を引っ張る
                targetStr = textBox_Targety.Text;
            }
            if (float.TryParse(targetStr, out targetValue))
            {
                // For example 0.329 gives 329.5, truncated to 329; 0.3515 gives 352.
                int target = (int)((targetValue * 1000) + 0.5);
                if (global_status.connected_monitor == MonitorData.NBM220_ID)
                {
                    isInner = check_target_y_valid_BVM(target);
                }
                else if ((global_status.connected_monitor == MonitorData.BM240_ID)
                        || (global_status.connected_monitor == MonitorData.BM170_ID))
                {
                    // BM240 and BM170 again accept 1 to 999 for y, with no dependence on the
                    // signal format.
                    if ((target >= 1) && (target <= 999))
                    {
                        global_status.target_value_setting.target_y = target;
                        isInner = true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_A170_ID)
                {
                    isInner = check_target_y_valid_PVMA(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_LMD_A240_ID)
                {
                    isInner = check_target_y_valid_LMDA(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_X171_ID)
                {
                    isInner = check_target_y_valid_BVMX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_ID)
                {
                    isInner = check_target_y_valid_PVMX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_ID)
                {
                    isInner = check_target_y_valid_BVMHX(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_D2000)
                {
                    isInner = check_target_y_valid_PVMXXX00(target);
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_D3100)
                {
                    isInner = check_target_y_valid_BVMHXXX10(target);
                }
            }
            return isInner;
        }

        /// <summary>
        /// Accepts y from TARGET_COLOR_y_XYZ_MIN to 360 under XYZ and from 270 to 360 otherwise,
        /// storing target_y on success; for example 351 passes the non-XYZ range.
        /// </summary>
        private bool check_target_y_valid_BVM(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                // Only the XYZ lower bound is a named constant; the upper bound of 360 is the same
                // in both branches.
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }
        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM, storing target_y only when
        /// accepted.
        /// </summary>
        private bool check_target_y_valid_PVMA(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }
        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM; each model keeps its own copy of
        /// the bounds.
        /// </summary>
        private bool check_target_y_valid_LMDA(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM, TARGET_COLOR_y_XYZ_MIN to 360 for
        /// XYZ and 270 to 360 otherwise.
        /// </summary>
        private bool check_target_y_valid_BVMX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM; a refused value leaves target_y
        /// unchanged.
        /// </summary>
        private bool check_target_y_valid_PVMX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM for the model that uses this
        /// check.
        /// </summary>
        private bool check_target_y_valid_BVMHX(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM; both bounds are inclusive.
        /// </summary>
        private bool check_target_y_valid_PVMXXX00(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                // PVM
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Applies the same y ranges as check_target_y_valid_BVM, storing target_y only on success.
        /// </summary>
        private bool check_target_y_valid_BVMHXXX10(int set_value)
        {
            bool isInner = false;
            if (global_status.select_monitor_setting.is_signal_format_xyz == true)
            {
                if (set_value >= TARGET_COLOR_y_XYZ_MIN &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            else
            {
                if (set_value >= 270 &&
                    set_value <= 360)
                {
                    global_status.target_value_setting.target_y = set_value;
                    isInner = true;
                }
            }
            return isInner;
        }

        /// <summary>
        /// Validates the highlight luminance as a whole number against the connected monitor's
        /// range and stores it in target_Lumi_Highlight on success; a disconnected or unlisted
        /// monitor gives false.
        /// </summary>
        private bool checkTargetLuminamceHigh()
        {
            int targetData;
            // int.TryParse refuses decimals, so "100.5" or an empty box returns false without
            // storing anything.
            if (int.TryParse(textBox_TargetLumiHighlight.Text, out targetData))
            {
                if (global_status.connected_monitor == MonitorData.NBM220_ID)
                {
                    // D-Cineかどうか
                    if (global_status.select_monitor_setting.is_picture_preset_d_cine == true)
                    {
                        // NBM220 with a D-Cine preset accepts 20 up to
                        // TARGET_HIGHLIGHT_D_CINE_MAX; without D-Cine it uses the general
                        // TARGET_HIGHLIGHT_MIN..MAX range.
                        if (targetData >= 20 &&
                            targetData <= TARGET_HIGHLIGHT_D_CINE_MAX)
                        {
                            global_status.target_value_setting.target_Lumi_Highlight = targetData;
                            return true;
                        }
                    }
                    else
                    {
                        if (targetData >= TARGET_HIGHLIGHT_MIN &&
                            targetData <= TARGET_HIGHLIGHT_MAX)
                        {
                            global_status.target_value_setting.target_Lumi_Highlight = targetData;
                            return true;
                        }
                    }
                }
                else if ((global_status.connected_monitor == MonitorData.BM240_ID)
                    || (global_status.connected_monitor == MonitorData.RISH_LMD_A240_ID))
                {
                    // 20～300
                    if (targetData >= 20 &&
                        targetData <= 300)
                    {
                        // BM240 and LMD A240 use a fixed range of 20 to 300, so 300 is accepted
                        // and 301 is refused.
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if ((global_status.connected_monitor == MonitorData.BM170_ID)
                        || (global_status.connected_monitor == MonitorData.RISH_PVM_A170_ID))
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_X171_ID)
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_ID)
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_ID)
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_D2000)
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
                else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_D3100)
                {
                    if (targetData >= TARGET_HIGHLIGHT_MIN &&
                        targetData <= TARGET_HIGHLIGHT_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Highlight = targetData;
                        return true;
                    }
                }
            }
            // Reached for parse failures, out-of-range values and any monitor not handled above.
            return false;
        }

        /// <summary>
        /// Decides whether the low-light luminance is acceptable for the connected monitor; a value
        /// that doesn't parse is refused at once.
        /// </summary>
        private bool checkTargetLuminamcelow()
        {
            float targetData;
            float tmpLL_min = 0;
            float tmpLL_max = 0;
            bool IsInner = false;
            bool IsValidAndInput = false;
            // テキストボックスから値取得
            if (float.TryParse(textBox_TargetLumiLowlight.Text, out targetData) == false)
            {
                // textboxの内容が数値でないので再入力を要求
                return false;
            }

            // A listed monitor ID, including NOT_CONNECTED, accepts any parsed value; an unlisted
            // ID is refused and traced to the debug output.
            switch (global_status.connected_monitor)
            {
                case MonitorData.RISH_BVM_X171_ID: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.RISH_PVM_X180_ID: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.RISH_BVM_HX310_ID: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.RISH_PVM_X180_D2000: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.RISH_BVM_HX310_D3100: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.NBM220_ID:
                case MonitorData.RISH_PVM_A170_ID:
                case MonitorData.RISH_LMD_A240_ID: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.BM240_ID:
                case MonitorData.BM170_ID: IsInner = false; IsValidAndInput = true; break;
                case MonitorData.NOT_CONNECTED: IsInner = false; IsValidAndInput = true; break;
                default:
                    IsInner = false;
                    IsValidAndInput = false;
                    System.Diagnostics.Debug.WriteLine("checkTargetLuminamcelow:範囲チェックセットなし[{0}]", global_status.connected_monitor);
                    break;
            }

            if (IsInner == true)
            {
                if (global_status.select_monitor_setting.is_picture_preset_d_cine)
                {
                    // With range checking on and a D-Cine preset, the value must lie within
                    // TARGET_LOWLIGHT_D_CINE_MIN..MAX, and it is stored only then.
                    if (targetData >= MainFormAutoWhiteBalance.TARGET_LOWLIGHT_D_CINE_MIN &&
                        targetData <= MainFormAutoWhiteBalance.TARGET_LOWLIGHT_D_CINE_MAX)
                    {
                        global_status.target_value_setting.target_Lumi_Lowlight = targetData;
                        IsValidAndInput = true;
                    }
                }
                else
                {
                    if (targetData >= tmpLL_min &&
                        targetData <= tmpLL_max)
                    {
                        global_status.target_value_setting.target_Lumi_Lowlight = targetData;
                        IsValidAndInput = true;
                    }
                }
            }
            // True means the parsed text may be used; it is the only result callers see, since the
            // stored value is written only on the range-checked path.
            return IsValidAndInput;
        }

        private void button_note_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks this handler until the operator closes the offset note window.
            FormMessageOffsetData fmd = new FormMessageOffsetData();
            fmd.ShowDialog();
        }

        private void button_TargetValueSet_Click(object sender, EventArgs e)
        {
            // An empty combo text means no preset is chosen, so no target values change.
            if (comboBox_DefaultTarget.Text != "")
            {
                setTargetValue(comboBox_DefaultTarget.Text);
            }
        }

        /// <summary>
        /// Sets the stored x and y targets from a preset name, in thousandths, then refreshes the
        /// target text boxes; for example one preset gives x 313 and y 329, that is 0.313 and
        /// 0.329.
        /// </summary>
        private void setTargetValue(string target)
        {
            // Names are matched against localised resource strings with a culture-sensitive,
            // case-sensitive comparison, so the combo text must match the resource text exactly.
            if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_D65) == 0)
            {
                // Preset values are written directly and skip check_target_x_valid_* and
                // check_target_y_valid_*, so they can lie outside a monitor's range; 283 below is
                // under the XYZ floor of 300 for x.
                global_status.target_value_setting.target_x = 313;
                global_status.target_value_setting.target_y = 329;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_D93) == 0)
            {
                global_status.target_value_setting.target_x = 283;
                global_status.target_value_setting.target_y = 297;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_D55) == 0)
            {
                global_status.target_value_setting.target_x = 332;
                global_status.target_value_setting.target_y = 347;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_D56) == 0)
            {
                global_status.target_value_setting.target_x = 330;
                global_status.target_value_setting.target_y = 345;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_D61) == 0)
            {
                global_status.target_value_setting.target_x = 320;
                global_status.target_value_setting.target_y = 336;
            }
            else if ((string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCINE) == 0)
                    || (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCI) == 0))
            {
                // The two D-Cine names share one pair of values, x 314 and y 351.
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE) == 0)
            {
                // The calibration-white preset uses the same 314 and 351 as the D-Cine presets.
                global_status.target_value_setting.target_x = 314;
                global_status.target_value_setting.target_y = 351;
            }
            else if (string.Compare(target, Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA) == 0)
            {
                // The measured-data choice takes its values from setTargetMeasuredData instead of
                // a fixed pair.
                setTargetMeasuredData();
            }
            // Runs even when no name matched, so the boxes are refreshed from whatever targets are
            // already stored.
            changeTextboxTargetColorTmpValue();
        }

        private void button_P2PReconnection_Click(object sender, EventArgs e)
        {
            // The wait cursor is shown while the reconnection below runs on the UI thread.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The existing TCP connection is closed before a new peer-to-peer connection is
            // opened, so the two never overlap.
            close_tcp_connect();
            connectPeerToPeerMonitor();
        }

        private void checkBox_ContrastBrightHold_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the hold-contrast-and-brightness choice straight from the check box on every
            // change.
            global_status.target_value_setting.is_contrast_bright_hold = checkBox_ContrastBrightHold.Checked;
        }

        private void checkBox_YAdjustment_PVMA_CheckedChanged(object sender, EventArgs e)
        {
            // Each Y-adjustment handler stores every model's flag from its box, and the last
            // handler to fire sets whether the high-light box is enabled.
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_PVMA.Checked;
            // Re-reading the other boxes keeps all six stored flags in step with their check
            // boxes, even for a box whose own handler hasn't run.
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
        }

        /// <summary>
        /// Same pattern as the PVMA handler, with this box deciding whether the highlight box is
        /// enabled.
        /// </summary>
        private void checkBox_YAdjustment_BVMX_CheckedChanged(object sender, EventArgs e)
        {
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
        }

        /// <summary>
        /// Same pattern as the PVMA handler; only this box's state is copied to the highlight box's
        /// Enabled.
        /// </summary>
        private void checkBox_YAdjustment_PVMX_CheckedChanged(object sender, EventArgs e)
        {
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
        }

        /// <summary>
        /// Same pattern as the PVMA handler, driven by the BVMHX box.
        /// </summary>
        private void checkBox_YAdjustment_BVMHX_CheckedChanged(object sender, EventArgs e)
        {
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
        }

        /// <summary>
        /// Same pattern as the PVMA handler, driven by the PVMXXX00 box.
        /// </summary>
        private void checkBox_YAdjustment_PVMXXX00_CheckedChanged(object sender, EventArgs e)
        {
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_PVMXXX00.Checked;
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
        }

        /// <summary>
        /// Same pattern as the PVMA handler, driven by the BVMHXXX10 box.
        /// </summary>
        private void checkBox_YAdjustment_BVMHXXX10_CheckedChanged(object sender, EventArgs e)
        {
            global_status.target_value_setting.is_y_adjustment_bvmhxxx10 = checkBox_YAdjustment_BVMHXXX10.Checked;
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment_BVMHXXX10.Checked;
            global_status.target_value_setting.is_y_adjustment_pvma = checkBox_YAdjustment_PVMA.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmx = checkBox_YAdjustment_BVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmx = checkBox_YAdjustment_PVMX.Checked;
            global_status.target_value_setting.is_y_adjustment_bvmhx = checkBox_YAdjustment_BVMHX.Checked;
            global_status.target_value_setting.is_y_adjustment_pvmxxx00 = checkBox_YAdjustment_PVMXXX00.Checked;
        }

        /// <summary>
        /// Shows or hides every offset control with the auto-offset box, then sets the
        /// reference-monitor default and applies the offset.
        /// </summary>
        private void checkBox_AutoOffset_CheckedChanged(object sender, EventArgs e)
        {
            label_Plusx.Visible = checkBox_AutoOffset.Checked;
            label_Plusy.Visible = checkBox_AutoOffset.Checked;
            label_OffsetValue.Visible = checkBox_AutoOffset.Checked;
            textBox_Offsetx.Visible = checkBox_AutoOffset.Checked;
            textBox_Offsety.Visible = checkBox_AutoOffset.Checked;
            label_Equalx.Visible = checkBox_AutoOffset.Checked;
            label_Equaly.Visible = checkBox_AutoOffset.Checked;
            label_SettoTarget.Visible = checkBox_AutoOffset.Checked;
            label_AdjustTarget.Visible = checkBox_AutoOffset.Checked;
            label_ColorTargetx.Visible = checkBox_AutoOffset.Checked;
            label_ColorTargety.Visible = checkBox_AutoOffset.Checked;
            // The reference-monitor combo and its label follow the preset choice rather than the
            // check box: they are visible only while the measured-data preset is selected.
            if (comboBox_DefaultTarget.Text == Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
            {
                comboBox_ReferenceMonitorDevice.Visible = true;
                label_Reference.Visible = true;
            }
            else
            {
                comboBox_ReferenceMonitorDevice.Visible = false;
                label_Reference.Visible = false;
            }

            // Runs before the Enabled change below; it does its work only when the box is checked.
            set_offset_connect_first();
            // The reference combo stays visible for measured data but can only be changed while
            // auto offset is on.
            comboBox_ReferenceMonitorDevice.Enabled = checkBox_AutoOffset.Checked;
        }

        /// <summary>
        /// When auto offset is on, chooses a default reference monitor if none is chosen yet, then
        /// recalculates the offset.
        /// </summary>
        private void set_offset_connect_first()
        {
            if (checkBox_AutoOffset.Checked == true)
            {
                // An existing choice is never overwritten; a default is picked only while the
                // combo text is empty.
                if (comboBox_ReferenceMonitorDevice.Text == "")
                {
                    // NBM220, BVM X171, BVM HX310, PVM X180 D2000 and BVM HX310 D3100 default to
                    // index 2, so the combo needs at least three items or setting SelectedIndex
                    // throws ArgumentOutOfRangeException.
                    if (global_status.connected_monitor == MonitorData.NBM220_ID)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
                    }
                    else if ((global_status.connected_monitor == MonitorData.RISH_PVM_A170_ID)
                            || (global_status.connected_monitor == MonitorData.RISH_LMD_A240_ID))
                    {
                        // PVM A170 and LMD A240 default to index 1.
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
                    }
                    else if (global_status.connected_monitor == MonitorData.RISH_BVM_X171_ID)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
                    }
                    else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_ID)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
                    }
                    else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_ID)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
                    }
                    else if (global_status.connected_monitor == MonitorData.RISH_PVM_X180_D2000)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
                    }
                    else if (global_status.connected_monitor == MonitorData.RISH_BVM_HX310_D3100)
                    {
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 2;
                    }
                    else if (global_status.connected_monitor != MonitorData.NOT_CONNECTED)
                    {
                        // Any other connected monitor also defaults to index 1; with no monitor
                        // connected the combo stays empty.
                        comboBox_ReferenceMonitorDevice.SelectedIndex = 1;
                    }
                }
                // Runs whenever auto offset is on, even if the combo is still empty.
                set_auto_offset_value();
            }
        }

        private void checkBox_YAdjustment_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the per-model boxes, this box enables the highlight box directly and stores
            // the LMD flag.
            textBox_TargetLumiHighlight.Enabled = checkBox_YAdjustment.Checked;
            global_status.target_value_setting.is_y_adjustment_lmda = checkBox_YAdjustment.Checked;
            // The same box asks LMD and PVM monitors to adjust their highlight luminance.
            global_status.target_value_setting.is_adjust_contrast_pvm_lmd = checkBox_YAdjustment.Checked;
        }

        /// <summary>
        /// Saves the user offsets, stops the probe loops and closes the probe connection while the
        /// form closes; it never cancels the close.
        /// </summary>
        private void MainFormAutoWhiteBalance_FormClosing(object sender, FormClosingEventArgs e)
        {
            // オフセット
            save_user_offset_file();
            // ここのスレッド終了処理を入れないと次回起動時にメモリを食いまくる
            manual_reset_event_measure_probe_data.Reset();
            // プローブ
            manual_reset_event_check_probe.Reset();
            // Holding sync_object_probe makes the Close wait for any probe work that holds the
            // same lock.
            lock (global_status.sync_object_probe)
            {
                // The flag is true only while this block holds the lock, which lets other code see
                // that shutdown has the probe locked.
                global_status.is_sync_object_probe_locked = true;
                if (global_status.probe != null)
                {
                    // プローブTCP切断
                    global_status.probe.Close();
                }
            }
            // Cleared after the lock is released, so the flag goes back to false once the probe
            // has been closed.
            global_status.is_sync_object_probe_locked = false;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close goes through the form's closing path, so the FormClosing cleanup runs when
            // that handler is attached.
            Close();
        }

        private void versionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the version dialog modally; the handler returns once the operator closes it.
            AboutBox_VersionInformation avi = new AboutBox_VersionInformation();
            avi.ShowDialog();
        }
    }
}
