/*
 * Keeps the target chromaticity (x, y), offset and luminance text boxes of the main form within
 * accepted formats and ranges while the user types, and turns them into the effective target shown
 * in the two target labels. Each TextChanged handler trims the text, then either rejects it by
 * restoring the last accepted string kept in an old_*_text field, or records it as the new
 * accepted string. It then refreshes the matching label through setTargetValuex or
 * setTargetValuey. Accepted offsets are also written into the offset array of the connected
 * monitor family when automatic offset is checked. Leave handlers clamp finished values to limits
 * that depend on global_status.connected_monitor, and is_check_target_value_NG gives one pass/fail
 * result over all targets, showing a message for each failed field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO.Ports;
using System.Management;
using MonitorNetwork;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

using System.Diagnostics;
using BvmAutoWhiteBalanceTool.Properties;


namespace BvmAutoWhiteBalanceTool
{
    public partial class MainFormAutoWhiteBalance:System.Windows.Forms.Form
    {
        #region Method

        /// <summary>
        /// Returns false when the text contains the decimal separator that is not the configured
        /// one: with arithmeticPoint "." it looks for ",", and with "," it looks for ".". Callers
        /// use a false result only to decide whether to show the decimal-point message before
        /// reverting. Example: with arithmeticPoint "." the input "0,31" contains ',' and returns
        /// false, while "abc" returns true, so "abc" is reverted without a message.
        /// </summary>
        private bool check_non_number_data(string input_data)
        {
            string match_data = ",";

            if (global_status.target_value_setting.arithmeticPoint == ",")
            {
                match_data = ".";
            }
            // An empty string skips the search and falls through to true.
            if (input_data == "")
            {

            }
            else if (input_data.IndexOf(match_data[0]) >= 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 目標値のチェックを行う
        /// </summary>
        private bool is_check_target_value_NG()
        {
            // Starts as "no problem" and is set to true by any failed check. Every check still
            // runs, so several error boxes can appear in one call.
            bool value_return = false;

            // The x and y chromaticity checks run unconditionally, and each reports its own
            // message.
            if (!checkTargetValueColorTempx())
            {
                message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_x);
                value_return = true;
            }
            if (!checkTargetValueColorTempy())
            {
                message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_y);
                value_return = true;
            }

            // The highlight luminance is judged only when its box is both enabled and visible. For
            // BVM the generic luminance message is used. For other monitors the wording depends on
            // whether a separate low-light box is shown alongside it.
            if (!checkTargetLuminamceHigh() && textBox_TargetLumiHighlight.Enabled && textBox_TargetLumiHighlight.Visible)
            {
                if (global_status.connected_monitor == McLineupType.BVM)
                {
                    message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_LUMINANCE);
                }
                else
                {
                    if (textBox_TargetLumiLowlight.Visible)
                    {
                        message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_HIGH);
                    }
                    else
                    {
                        message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_LUMINANCE);
                    }
                }
                value_return = true;
            }
            // The low-light target is checked only while its box is visible. For BVM any failure
            // counts. For other monitors a failure counts only if the box is also enabled, so a
            // visible but disabled low-light box never makes the result true.
            if (!checkTargetLuminamcelow() && textBox_TargetLumiLowlight.Visible)
            {
                if (global_status.connected_monitor == McLineupType.BVM)
                {
                    message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_LOW);
                    value_return = true;
                }
                else
                {
                    if (textBox_TargetLumiLowlight.Enabled)
                    {
                        message_box_error_message(Resources.ERROR_MESSAGE_INVALID_VALUE_TARGET_LOW);
                        value_return = true;
                    }
                }
            }
            return value_return;
        }

        /// <summary>
        /// Validates each keystroke in the target x box. Assigning Text to a different string
        /// raises TextChanged again, so every revert re-enters this handler with the restored,
        /// previously accepted text.
        /// </summary>
        private void textBox_Targetx_TextChanged(object sender, System.EventArgs e)
        {
            // Trimming first keeps stray spaces and line breaks out of the length and parse checks
            // below.
            textBox_Targetx.Text = textBox_Targetx.Text.Trim();

            // Five characters allow entries such as "0.312". A sixth character, as in "0.3127",
            // restores the previous text.
            if (textBox_Targetx.Text.Length > 5)
            {
                textBox_Targetx.Text = old_targetx_text;
                set_target_value_x();
                return;
            }
            else
            {
                if (textBox_Targetx.Text.Length >= 2)
                {
                    // A leading "00", as in "00.3", is refused and the previous text is restored.
                    if ((textBox_Targetx.Text[0] == '0') && (textBox_Targetx.Text[1] == '0'))
                    {
                        textBox_Targetx.Text = old_targetx_text;
                        set_target_value_x();
                        return;
                    }
                }
            }

            float ans;
            if (float.TryParse(textBox_Targetx.Text, out ans))
            {

                // The accepted range is 0 inclusive to 1 exclusive: "0.999" passes, while "1" or
                // "1.2" goes to the else branch.
                if (ans >= 0f && ans < (float)1)
                {
                    if (!check_demical_point(textBox_Targetx.Text))
                    {
                        message_demical_point_information();
                        textBox_Targetx.Text = old_targetx_text;
                    }
                    else
                    {
                        // Only a value that also passes check_demical_point becomes the new
                        // fallback for later reverts.
                        old_targetx_text = textBox_Targetx.Text.Trim();
                    }

                    set_target_value_x();
                    return;
                }
                else
                {

                    // Out-of-range numbers are always reverted. The message appears only when
                    // check_demical_point also rejects the text. This branch does not return, so
                    // control continues to the final check below.
                    if (!check_demical_point(textBox_Targetx.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Targetx.Text = old_targetx_text;
                }
            }
            else
            {
                // An empty box is an accepted state, so the user can clear the field and type
                // afresh. It becomes the fallback and the label is refreshed.
                if (textBox_Targetx.Text == "")
                {
                    old_targetx_text = textBox_Targetx.Text.Trim();
                    set_target_value_x();
                    return;
                }
                else
                {
                    // Unparseable text, such as a lone "." or letters, is reverted. The
                    // decimal-point message is shown only when the text contains the
                    // non-configured separator.
                    if (!check_non_number_data(textBox_Targetx.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Targetx.Text = old_targetx_text;
                    set_target_value_x();
                    return;
                }

            }

            // Reached only from the out-of-range branch, after the text was restored. The restored
            // text is checked once more before the label is refreshed.
            if (!check_demical_point(textBox_Targetx.Text))
            {
                message_demical_point_information();
                textBox_Targetx.Text = old_targetx_text;
            }
            set_target_value_x();
        }

        /// <summary>
        /// Refreshes the x target label, then puts the caret after the last character so that
        /// typing continues at the end after a handler has rewritten Text.
        /// </summary>
        private void set_target_value_x()
        {
            setTargetValuex();
            textBox_Targetx.Select(textBox_Targetx.Text.Length, 0);
        }

        /// <summary>
        /// When focus leaves the box and connected_monitor is 4 to 10, a parsed value outside
        /// TARGET_COLOR_x_textBox_MIN/MAX is replaced by the nearer limit. Values 0 to 3 keep the
        /// text as typed, and any other value is only logged. Empty or unparseable text is left
        /// alone.
        /// </summary>
        private void textBox_Targetx_Leave(object sender, System.EventArgs e)
        {
            switch (global_status.connected_monitor)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    {
                        float LIMIT_min = TARGET_COLOR_x_textBox_MIN;
                        float LIMIT_max = TARGET_COLOR_x_textBox_MAX;
                        float value;
                        if (float.TryParse(textBox_Targetx.Text, out value))
                        {
                            // Writing a limit raises TextChanged, so the clamped text goes through
                            // the same keystroke validation before set_target_value_x updates the
                            // label.
                            if (value < LIMIT_min) textBox_Targetx.Text = LIMIT_min.ToString();
                            if (value > LIMIT_max) textBox_Targetx.Text = LIMIT_max.ToString();
                            set_target_value_x();
                        }
                    }
                    break;
                default:
                    Debug.WriteLine("textBox_Targetx_Leave:対象セットの処理無[{0}]", global_status.connected_monitor);
                    break;
            }
        }

        /// <summary>
        /// The order matters: the length and leading-zero rules run first, then parsing and saving,
        /// and then the label, which adds the offset to the target.
        /// </summary>
        private void textBox_Offsetx_TextChanged(object sender, System.EventArgs e)
        {
            textBox_Offsetx.Text = textBox_Offsetx.Text.Trim();

            check_offsetx_text_length();
            set_offsetx_value();
            setTargetValuex();
            //入力した時だけ改行が入ってくるのを防ぐ
            textBox_Offsetx.Select(textBox_Offsetx.Text.Length, 0);
        }

        /// <summary>
        /// Parses the offset text and accepts it when it is strictly between -1 and 1. Accepted
        /// text becomes old_offsetx_text and is passed on for saving. Example: "-0.005" is accepted
        /// and saved as -0.005, while "1.5" or "-1" is reverted.
        /// </summary>
        private void set_offsetx_value()
        {
            if (float.TryParse(textBox_Offsetx.Text, out float ans))
            {
                if (ans > (-1) && ans < (float)1)
                {
                    if (!check_demical_point(textBox_Offsetx.Text))
                    {
                        message_demical_point_information();
                        textBox_Offsetx.Text = old_offsetx_text;
                    }
                    else
                    {
                        old_offsetx_text = textBox_Offsetx.Text;
                    }

                    // The text is parsed again here because it may already have been reverted to
                    // old_offsetx_text above. The stored value is whatever the box holds at this
                    // point; an empty box or a lone "-" stores nothing.
                    if (float.TryParse(textBox_Offsetx.Text.Trim(), out ans)) save_offset_valuex_array_list(ans);
                }
                else
                {
                    if (!check_demical_point(textBox_Offsetx.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Offsetx.Text = old_offsetx_text;
                }
            }
            else
            {
                // Empty text and a lone "-" are partial entries that cannot parse yet. Both are
                // remembered as fallbacks so the user can go on typing a negative number, and
                // nothing is saved for them.
                if (textBox_Offsetx.Text == "")
                {
                    old_offsetx_text = textBox_Offsetx.Text.Trim();

                }
                else if ((textBox_Offsetx.Text[0] == '-') && (textBox_Offsetx.Text.Length == 1))
                {
                    old_offsetx_text = textBox_Offsetx.Text.Trim();

                }
                else
                {
                    // Any other unparseable text is reverted. The decimal-point message appears
                    // only when the wrong separator is present.
                    if (!check_non_number_data(textBox_Offsetx.Text))
                    {
                        message_demical_point_information();
                    }

                    textBox_Offsetx.Text = old_offsetx_text.Trim();
                }

            }
        }

        /// <summary>
        /// Enforces the offset text shape before parsing: at most five characters, or six when the
        /// first is '-'. So "0.012" and "-0.012" fit, but "0.0123" does not. A leading "00" or
        /// "-00" is also refused by restoring old_offsetx_text.
        /// </summary>
        private void check_offsetx_text_length()
        {
            if (textBox_Offsetx.Text.Length > 5)
            {
                if (textBox_Offsetx.Text[0] != '-')
                {
                    textBox_Offsetx.Text = old_offsetx_text;
                }
                else
                {
                    if (textBox_Offsetx.Text.Length > 6)
                    {
                        textBox_Offsetx.Text = old_offsetx_text;
                    }
                }
            }
            else if (textBox_Offsetx.Text.Length >= 2)
            {
                if ((textBox_Offsetx.Text[0] == '0') && (textBox_Offsetx.Text[1] == '0'))
                {
                    textBox_Offsetx.Text = old_offsetx_text;
                }

                // Both the "00" test above and this "-00" test can run in one call; the second
                // examines whatever text the first one left.
                if (textBox_Offsetx.Text.Length >= 3)
                {
                    if (textBox_Offsetx.Text[0] == '-')
                    {
                        if ((textBox_Offsetx.Text[1] == '0') && (textBox_Offsetx.Text[2] == '0'))
                        {
                            textBox_Offsetx.Text = old_offsetx_text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one offset component into the offset table of the connected monitor family. The
        /// table is indexed by monitor device, probe, target color and
        /// OFFSET_DATA_TYPE.INDEX_OFFSET_X. Nothing is stored unless automatic offset is checked
        /// and both the reference monitor device and probe combo boxes have text.
        /// </summary>
        private void save_offset_valuex_array_list(float set_value)
        {
            if (checkBox_AutoOffset.Checked != true) return;
            if (comboBox_ReferenceMonitorDevice.Text == "") return;
            if (comboBox_SelectProbe.Text == "") return;

            // The probe position comes from looking up the selected probe name in probe_list and
            // parsing the stored value as an integer. The same pattern turns combo text into the
            // device and target-color indices below.
            int index_probe_list = int.Parse(probe_list[comboBox_SelectProbe.Text].ToString());

            if (global_status.connected_monitor == (int)TYPE_BVM.BVM)
            {

                // BVM has two separate tables, chosen by is_signal_format_xyz, and each has its
                // own device and target-color lookups.
                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    // The device key defaults to the INDEX_CAL_XYZ entry. It becomes the reference
                    // monitor's name when measured data is the default target, and the
                    // INDEX_CAL_WHITE entry when calibration white is selected.
                    string key = bvm_xyz_device_type_array[(int)BVM_XYZ_DEVICE.INDEX_CAL_XYZ].ToString();

                    if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                    {
                        key = comboBox_ReferenceMonitorDevice.Text;
                    }
                    else if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE)
                    {
                        key = bvm_xyz_device_type_array[(int)BVM_XYZ_DEVICE.INDEX_CAL_WHITE].ToString();
                    }
                    // Both indices are parsed from the values stored in the lookup tables and
                    // address the first and third dimensions of bvm_xyz_offset_list.
                    int index_monitor_device = int.Parse(bvm_xyz_device_type_list[key].ToString());
                    int index_target_color = int.Parse(bvm_xyz_default_color_list[comboBox_DefaultTarget.Text].ToString());
                    bvm_xyz_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
                }
                else
                {
                    int index_target_color = int.Parse(bvm_default_color_list[comboBox_DefaultTarget.Text].ToString());
                    
                    // Outside the xyz format the fallback key is also INDEX_CAL_XYZ, but the DCINE
                    // target selects the INDEX_CAL_DCINE entry instead.
                    string key = bvm_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();

                    if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                    {
                        key = comboBox_ReferenceMonitorDevice.Text;
                    }
                    else if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCINE)
                    {
                        key = bvm_device_type_array[(int)BVM_DEVICE.INDEX_CAL_DCINE].ToString();
                    }

                    int index_monitor_device = int.Parse(bvm_device_type_list[key].ToString());

                    bvm_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
                }
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.LMD
                    || global_status.connected_monitor == (int)TYPE_BVM.HLM)
            {
                // LMD and HLM share lmd_offset_list, and PVM and TVM below share pvm_offset_list.
                // Both look up the target color in pvm_lmd_default_color_list, and here only
                // measured data changes the device key.
                int index_target_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key_lmd = lmd_device_type_array[(int)LMD_DEVICE.INDEX_CAL_LMD].ToString();
                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key_lmd = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_lmd_monitor_device = int.Parse(lmd_device_type_list[key_lmd].ToString());

                lmd_offset_list[index_lmd_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVM
                   || global_status.connected_monitor == (int)TYPE_BVM.TVM)
            {
                int index_target_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = pvm_device_type_array[(int)PVM_DEVICE.INDEX_CAL_LMD].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_pvm_monitor_device = int.Parse(pvm_device_type_list[key].ToString());
                pvm_offset_list[index_pvm_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }


            else if (global_status.connected_monitor == (int)TYPE_BVM.BVMX)
            {
                // The remaining families follow one pattern. The target color comes from the
                // family's own default color list. The device key is a fixed entry of the family's
                // device array unless measured data is selected. The value is then written into
                // the family's offset array. A connected_monitor value that matches none of the
                // branches stores nothing.
                int index_target_color = int.Parse(bvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = bvmx_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(bvmx_device_type_list[key].ToString());

                bvmx_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVMX)
            {
                int index_target_color = int.Parse(pvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = pvmx_device_type_array[(int)PVM_DEVICE.INDEX_CAL_LMD].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_pvmx_monitor_device = int.Parse(pvmx_device_type_list[key].ToString());
                pvmx_offset_list[index_pvmx_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }

            else if (global_status.connected_monitor == (int)TYPE_BVM.BVMHX
                  || global_status.connected_monitor == (int)TYPE_BVM.BVMGMK
                  )
            {
                // BVMHX and BVMGMK share bvmhx_offset_list and its lookup tables.
                int index_target_color = int.Parse(bvmhx_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = bvmhx_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(bvmhx_device_type_list[key].ToString());
                bvmhx_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVMXXX00)
            {
                int index_target_color = int.Parse(pvmxxx00_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = pvmxxx00_device_type_array[(int)PVM_XXX00_DEVICE.INDEX_CAL_XYZ].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(pvmxxx00_device_type_list[key].ToString());
                pvmxxx00_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_X] = set_value;
            }
        }


        /// <summary>
        /// Mirrors the x handler for the y box: the same five-character limit, leading-zero rule,
        /// [0, 1) range and empty-box handling, feeding set_target_value_y.
        /// </summary>
        private void textBox_Targety_TextChanged(object sender, System.EventArgs e)
        {
            textBox_Targety.Text = textBox_Targety.Text.Trim();



            if (textBox_Targety.Text.Length > 5)
            {
                textBox_Targety.Text = old_targety_text;
                set_target_value_y();
                return;
            }
            else
            {
                if (textBox_Targety.Text.Length >= 2)
                {
                    if ((textBox_Targety.Text[0] == '0') && (textBox_Targety.Text[1] == '0'))
                    {
                        textBox_Targety.Text = old_targety_text;
                        set_target_value_y();
                        return;
                    }
                }
            }

            float ans;
            if (float.TryParse(textBox_Targety.Text, out ans))
            {
                if (ans >= 0f && ans < (float)1)
                {
                    if (!check_demical_point(textBox_Targety.Text))
                    {
                        message_demical_point_information();
                        textBox_Targety.Text = old_targety_text;
                    }
                    else
                    {
                        old_targety_text = textBox_Targety.Text.Trim();
                    }

                    set_target_value_y();
                    return;
                }
                else
                {

                    if (!check_demical_point(textBox_Targety.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Targety.Text = old_targety_text;
                }
            }
            else
            {
                if (textBox_Targety.Text == "")
                {
                    old_targety_text = textBox_Targety.Text.Trim();
                    set_target_value_y();
                    return;
                }
                else
                {
                    if (!check_non_number_data(textBox_Targety.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Targety.Text = old_targety_text;
                    set_target_value_y();
                    return;
                }
            }

            // As in the x handler, this is reached only after an out-of-range value was restored
            // above. Here the restored text is only checked for the message, and the label is
            // refreshed either way.
            if (!check_demical_point(textBox_Targety.Text))
            {
                message_demical_point_information();
            }
            set_target_value_y();
        }


        private void set_target_value_y()
        {
            setTargetValuey();
            textBox_Targety.Select(textBox_Targety.Text.Length, 0);
        }

        /// <summary>
        /// Applies the same clamping as for x, against TARGET_COLOR_y_textBox_MIN/MAX, for
        /// connected_monitor values 4 to 10.
        /// </summary>
        private void textBox_Targety_Leave(object sender, System.EventArgs e)
        {
            switch (global_status.connected_monitor)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    {
                        float LIMIT_min = TARGET_COLOR_y_textBox_MIN;
                        float LIMIT_max = TARGET_COLOR_y_textBox_MAX;
                        float value;
                        if (float.TryParse(textBox_Targety.Text, out value))
                        {
                            if (value < LIMIT_min) textBox_Targety.Text = LIMIT_min.ToString();
                            if (value > LIMIT_max) textBox_Targety.Text = LIMIT_max.ToString();
                            set_target_value_y();
                        }
                    }
                    break;
                default:
                    Debug.WriteLine("textBox_Targety_Leave:対象セットの処理無[{0}]", global_status.connected_monitor);
                    break;
            }
        }
        /// <summary>
        /// Uses the same order as the x offset: shape rules, parse and save, label refresh, then
        /// the caret.
        /// </summary>
        private void textBox_Offsety_TextChanged(object sender, System.EventArgs e)
        {
            textBox_Offsety.Text = textBox_Offsety.Text.Trim();

            check_offsety_text_length();
            set_offsety_value();
            setTargetValuey();
            //入力した時だけ改行が入ってくるのを防ぐ
            textBox_Offsety.Select(textBox_Offsety.Text.Length, 0);
        }

        /// <summary>
        /// Accepts y offsets strictly between -1 and 1 and passes the accepted value to
        /// save_offset_valuey_array_list. Empty text and a lone "-" are kept as partial entries
        /// without saving.
        /// </summary>
        private void set_offsety_value()
        {
            if (float.TryParse(textBox_Offsety.Text, out float ans))
            {
                if (ans > (-1) && ans < (float)1)
                {
                    if (!check_demical_point(textBox_Offsety.Text))
                    {
                        message_demical_point_information();
                        textBox_Offsety.Text = old_offsety_text;
                    }
                    else
                    {
                        old_offsety_text = textBox_Offsety.Text;
                    }

                    if (float.TryParse(textBox_Offsety.Text.Trim(), out ans)) save_offset_valuey_array_list(ans);
                }
                else
                {
                    if (!check_demical_point(textBox_Offsety.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Offsety.Text = old_offsety_text;
                }
            }
            else
            {
                if (textBox_Offsety.Text == "")
                {
                    old_offsety_text = textBox_Offsety.Text.Trim();

                }
                else if ((textBox_Offsety.Text[0] == '-') && (textBox_Offsety.Text.Length == 1))
                {
                    old_offsety_text = textBox_Offsety.Text.Trim();

                }
                else
                {
                    if (!check_non_number_data(textBox_Offsety.Text))
                    {
                        message_demical_point_information();
                    }
                    textBox_Offsety.Text = old_offsety_text.Trim();
                }

            }
        }

        /// <summary>
        /// Applies the same shape rules as for x: five characters, six with a leading '-', and no
        /// leading "00" or "-00".
        /// </summary>
        private void check_offsety_text_length()
        {
            if (textBox_Offsety.Text.Length > 5)
            {
                if (textBox_Offsety.Text[0] != '-')
                {
                    textBox_Offsety.Text = old_offsety_text;
                }
                else
                {
                    if (textBox_Offsety.Text.Length > 6)
                    {
                        textBox_Offsety.Text = old_offsety_text;
                    }
                }
            }
            else if (textBox_Offsety.Text.Length >= 2)
            {
                if ((textBox_Offsety.Text[0] == '0') && (textBox_Offsety.Text[1] == '0'))
                {
                    textBox_Offsety.Text = old_offsety_text;
                }

                if (textBox_Offsety.Text.Length >= 3)
                {
                    if (textBox_Offsety.Text[0] == '-')
                    {
                        if ((textBox_Offsety.Text[1] == '0') && (textBox_Offsety.Text[2] == '0'))
                        {
                            textBox_Offsety.Text = old_offsety_text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the x version but writes the INDEX_OFFSET_Y slot, with the same guards and the
        /// same key selection for each monitor family.
        /// </summary>
        private void save_offset_valuey_array_list(float set_value)
        {
            if (checkBox_AutoOffset.Checked != true) return;
            if (comboBox_ReferenceMonitorDevice.Text == "") return;
            if (comboBox_SelectProbe.Text == "") return;

            int index_probe_list = int.Parse(probe_list[comboBox_SelectProbe.Text].ToString());

         
            if (global_status.connected_monitor == (int)TYPE_BVM.BVM)
            {

                if (global_status.select_monitor_setting.is_signal_format_xyz)
                {
                    int index_target_color = int.Parse(bvm_xyz_default_color_list[comboBox_DefaultTarget.Text].ToString());
                    string key = bvm_xyz_device_type_array[(int)BVM_XYZ_DEVICE.INDEX_CAL_XYZ].ToString();
                    if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                    {
                        key = comboBox_ReferenceMonitorDevice.Text;
                    }
                    else if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_CALIBRATION_WHITE)
                    {
                        key = bvm_xyz_device_type_array[(int)BVM_XYZ_DEVICE.INDEX_CAL_WHITE].ToString();
                    }


                    int index_monitor_device = int.Parse(bvm_xyz_device_type_list[key].ToString());
                    bvm_xyz_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
                }
                else
                {

                    int index_target_color = int.Parse(bvm_default_color_list[comboBox_DefaultTarget.Text].ToString());
                    string key = bvm_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();
                    if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                    {
                        key = comboBox_ReferenceMonitorDevice.Text;
                    }
                    else if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_DCINE)
                    {
                        key = bvm_device_type_array[(int)BVM_DEVICE.INDEX_CAL_DCINE].ToString();
                    }

                    int index_monitor_device = int.Parse(bvm_device_type_list[key].ToString());
                    bvm_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
                }
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.LMD
                    || global_status.connected_monitor == (int)TYPE_BVM.HLM)
            {
                int index_target_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());
                string key_lmd = lmd_device_type_array[(int)LMD_DEVICE.INDEX_CAL_LMD].ToString();
                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key_lmd = comboBox_ReferenceMonitorDevice.Text;
                }
                int index_lmd_monitor_device = int.Parse(lmd_device_type_list[key_lmd].ToString());
                lmd_offset_list[index_lmd_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVM
                    || global_status.connected_monitor == (int)TYPE_BVM.TVM)
            {
                int index_target_color = int.Parse(pvm_lmd_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = pvm_device_type_array[(int)PVM_DEVICE.INDEX_CAL_LMD].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_pvm_monitor_device = int.Parse(pvm_device_type_list[key].ToString());
                pvm_offset_list[index_pvm_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;

            }


            else if (global_status.connected_monitor == (int)TYPE_BVM.BVMX)
            {
                int index_target_color = int.Parse(bvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());
                string key = bvmx_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(bvmx_device_type_list[key].ToString());
                bvmx_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVMX)
            {
                int index_target_color = int.Parse(pvmx_default_color_list[comboBox_DefaultTarget.Text].ToString());

                string key = pvmx_device_type_array[(int)PVM_DEVICE.INDEX_CAL_LMD].ToString();
                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_pvmx_monitor_device = int.Parse(pvmx_device_type_list[key].ToString());

                pvmx_offset_list[index_pvmx_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
            }

            else if (global_status.connected_monitor == (int)TYPE_BVM.BVMHX
                  || global_status.connected_monitor == (int)TYPE_BVM.BVMGMK
                  )
            {
                int index_target_color = int.Parse(bvmhx_default_color_list[comboBox_DefaultTarget.Text].ToString());
                string key = bvmhx_device_type_array[(int)BVM_DEVICE.INDEX_CAL_XYZ].ToString();

                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(bvmhx_device_type_list[key].ToString());
                bvmhx_offset_list[index_monitor_device, index_probe_list, index_target_color, (int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y] = set_value;
            }
            else if (global_status.connected_monitor == (int)TYPE_BVM.PVMXXX00)
            {
                int index_target_color = int.Parse(pvmxxx00_default_color_list[comboBox_DefaultTarget.Text].ToString());
                string key = pvmxxx00_device_type_array[(int)PVM_XXX00_DEVICE.INDEX_CAL_XYZ].ToString();
                if (comboBox_DefaultTarget.Text == BvmAutoWhiteBalanceTool.Properties.Resources.MAIN_FORM_BUTTON_TEXT_MEASURED_DATA)
                {
                    key = comboBox_ReferenceMonitorDevice.Text;
                }

                int index_monitor_device = int.Parse(pvmxxx00_device_type_list[key].ToString());
                pvmxxx00_offset_list[index_monitor_device, index_probe_list, index_target_color, ((int)OFFSET_DATA_TYPE.INDEX_OFFSET_Y)] = set_value;
            }


        }

        /// <summary>
        /// Formats a numeric string with three decimals for the target labels. Zero, including
        /// "-0", is built from arithmeticPoint as "0", the separator and "000". Other values go
        /// through the "f3" format, so "0.31" becomes "0.310". float.Parse throws on text it cannot
        /// read, so each caller passes only strings that have already parsed.
        /// </summary>
        private string write_value_target(string write_data)
        {
            if (float.Parse(write_data) == 0f)
                return "0" + global_status.target_value_setting.arithmeticPoint + "000";

            return String.Format("{0:f3}", float.Parse(write_data));
        }

        /// <summary>
        /// Shows the effective x target. When both boxes have text, the label shows their sum. When
        /// only one has text, it shows that value. When neither has text, the label is empty.
        /// Example: target "0.313" and offset "-0.003" give 0.31, which is rounded to "0.31" and
        /// shown as "0.310".
        /// </summary>
        private void setTargetValuex()
        {
            if (textBox_Offsetx.Text == "" && textBox_Targetx.Text == "")
            {
                label_ColorTargetx.Text = "";
            }
            else
            {
                float ans_temp;
                float ans_temp2;
                // With both boxes non-empty, a part that does not parse contributes nothing. So
                // target "0.313" with offset "-" shows "0.313".
                if ((textBox_Offsetx.Text != "") && (textBox_Targetx.Text != ""))
                {
                    float ans = 0f;
                    if (float.TryParse(textBox_Targetx.Text, out ans_temp))
                    {
                        ans += ans_temp;
                    }
                    if (float.TryParse(textBox_Offsetx.Text, out ans_temp2))
                    {
                        ans += ans_temp2;
                    }
                    label_ColorTargetx.Text = write_value_target (calcFloatRound_4(ans));
                }
                else if (textBox_Offsetx.Text != "")
                {
                    // When only the offset is filled, it is shown on its own. An unparseable
                    // offset, such as a lone "-", clears the label.
                    if(float.TryParse(textBox_Offsetx.Text, out ans_temp2))
                    {
                        label_ColorTargetx.Text = write_value_target (textBox_Offsetx.Text);
                    }
                    else
                    {
                        label_ColorTargetx.Text = "";
                    }
                }
                else if(textBox_Targetx.Text !="")
                {
                    if (float.TryParse(textBox_Targetx.Text, out ans_temp))
                    {
                        label_ColorTargetx.Text = write_value_target (textBox_Targetx.Text.Trim());
                    }
                    else
                    {
                        label_ColorTargetx.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same rules as setTargetValuex, for the y target label.
        /// </summary>
        private void setTargetValuey()
        {
            if (textBox_Offsety.Text == "" && textBox_Targety.Text == "")
            {
                label_ColorTargety.Text = "";
            }
            else
            {
                float ans_temp;
                float ans_temp2;
                if ((textBox_Offsety.Text != "") && (textBox_Targety.Text != ""))
                {
                    float ans = 0f;
                    if (float.TryParse(textBox_Targety.Text, out ans_temp))
                    {
                        ans += ans_temp;
                    }
                    if (float.TryParse(textBox_Offsety.Text, out ans_temp2))
                    {
                        ans += ans_temp2;
                    }
                    label_ColorTargety.Text = write_value_target(calcFloatRound_4 (ans));
                }
                else if (textBox_Offsety.Text != "")
                {
                    if (float.TryParse(textBox_Offsety.Text, out ans_temp2))
                    {
                        label_ColorTargety.Text = write_value_target (textBox_Offsety.Text);
                    }
                    else
                    {
                        label_ColorTargety.Text = "";
                    }
                }
                else if (textBox_Targety.Text != "")
                {
                    if (float.TryParse(textBox_Targety.Text, out ans_temp))
                    {
                        label_ColorTargety.Text = write_value_target (textBox_Targety.Text.Trim());
                    }
                    else
                    {
                        label_ColorTargety.Text = "";
                    }
                }
            }
        }
        /// <summary>
        /// Rounds to three decimals, with halves away from zero, and returns the text in the
        /// current culture. write_value_target then parses it back and pads it to three decimals.
        /// </summary>
        private string calcFloatRound_4(float a_value)
        {
            return System.Math.Round(System.Convert.ToDouble(a_value), 3, MidpointRounding.AwayFromZero).ToString();
        }

        /// <summary>
        /// Keeps the highlight luminance box to whole numbers from 0 to 999, at most three
        /// characters long, and restores old_targetLh_text on anything else. Empty text is
        /// accepted. For some monitor types it then derives the low-light box from this value.
        /// </summary>
        private void textBox_TargetLumiHighlight_TextChanged(object sender, System.EventArgs e)
        {
            textBox_TargetLumiHighlight.Text = textBox_TargetLumiHighlight.Text.Trim();

            // Three characters cover the whole 0 to 999 range, so "1000" is reverted here before
            // parsing.
            if (textBox_TargetLumiHighlight.Text.Length > 3)
            {
                textBox_TargetLumiHighlight.Text = old_targetLh_text;
                textBox_TargetLumiHighlight.Select(textBox_TargetLumiHighlight.Text.Length, 0);
                return;
            }

            int ans;
            // int.TryParse rejects decimals, so "12.5" is reverted. A parsed negative such as "-5"
            // fails the range test and is reverted too.
            if (int.TryParse(textBox_TargetLumiHighlight.Text, out ans))
            {
                if (ans >= 0 && ans < 1000)
                {
                    old_targetLh_text = textBox_TargetLumiHighlight.Text;
                }
                else
                {
                    textBox_TargetLumiHighlight.Text = old_targetLh_text;
                }
            }
            else
            {
                if (textBox_TargetLumiHighlight.Text == "")
                {
                    old_targetLh_text = textBox_TargetLumiHighlight.Text;
                }
                else
                {
                    textBox_TargetLumiHighlight.Text = old_targetLh_text;
                }
            }

            // connected_monitor 0, BVM, HLM and TVM turn on the derived low-light value. Every
            // other type leaves the low-light box untouched.
            bool bReturn_008 = false;
            switch (global_status.connected_monitor)
            {
                case 0:
                case (int)TYPE_BVM.BVM:
                case (int)TYPE_BVM.HLM:
                case (int)TYPE_BVM.TVM:
                    bReturn_008 = true;
                    break;
                case (int)TYPE_BVM.PVM:
                case (int)TYPE_BVM.LMD:
                case (int)TYPE_BVM.BVMX:
                case (int)TYPE_BVM.PVMX:
                case (int)TYPE_BVM.BVMHX:
                case (int)TYPE_BVM.PVMXXX00:
                case (int)TYPE_BVM.BVMGMK:
                    bReturn_008 = false;
                    break;
                default:
                    bReturn_008 = false;
                    Debug.WriteLine("対象セットの処理無[{0}]", global_status.connected_monitor);
                    break;
            }
            if (bReturn_008)
            {
                if (textBox_TargetLumiLowlight.Visible)
                {
                    double setValue = 0D;
                    if (double.TryParse(textBox_TargetLumiHighlight.Text, out setValue))
                    {
                        // Low light is 2.7 percent of the highlight, rounded to one decimal and
                        // capped at 9.9. Example: 100 gives 2.7, 360 gives 9.72 and then 9.7, and
                        // 400 gives 10.8, which is capped to 9.9. Math.Round with one digit uses
                        // round-half-to-even by default.
                        setValue = (setValue * 2.7D / 100D);
                        setValue = Math.Round(setValue, 1);
                        if (setValue > 9.9)
                        {
                            setValue = 9.9;
                        }
                        textBox_TargetLumiLowlight.Text = setValue.ToString();
                    }
                    else {
                        // An empty highlight clears the derived low-light value.
                        textBox_TargetLumiLowlight.Text = "";                     
                    }

                }
            }
            textBox_TargetLumiHighlight.Select(textBox_TargetLumiHighlight.Text.Length, 0);
        }

        /// <summary>
        /// On leaving, clamps a parsed highlight to the range for the connected monitor. The PVM,
        /// BVMX, PVMX, BVMHX, PVMXXX00 and BVMGMK group uses TARGET_HIGHLIGHT_MIN/MAX, and LMD uses
        /// 20 to 300. There is no clamping for 0, BVM, HLM and TVM. Example: 500 on LMD becomes
        /// "300". The initial 0 and 999 never reach the comparison, because clamping only happens
        /// after a case has set both limits.
        /// </summary>
        private void textBox_TargetLumiHighlight_Leave(object sender, System.EventArgs e)
        {
            int LIMIT_min = 0;
            int LIMIT_max = 999;
            bool bReturn_003 = false;


            int value;
            // Empty or non-numeric text skips the clamp entirely.
            if (int.TryParse(textBox_TargetLumiHighlight.Text, out value))
            {
                switch (global_status.connected_monitor)
                {
                    case (int)TYPE_BVM.PVM:
                    case (int)TYPE_BVM.BVMX:
                    case (int)TYPE_BVM.PVMX:
                    case (int)TYPE_BVM.BVMHX:
                    case (int)TYPE_BVM.PVMXXX00:
                    case (int)TYPE_BVM.BVMGMK:
                        LIMIT_min = TARGET_HIGHLIGHT_MIN;
                        LIMIT_max = TARGET_HIGHLIGHT_MAX;
                        bReturn_003 = true;
                        break;
                    case (int)TYPE_BVM.LMD:
                        LIMIT_min = 20;
                        LIMIT_max = 300;
                        bReturn_003 = true;
                        break;
                    case 0:
                    case (int)TYPE_BVM.BVM:
                    case (int)TYPE_BVM.HLM:
                    case (int)TYPE_BVM.TVM:
                        bReturn_003 = false;
                        break;
                    default:
                        bReturn_003 = false;
                        Debug.WriteLine("範囲チェックセットなし[{0}]", global_status.connected_monitor);
                        break;
                }
                if (bReturn_003)
                {
                    // The new text raises TextChanged, which validates it again. For the clamped
                    // monitor types, that handler does not update the low-light box.
                    if (value < LIMIT_min) textBox_TargetLumiHighlight.Text = LIMIT_min.ToString();
                    if (value > LIMIT_max) textBox_TargetLumiHighlight.Text = LIMIT_max.ToString();
                }
            }
        }



        #endregion
    }
}
