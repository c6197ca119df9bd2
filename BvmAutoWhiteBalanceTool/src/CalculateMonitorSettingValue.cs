/*
 * Runs an iterative white-balance adjustment of a monitor from colorimeter readings. In each round
 * the caller measures CIE xyY and asks an inSpec method whether the reading is within the
 * tolerances held in the shared GlobalStatus. If it is not, the caller calls a guessNext method,
 * which writes new bias or gain values into global_status.currentSettingValue for the next
 * measurement. The panel-correction stage aims at fixed constants and corrects the settings step
 * by step from the measured error. The user white-balance stage aims at caller-supplied targets
 * and computes bias and gain outright by converting xyY to XYZ and multiplying by per-model 3x3
 * matrices. The AdjustProgress flags collect the outcome of each check, and isPanelCorrectDone and
 * isUserWbDone combine them.
 */
using System;

namespace BvmAutoWhiteBalanceTool
{
    class CalculateMonitorSettingValue
    {
        /// <summary>
        /// Pass flags for one adjustment stage. Both start false through the default struct value.
        /// The in-spec checks set or clear them, and the done methods require both to be set.
        /// </summary>
        public struct AdjustProgress
        {
            public bool inSpecBias;
            public bool inSpecGain;
        }

        /// <summary>
        /// Shared status object that supplies tolerances, targets, conversion matrices, the d-cine
        /// preset flag and the currentSettingValue fields. Every guessNext method writes its
        /// results into currentSettingValue; this class keeps no setting values of its own.
        /// </summary>
        GlobalStatus global_status;
        /// <summary>
        /// Panel-correction chromaticity targets, in the same integer units as CIExyY.x4 and y4,
        /// from which they are subtracted.
        /// </summary>
        private const int target_panel_correct_value_x = 3130;
        private const int target_panel_correct_value_y = 3290;// 3290
        /// <summary>
        /// High luminance target used by the panel gain check. The same value is also the divisor
        /// that turns the lowlight and highlight accuracy settings into percentages, and the
        /// numerator of the d-cine rescaling factor.
        /// </summary>
        private const float target_panel_correct_value_high = 100.0f;
        /// <summary>
        /// Low luminance target used by the panel bias check and by the luminance step of
        /// guessNextBiasPanelCorrect.
        /// </summary>
        private const float target_panel_correct_value_low = 2.7f;

        /// <summary>
        /// Progress of the panel-correction stage, written by the two private panel checks and read
        /// by isPanelCorrectDone.
        /// </summary>
        public AdjustProgress progressPanelCorrect;
        /// <summary>
        /// Progress of the user white-balance stage. Every inSpecUserWb check except the two Lmda
        /// ones writes it, and isUserWbDone reads it.
        /// </summary>
        public AdjustProgress progressUserWb;

        /// <summary>
        /// Keeps the status passed in and starts both progress records with every flag false, so
        /// neither stage reports done until its checks have passed.
        /// </summary>
        public CalculateMonitorSettingValue(ref GlobalStatus status)
        {
            this.global_status = status;
            this.progressPanelCorrect = new AdjustProgress();
            this.progressUserWb = new AdjustProgress();
        }

        /// <summary>
        /// Passes when x4, y4 and Y are each within the bias_x, bias_y and lowlight tolerances of
        /// the low-light panel targets; all three limits are inclusive. Example with tolerances of
        /// 10, 10 and 0.1: x4 3125, y4 3300 and Y 2.65 give differences 5, -10 and 0.05, so the
        /// reading passes.
        /// </summary>
        private bool inSpecPanelCorrectBias(SysaRia.CIExyY xyY)
        {
            int diff_x = target_panel_correct_value_x - xyY.x4;
            int diff_y = target_panel_correct_value_y - xyY.y4;
            float diff_Y = target_panel_correct_value_low - xyY.Y;
            if ((Math.Abs(diff_x) <= global_status.bvm_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.bvm_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= global_status.bvm_accuracy_adjustment.lowlight))
            {
                // A pass records only the bias flag; the gain flag keeps whatever the last gain
                // check left there.
                this.progressPanelCorrect.inSpecBias = true;
                return true;
            }
            else
            {
                // A miss also clears the gain flag, so an earlier gain pass no longer counts
                // toward isPanelCorrectDone.
                this.progressPanelCorrect.inSpecGain = false;
                this.progressPanelCorrect.inSpecBias = false;
                return false;
            }
        }

        /// <summary>
        /// Same test as the bias check, but against the high luminance target with the gain_x,
        /// gain_y and highlight tolerances. Example with a highlight tolerance of 1: a Y of 99.2
        /// differs by 0.8 and passes that part of the test.
        /// </summary>
        private bool inSpecPanelCorrectGain(SysaRia.CIExyY xyY)
        {
            int diff_x = target_panel_correct_value_x - xyY.x4;
            int diff_y = target_panel_correct_value_y - xyY.y4;
            float diff_Y = target_panel_correct_value_high - xyY.Y;
            if ((Math.Abs(diff_x) <= global_status.bvm_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.bvm_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= global_status.bvm_accuracy_adjustment.highlight))
            {
                // A pass records only the gain flag, so the stage finishes once this follows a
                // bias pass.
                this.progressPanelCorrect.inSpecGain = true;
                return true;
            }
            else
            {
                // A gain miss also clears the bias flag, so the bias check must pass again before
                // the stage can finish.
                this.progressPanelCorrect.inSpecGain = false;
                this.progressPanelCorrect.inSpecBias = false;
                return false;
            }
        }

        /// <summary>
        /// Returns true, without touching any setting, when the reading already passes the bias
        /// check. Otherwise it moves each out-of-tolerance bias channel and returns false, so the
        /// caller applies the settings and measures again. A channel whose error is within
        /// tolerance keeps its current value.
        /// </summary>
        public bool guessNextBiasPanelCorrect(SysaRia.CIExyY xyY)
        {
            if (this.inSpecPanelCorrectBias(xyY))
            {
                return true;
            }
            else
            {
                // Recomputes the errors the check used. Each one is target minus measurement, so a
                // positive value means the reading is below target.
                int diff_x = target_panel_correct_value_x - xyY.x4;
                int diff_y = target_panel_correct_value_y - xyY.y4;
                float diff_Y = target_panel_correct_value_low - xyY.Y;

                // Only the luminance error drives the G bias, through the clamped step from
                // calc_panel_correct_bias_g, so one round moves G by at most 500.
                if (Math.Abs(diff_Y) > global_status.bvm_accuracy_adjustment.lowlight)
                {
                    global_status.currentSettingValue.PanelCorrectBiasG
                                    += this.calc_panel_correct_bias_g(diff_Y);
                }
                if (Math.Abs(diff_y) > global_status.bvm_accuracy_adjustment.bias_y)
                {
                    // The y error is subtracted from the B bias, the opposite sign to how x feeds
                    // R. Example: y4 3310 gives diff_y -20, so BiasB rises by 20.
                    global_status.currentSettingValue.PanelCorrectBiasB -= (short)diff_y;
                }
                if (Math.Abs(diff_x) > global_status.bvm_accuracy_adjustment.bias_x)
                {
                    // The x error is added to R one for one. Example: x4 3100 gives diff_x 30, so
                    // BiasR rises by 30; x4 3150 gives -20 and lowers it by 20.
                    global_status.currentSettingValue.PanelCorrectBiasR += (short)diff_x;
                }
                return false;
            }
        }

        /// <summary>
        /// Turns a luminance error into a G bias step. Errors beyond plus or minus 1 clamp to plus
        /// or minus 500, and smaller errors are scaled by 250, with the cast truncating toward
        /// zero. Example: diff_Y 0.403 gives 100.75, returned as 100; diff_Y 1.5 gives 500; diff_Y
        /// -3 gives -500.
        /// </summary>
        private short calc_panel_correct_bias_g(float diff_Y)
        {
            short temp_bias = 0;

            if (diff_Y > 1)
            {
                temp_bias = 500;
            }
            else if (diff_Y < -1)
            {
                temp_bias = -500;
            }
            else
            {
                // 500 / 2 is integer division and gives 250. An error of exactly 1 or -1 lands
                // here and gives plus or minus 250, half the clamp value, so the step function
                // jumps at the boundary.
                temp_bias = (short)(diff_Y * (500 / 2));
            }

            return temp_bias;
        }

        /// <summary>
        /// Returns true when the gain check passes. Otherwise it multiplies the three gain settings
        /// by ratios of target to measurement and returns false. Unlike the bias step, every
        /// channel is rescaled, including one already within tolerance.
        /// </summary>
        public bool guessNextGainPanelCorrect(SysaRia.CIExyY xyY)
        {
            if (this.inSpecPanelCorrectGain(xyY))
            {
                return true;
            }
            else
            {
                int diff_y = target_panel_correct_value_y - xyY.y4;
                float diff_Y = target_panel_correct_value_high - xyY.Y;
                float diff_x = target_panel_correct_value_x - xyY.x4;

                // G gain is multiplied by the high target over measured Y. Example: Y 80 gives a
                // factor of 1.25, and Y 125 gives 0.8. Because the numerator is a float constant
                // the division is floating point, so a Y of zero gives an infinite factor instead
                // of an exception.
                global_status.currentSettingValue.PanelCorrectGainG *= (target_panel_correct_value_high / xyY.Y);
                // B gain uses measured y4 over target y, the inverse of the R ratio. Example: y4
                // 3400 gives about 1.033, which raises B gain, and y4 3200 gives about 0.973.
                global_status.currentSettingValue.PanelCorrectGainB *= (float)(xyY.y4 / (float)target_panel_correct_value_y);
                // R gain uses target x over measured x4. Example: x4 3000 gives about 1.043. The
                // float cast on x4 keeps this from being integer division, which would give 1 for
                // any x4 from 1566 to 3130.
                global_status.currentSettingValue.PanelCorrectGainR *= (float)(target_panel_correct_value_x / (float)xyY.x4);

                return false;
            }
        }

        public bool isPanelCorrectDone()
        {
            // Needs both flags. Because a miss in either panel check clears both, this is true
            // only when the bias check and then the gain check have passed, with no panel miss
            // since.
            bool done = (this.progressPanelCorrect.inSpecBias) && (this.progressPanelCorrect.inSpecGain);
            return done;
        }

        /// <summary>
        /// Checks a reading against caller targets. Chromaticity must be within bias_x and bias_y,
        /// and luminance within a tolerance made from target_Lumi_Lowlight in target_value_setting
        /// times the lowlight accuracy percentage. The target_lumi argument sets only the luminance
        /// error, not the tolerance.
        /// </summary>
        public bool inSpecUserWbBias(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y;
            // With the d-cine preset, the luminance target is rescaled by 100/48 before the
            // comparison. Example: target_lumi 48 becomes 100, and 24 becomes 50.
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                diff_Y = target_lumi * target_panel_correct_value_high / 48f - xyY.Y;
            }
            else
            {
                diff_Y = target_lumi - xyY.Y;
            }

            // The tolerance is a percentage of the low-light target. Example: target_Lumi_Lowlight
            // 5 with lowlight 10 allows a luminance error of up to 0.5.
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.bvm_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvm_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.bvm_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                // A pass records only the bias flag; the gain flag is left as it was.
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                // A bias miss clears the gain flag as well, so both user checks must pass again
                // after it.
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-A
        public bool inSpecUserWbBiasPvma(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.pvma_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvma_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.pvma_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // LMD_DA
        public bool inSpecUserWbBiasLmda(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;

            if ((Math.Abs(diff_x) <= global_status.lmda_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.lmda_accuracy_adjustment.bias_y))
            {
                return true;
            }
            else
                return false;
        }

        // BVM-X
        public bool inSpecUserWbBiasBvmx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.bvmx_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmx_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.bvmx_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-X
        public bool inSpecUserWbBiasPvmx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.pvmx_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvmx_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.pvmx_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // BVM-HX
        public bool inSpecUserWbBiasBvmhx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.bvmhx_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmhx_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.bvmhx_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-X
        public bool inSpecUserWbBiasPvmxxx00(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.pvmxxx00_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvmxxx00_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.pvmxxx00_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // BVM-HX
        public bool inSpecUserWbBiasBvmhxxx10(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Lowlight * global_status.bvmhxxx10_accuracy_adjustment.lowlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmhxxx10_accuracy_adjustment.bias_x) &&
                (Math.Abs(diff_y) <= global_status.bvmhxxx10_accuracy_adjustment.bias_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecBias = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecBias = false;
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        /// <summary>
        /// Gain counterpart of inSpecUserWbBias. It uses gain_x and gain_y for chromaticity and
        /// target_Lumi_Highlight times the highlight percentage for luminance, with the same d-cine
        /// rescaling of the target. Example: target_Lumi_Highlight 100 with highlight 2 allows a
        /// luminance error of up to 2.
        /// </summary>
        public bool inSpecUserWbGain(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                diff_Y = target_lumi * target_panel_correct_value_high / 48f - xyY.Y;
            }
            else
            {
                diff_Y = target_lumi - xyY.Y;
            }
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.bvm_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvm_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.bvm_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                // A gain miss clears only the gain flag, so a recorded bias pass survives; in the
                // panel stage a gain miss clears both flags.
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-A
        public bool inSpecUserWbGainPvma(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.pvma_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvma_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.pvma_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // LMD_DA
        public bool inSpecUserWbGainLmda(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.lmda_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.lmda_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.lmda_accuracy_adjustment.gain_y))
            {
                // Example: target 100 with a tolerance of 2. A measured Y of 105 passes through
                // the second test, 99 passes through the first, and 97 fails both.
                if ((Math.Abs(diff_Y) <= target_lumi_ratio) || (xyY.Y > target_lumi))
                {
                    return true;
                }
            }
            return false;
        }

        // BVM-X
        public bool inSpecUserWbGainBvmx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.bvmx_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmx_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.bvmx_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-X
        public bool inSpecUserWbGainPvmx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.pvmx_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvmx_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.pvmx_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // BVM-HX
        public bool inSpecUserWbGainBvmhx(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.bvmhx_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmhx_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.bvmhx_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // PVM-X
        public bool inSpecUserWbGainPvmxxx00(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.pvmxxx00_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.pvmxxx00_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.pvmxxx00_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        // BVM-HX
        public bool inSpecUserWbGainBvmhxxx10(SysaRia.CIExyY xyY, int target_x, int target_y, float target_lumi)
        {
            int diff_x = target_x - xyY.x4;
            int diff_y = target_y - xyY.y4;
            float diff_Y = target_lumi - xyY.Y;
            float target_lumi_ratio = global_status.target_value_setting.target_Lumi_Highlight * global_status.bvmhxxx10_accuracy_adjustment.highlight / target_panel_correct_value_high;

            if ((Math.Abs(diff_x) <= global_status.bvmhxxx10_accuracy_adjustment.gain_x) &&
                (Math.Abs(diff_y) <= global_status.bvmhxxx10_accuracy_adjustment.gain_y) &&
                (Math.Abs(diff_Y) <= target_lumi_ratio))
            {
                this.progressUserWb.inSpecGain = true;
                return true;
            }
            else
            {
                this.progressUserWb.inSpecGain = false;
                return false;
            }
        }

        /// <summary>
        /// Computes the user bias outright instead of stepping it. The target and base readings are
        /// converted to XYZ, their difference is multiplied by the 3x3 bvm_matrix_bias, and each
        /// matrix row gives one channel. The results replace the current bias settings instead of
        /// adding to them. Always returns false; whether the stage is done is decided by the
        /// in-spec checks.
        /// </summary>
        public bool guessNextBiasUserWb(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                // The d-cine rescaling by 100/48 matches inSpecUserWbBias, so the guess aims at
                // the same luminance the check compares against.
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            // target_x and target_y are in x4 units, so they are divided by 10000f for the
            // conversion, while base_value.x, y and Y are passed as they are.
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            // Target minus base, so each component is positive where the base reading falls short
            // of the target.
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            // Each channel is one matrix row dotted with the XYZ difference. The int cast
            // truncates toward zero, so 12.9 becomes 12 and -12.9 becomes -12.
            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.bvm_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.bvm_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.bvm_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.bvm_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.bvm_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.bvm_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.bvm_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.bvm_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.bvm_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        // PVM-A
        public bool guessNextBiasUserWbPvma(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.pvma_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.pvma_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.pvma_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.pvma_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.pvma_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.pvma_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.pvma_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.pvma_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.pvma_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        // LMD_DA
        public bool guessNextBiasUserWbLmda(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            double r_value = (global_status.lmda_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.lmda_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.lmda_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1;
            double g_value = (global_status.lmda_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.lmda_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.lmda_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1;
            double b_value = (global_status.lmda_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.lmda_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.lmda_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1;
            // Finds the largest of r, g and b. On a tie the later channel is taken, which gives
            // the same value.
            double base_value_max = r_value;
            if (base_value_max <= g_value)
            {
                base_value_max = g_value;
            }
            if (base_value_max <= b_value)
            {
                base_value_max = b_value;
            }

            // Subtracting the maximum leaves every bias zero or negative, with at least one
            // channel at zero. Math.Round rounds halves to even by default. Example: r 12.4, g
            // 20.0 and b 15.6 give R -8, G 0 and B -4.
            global_status.currentSettingValue.UserWbBiasR = (int)(Math.Round(r_value - base_value_max));
            global_status.currentSettingValue.UserWbBiasG = (int)(Math.Round(g_value - base_value_max));
            global_status.currentSettingValue.UserWbBiasB = (int)(Math.Round(b_value - base_value_max));

            return false;
        }

        // BVM-X
        public bool guessNextBiasUserWbBvmx(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.bvmx_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.bvmx_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.bvmx_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.bvmx_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.bvmx_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.bvmx_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.bvmx_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.bvmx_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.bvmx_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        // PVM-X
        public bool guessNextBiasUserWbPvmx(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.pvmx_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.pvmx_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.pvmx_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.pvmx_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.pvmx_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.pvmx_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.pvmx_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.pvmx_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.pvmx_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        // BVM-HX
        public bool guessNextBiasUserWbBvmhx(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.bvmhx_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.bvmhx_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.bvmhx_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.bvmhx_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.bvmhx_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.bvmhx_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.bvmhx_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.bvmhx_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.bvmhx_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        /// <summary>
        /// Same bias computation with pvmxxx00_matrix_bias; it always returns false.
        /// </summary>
        public bool guessNextBiasUserWbPvmxxx00(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.pvmxxx00_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.pvmxxx00_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.pvmxxx00_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.pvmxxx00_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.pvmxxx00_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.pvmxxx00_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.pvmxxx00_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.pvmxxx00_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.pvmxxx00_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        /// <summary>
        /// Same bias computation with bvmhxxx10_matrix_bias; the results overwrite UserWbBiasR, G
        /// and B.
        /// </summary>
        public bool guessNextBiasUserWbBvmhxxx10(int target_x, int target_y, float target_lumi, SysaRia.CIExyY base_value)
        {
            float target_Lumi = target_lumi;
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);
            XYZ_Value temp_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(base_value.x,
                                                         base_value.y,
                                                         base_value.Y);
            XYZ_Value diff_XYZ;
            diff_XYZ.X_data = target_XYZ.X_data - temp_XYZ.X_data;
            diff_XYZ.Y_data = target_XYZ.Y_data - temp_XYZ.Y_data;
            diff_XYZ.Z_data = target_XYZ.Z_data - temp_XYZ.Z_data;

            global_status.currentSettingValue.UserWbBiasR = (int)((global_status.bvmhxxx10_matrix_bias[0, 0] * diff_XYZ.X_data + global_status.bvmhxxx10_matrix_bias[0, 1] * diff_XYZ.Y_data + global_status.bvmhxxx10_matrix_bias[0, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasG = (int)((global_status.bvmhxxx10_matrix_bias[1, 0] * diff_XYZ.X_data + global_status.bvmhxxx10_matrix_bias[1, 1] * diff_XYZ.Y_data + global_status.bvmhxxx10_matrix_bias[1, 2] * diff_XYZ.Z_data) * 1);
            global_status.currentSettingValue.UserWbBiasB = (int)((global_status.bvmhxxx10_matrix_bias[2, 0] * diff_XYZ.X_data + global_status.bvmhxxx10_matrix_bias[2, 1] * diff_XYZ.Y_data + global_status.bvmhxxx10_matrix_bias[2, 2] * diff_XYZ.Z_data) * 1);

            return false;
        }

        /// <summary>
        /// Computes the user gain from the target alone. The target xyY, rescaled for d-cine, is
        /// converted to XYZ, each row of bvm_matrix_gain is dotted with it, and the result is
        /// multiplied by that channel's coefficient and truncated. No measurement enters, so
        /// repeated calls with the same arguments and status write the same values. Returns false.
        /// </summary>
        public bool guessNextGainUserWb(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            // Example: a row product of 0.85 with gainRc 1000 gives 850, and 0.8519 gives 851
            // after truncation. A coefficient of zero forces that channel's gain to zero.
            global_status.currentSettingValue.UserWbGainR = (int)((global_status.bvm_matrix_gain[0, 0] * target_XYZ.X_data + global_status.bvm_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.bvm_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.bvm_matrix_gain[1, 0] * target_XYZ.X_data + global_status.bvm_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.bvm_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.bvm_matrix_gain[2, 0] * target_XYZ.X_data + global_status.bvm_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.bvm_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);

            return false;
        }

        /// <summary>
        /// Same as guessNextGainUserWb with pvma_matrix_gain. This gain variant applies the d-cine
        /// rescaling, while the Pvma bias guess does not.
        /// </summary>
        public bool guessNextGainUserWbPvma(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.pvma_matrix_gain[0, 0] * target_XYZ.X_data + global_status.pvma_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.pvma_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.pvma_matrix_gain[1, 0] * target_XYZ.X_data + global_status.pvma_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.pvma_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.pvma_matrix_gain[2, 0] * target_XYZ.X_data + global_status.pvma_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.pvma_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);

            return false;
        }

        /// <summary>
        /// Uses target_lumi as given, with no d-cine rescaling. The three matrix products are
        /// normalised so that the brightest channel lands on its coefficient when the products
        /// exceed 1.
        /// </summary>
        public bool guessNextGainUserWbLmda(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_lumi);

            double r_value = (
                global_status.lmda_matrix_gain[0, 0] * target_XYZ.X_data
                + global_status.lmda_matrix_gain[0, 1] * target_XYZ.Y_data
                + global_status.lmda_matrix_gain[0, 2] * target_XYZ.Z_data
                );
            double g_value = (
                global_status.lmda_matrix_gain[1, 0] * target_XYZ.X_data
                + global_status.lmda_matrix_gain[1, 1] * target_XYZ.Y_data
                + global_status.lmda_matrix_gain[1, 2] * target_XYZ.Z_data
                );
            double b_value = (
                global_status.lmda_matrix_gain[2, 0] * target_XYZ.X_data
                + global_status.lmda_matrix_gain[2, 1] * target_XYZ.Y_data
                + global_status.lmda_matrix_gain[2, 2] * target_XYZ.Z_data
                );
            // Picks the largest product. On a tie the later channel is taken, which gives the same
            // value.
            double base_value_max = r_value;
            if (base_value_max <= g_value)
            {
                base_value_max = g_value;
            }
            if(base_value_max <= b_value)
            {
                base_value_max = b_value;
            }

            // When the largest product exceeds 1, all three are divided by it, so no channel goes
            // above its coefficient and the channel ratios are kept. Example: r 0.9, g 1.2 and b
            // 1.0 with every coefficient 1000 give 750, 1000 and 833.
            if(base_value_max > 1.0)
            {
                global_status.currentSettingValue.UserWbGainR = (int)Math.Round((r_value / base_value_max) * gainRc);
                global_status.currentSettingValue.UserWbGainG = (int)Math.Round((g_value / base_value_max) * gainGc);
                global_status.currentSettingValue.UserWbGainB = (int)Math.Round((b_value / base_value_max) * gainBc);
            }
            else
            {
                // Products at or below 1 are used unscaled and never stretched up to the
                // coefficient. Example: 0.9, 0.95 and 1.0 with coefficients of 1000 give 900, 950
                // and 1000.
                global_status.currentSettingValue.UserWbGainR = (int)Math.Round(r_value * gainRc);
                global_status.currentSettingValue.UserWbGainG = (int)Math.Round(g_value * gainGc);
                global_status.currentSettingValue.UserWbGainB = (int)Math.Round(b_value * gainBc);
            }

            return false;
        }

        /// <summary>
        /// Same as guessNextGainUserWb with bvmx_matrix_gain and the d-cine rescaling, but it
        /// returns nothing.
        /// </summary>
        public void guessNextGainUserWbBvmx(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.bvmx_matrix_gain[0, 0] * target_XYZ.X_data + global_status.bvmx_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.bvmx_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.bvmx_matrix_gain[1, 0] * target_XYZ.X_data + global_status.bvmx_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.bvmx_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.bvmx_matrix_gain[2, 0] * target_XYZ.X_data + global_status.bvmx_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.bvmx_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);
        }

        /// <summary>
        /// Same gain computation with pvmx_matrix_gain; each channel is truncated toward zero after
        /// the coefficient is applied.
        /// </summary>
        public void guessNextGainUserWbPvmx(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.pvmx_matrix_gain[0, 0] * target_XYZ.X_data + global_status.pvmx_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.pvmx_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.pvmx_matrix_gain[1, 0] * target_XYZ.X_data + global_status.pvmx_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.pvmx_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.pvmx_matrix_gain[2, 0] * target_XYZ.X_data + global_status.pvmx_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.pvmx_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);
        }

        /// <summary>
        /// Same gain computation with bvmhx_matrix_gain; the three results replace UserWbGainR, G
        /// and B.
        /// </summary>
        public void guessNextGainUserWbBvmhx(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.bvmhx_matrix_gain[0, 0] * target_XYZ.X_data + global_status.bvmhx_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.bvmhx_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.bvmhx_matrix_gain[1, 0] * target_XYZ.X_data + global_status.bvmhx_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.bvmhx_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.bvmhx_matrix_gain[2, 0] * target_XYZ.X_data + global_status.bvmhx_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.bvmhx_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);
        }

        /// <summary>
        /// Same gain computation with pvmxxx00_matrix_gain, including the 100/48 d-cine rescaling.
        /// </summary>
        public void guessNextGainUserWbPvmxxx00(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.pvmxxx00_matrix_gain[0, 0] * target_XYZ.X_data + global_status.pvmxxx00_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.pvmxxx00_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.pvmxxx00_matrix_gain[1, 0] * target_XYZ.X_data + global_status.pvmxxx00_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.pvmxxx00_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.pvmxxx00_matrix_gain[2, 0] * target_XYZ.X_data + global_status.pvmxxx00_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.pvmxxx00_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);
        }

        /// <summary>
        /// Same gain computation with bvmhxxx10_matrix_gain; only the target enters, and the gain
        /// is not compared with any measured value.
        /// </summary>
        public void guessNextGainUserWbBvmhxxx10(int target_x, int target_y, float target_lumi, int gainRc, int gainGc, int gainBc)
        {
            float target_Lumi = target_lumi;
            if (global_status.select_monitor_setting.is_picture_preset_d_cine)
            {
                target_Lumi = target_lumi * target_panel_correct_value_high / 48f;
            }
            XYZ_Value target_XYZ = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f,
                                                                    target_y / 10000f,
                                                                    target_Lumi);

            global_status.currentSettingValue.UserWbGainR = (int)((global_status.bvmhxxx10_matrix_gain[0, 0] * target_XYZ.X_data + global_status.bvmhxxx10_matrix_gain[0, 1] * target_XYZ.Y_data + global_status.bvmhxxx10_matrix_gain[0, 2] * target_XYZ.Z_data) * gainRc);
            global_status.currentSettingValue.UserWbGainG = (int)((global_status.bvmhxxx10_matrix_gain[1, 0] * target_XYZ.X_data + global_status.bvmhxxx10_matrix_gain[1, 1] * target_XYZ.Y_data + global_status.bvmhxxx10_matrix_gain[1, 2] * target_XYZ.Z_data) * gainGc);
            global_status.currentSettingValue.UserWbGainB = (int)((global_status.bvmhxxx10_matrix_gain[2, 0] * target_XYZ.X_data + global_status.bvmhxxx10_matrix_gain[2, 1] * target_XYZ.Y_data + global_status.bvmhxxx10_matrix_gain[2, 2] * target_XYZ.Z_data) * gainBc);
        }

        /// <summary>
        /// True only when both user flags are set. In the checks that record progress, a bias miss
        /// clears both flags and a gain miss clears the gain flag. So the bias check must have
        /// passed since the last bias miss, and the gain check since the last miss of either. The
        /// Lmda checks never set these flags.
        /// </summary>
        public bool isUserWbDone()
        {
            bool done = (this.progressUserWb.inSpecBias && this.progressUserWb.inSpecGain);
            return done;
        }

    }
}
