/*
 * Holds the adjustment state for one LMD or PVM monitor and computes the next gain and bias
 * register values from colour analyser readings. Both guess methods convert a target xyY to XYZ
 * through global_status.make_matrix and multiply it by a 3x3 matrix from global_status. They write
 * the rounded results into current, then return an error code if any channel is outside that
 * monitor's limits. inSpecGain and inSpecBias compare a measured reading against tolerances, and
 * the is*Done methods read progress flags that callers set. Every setting comes from the
 * GlobalStatus given to the constructor, so connected_monitor, the matrices, gammas and targets
 * must be filled in before these methods are called.
 */
using System.Windows.Forms;
using System;

namespace BvmAutoWhiteBalanceTool
{
	/*
	 * LDM/PVMのステータスを保持するクラス＋調整値算出
	 */
	public class LmdPvmStatus
	{
		// member
		private GlobalStatus global_status;
		/// <summary>
		/// inSpecGain and inSpecBias return IN_SPEC_OK (0) or IN_SPEC_NG (-1). The guess methods
		/// return CALC_NEXT_VALUE_OK (0) or one of the range error codes below.
		/// </summary>
		public const int IN_SPEC_OK = 0;
		public const int IN_SPEC_NG = -1;
		public const int CALC_NEXT_VALUE_OK = 0;
		/// <summary>
		/// The codes are distinct bits, so they can be OR-combined. The guess methods here return
		/// only the GAIN or BIAS code, never a per-channel code.
		/// </summary>
		public const int ERROR_STATUS_RANGE_OVER_GAIN = 0x010;
		public const int ERROR_STATUS_RANGE_OVER_BIAS = 0x020;
		public const int ERROR_STATUS_RANGE_OVER_R = 0x001;
		public const int ERROR_STATUS_RANGE_OVER_G = 0x002;
		public const int ERROR_STATUS_RANGE_OVER_B = 0x004;
		private const int CONTRAST_VALUE_MAX = 100;
		private const int CONTRAST_VALUE_MIN = 0;
		private const int CONTRAST_VALUE_FACTORY = 80;
		/// <summary>
		/// Register ranges are inclusive. Gain runs from 256 up to 512 on a PVM or 768 on an LMD.
		/// Bias runs from -1024 up to 0 on a PVM or 1024 on an LMD.
		/// </summary>
		private const int PVM_GAIN_VALUE_MAX = 512;
		private const int GAIN_VALUE_MIN = 256;
		private const int GAIN_VALUE_FACTORY = 512;
		private const int PVM_BIAS_VALUE_MAX = 0;
		private const int BIAS_VALUE_MIN = -1024;
		private const int BIAS_VALUE_FACTORY = 0;
		private const int LMD_GAIN_VALUE_MAX = 768;
		private const int LMD_BIAS_VALUE_MAX = 1024;
		public bool is_abl_suspection;
		public bool is_get_start_value;
		public bool requestCancel;
		/// <summary>
		/// These are four separate instances, so setAdjustValue can copy between them without
		/// aliasing. guessNextGain and guessNextBias overwrite current, and both range checks read
		/// current.
		/// </summary>
		public AdjustValue start;
		public AdjustValue current;
		public AdjustValue old;
		public AdjustValue better_setting;
		public AdjustProgress progressGain;
		public AdjustProgress progressBias;
		public AdjustProgress progressContrast;
		public AdjustProgress progressBrightness;

		public enum FixedColor { None, Red, Green, Blue };
		public enum MonitorType { LDM,PVM };
		/// <summary>
		/// A new instance starts with all register fields at 0, inspec_gain and inspec_bias at -1,
		/// and finish_reference_val at 100000.0.
		/// </summary>
		public class AdjustValue
		{
			public int gain_r;
			public int gain_g;
			public int gain_b;
			public int bias_r;
			public int bias_g;
			public int bias_b;
			public int contrast;
			public int brightness;
			public double finish_reference_val = 100000.0;
			public int inspec_gain = -1;
			public int inspec_bias = -1;

			public AdjustValue()
			{
				gain_r = 0;
				gain_g = 0;
				gain_b = 0;
				bias_r = 0;
				bias_g = 0;
				bias_b = 0;
				contrast = 0;
				brightness = 0;
			}

		}

		/// <summary>
		/// This is a struct held in fields, so assigning progressGain.inSpec changes the field in
		/// place. Copying it to a local gives an independent copy, and setting flags on that copy
		/// does not affect the status.
		/// </summary>
		public struct AdjustProgress
		{
			public bool inSpec;
			public bool changed;
		}

		// 初期化
		public LmdPvmStatus(GlobalStatus status)
		{
			// Each progress struct starts with inSpec and changed both false, so the is*Done
			// methods return false until a caller sets inSpec.
			requestCancel = false;
			start = new AdjustValue();
			current = new AdjustValue();
			old = new AdjustValue();
			better_setting = new AdjustValue();
			this.progressGain = new AdjustProgress();
			this.progressBias = new AdjustProgress();   
			this.progressContrast = new AdjustProgress();
			this.progressBrightness = new AdjustProgress();

			global_status = status;
			this.is_abl_suspection = false;
			this.is_get_start_value = false;

		}


		/**
		* range_overの判定を行う
		*/
		public bool isLmdPvmRangeOver()
		{
			// McLineupType.LMD_V2 means LMD and PVM_V2 means PVM. Any other value is never reported as
			// over range.
			if (global_status.connected_monitor == McLineupType.LMD_V2)
			{
				// LDMの場合
				if (current.bias_r > LMD_BIAS_VALUE_MAX || current.bias_g > LMD_BIAS_VALUE_MAX
						 || current.bias_b > LMD_BIAS_VALUE_MAX)
				{
					return true;
				}
				// Bias is checked before gain. A single channel above its limit is enough to
				// report over range.
				if (current.gain_r > LMD_GAIN_VALUE_MAX || current.gain_g > LMD_GAIN_VALUE_MAX
						 || current.gain_b > LMD_GAIN_VALUE_MAX)
				{
					return true;
				}
			}
			else if (global_status.connected_monitor == McLineupType.PVM_V2)
			{
				// PVMの場合
				if (current.bias_r > PVM_BIAS_VALUE_MAX || current.bias_g > PVM_BIAS_VALUE_MAX
						 || current.bias_b > PVM_BIAS_VALUE_MAX)
				{
					return true;
				}
				// On a PVM, a gain of 513 in any channel returns true, while 512 is still allowed.
				if (current.gain_r > PVM_GAIN_VALUE_MAX || current.gain_g > PVM_GAIN_VALUE_MAX
						 || current.gain_b > PVM_GAIN_VALUE_MAX)
				{
					return true;
				}
			}

			return false;
		}

		/**
		* range_underの判断を行う
		*/
		public bool isLmdPvmRangeUnder()
		{
			// The lower limits are the same for both monitor types. Example: bias_g = -1025
			// returns true whatever the gains are.
			if (current.bias_r < BIAS_VALUE_MIN || current.bias_g < BIAS_VALUE_MIN
												|| current.bias_b < BIAS_VALUE_MIN)
			{
				return true;
			}
			else if (current.gain_r < GAIN_VALUE_MIN || current.gain_g < GAIN_VALUE_MIN
													 || current.gain_b < GAIN_VALUE_MIN)
			{
				return true;
			}
			else
				return false;
		}

        /// <summary>
        /// Copies every field into an existing instance, so references to setting_to stay valid.
        /// Neither argument may be null.
        /// </summary>
        public void setAdjustValue(AdjustValue setting_from, AdjustValue setting_to)
        {
            setting_to.bias_b = setting_from.bias_b;
            setting_to.bias_g = setting_from.bias_g;
            setting_to.bias_r = setting_from.bias_r;
            setting_to.gain_b = setting_from.gain_b;
            setting_to.gain_g = setting_from.gain_g;
            setting_to.gain_r = setting_from.gain_r;
            setting_to.brightness = setting_from.brightness;
            setting_to.contrast = setting_from.contrast;
            setting_to.inspec_bias = setting_from.inspec_bias;
            setting_to.inspec_gain = setting_from.inspec_gain;
            setting_to.finish_reference_val = setting_from.finish_reference_val;
        }

		/// <summary>
		/// Only inSpec is cleared. The changed flags keep their values, and the is*Done methods
		/// stay false until a caller marks a stage in spec again.
		/// </summary>
		public void init () {
			this.progressGain.inSpec = false;
			this.progressBias.inSpec = false; 
			this.progressContrast.inSpec = false; 
			this.progressBrightness.inSpec = false; 
		}
		/**
		* biasの規格内判定を行う
		*/
		public int inSpecBias(SysaRia.CIExyY xyY, int accuracy_x, int accuracy_y)
		{
			// Differences are target minus measured, and both axes must be within tolerance,
			// inclusive. Example: target_x10 3000, x4 2995 and accuracy_x 5 give |5| <= 5, which
			// passes on x.
			int x_bias = global_status.target_value_setting.target_x10 - xyY.x4;
			int y_bias = global_status.target_value_setting.target_y10 - xyY.y4;

			if (Math.Abs(x_bias) <= accuracy_x && Math.Abs(y_bias) <= accuracy_y)
			{
				return IN_SPEC_OK;
			}
			return IN_SPEC_NG;
		}

		/**
		* gainの規格内判定を行う
		*/
		public int inSpecGain(SysaRia.CIExyY xyY)
		{
			int x_bias = global_status.target_value_setting.target_x10 - xyY.x4;
			int y_bias = global_status.target_value_setting.target_y10 - xyY.y4;

			// The tolerances default to the LMD settings and are replaced by the PVM settings only
			// when a PVM_V2 is connected. The luminance tolerance is a percentage of the target
			// highlight: a target of 100 with highlight 5 gives 100*5/100 = 5.
			int accuracy_x = global_status.lmd_accuracy_adjustment.gain_x, accuracy_y = global_status.lmd_accuracy_adjustment.gain_y;
            float highlight = global_status.target_value_setting.target_Lumi_Highlight * global_status.lmd_accuracy_adjustment.highlight / 100;
			if (global_status.connected_monitor == McLineupType.PVM_V2)
            {
				accuracy_x = global_status.pvm_accuracy_adjustment.gain_x;
				accuracy_y = global_status.pvm_accuracy_adjustment.gain_y;
                highlight = global_status.target_value_setting.target_Lumi_Highlight * global_status.pvm_accuracy_adjustment.highlight / 100;
            }
            if (Math.Abs(x_bias) <= accuracy_x && Math.Abs(y_bias) <= accuracy_y)
			{
                // Luminance is checked only when contrast adjustment is enabled; otherwise
                // chromaticity alone decides. With the tolerance of 5 above, a measured Y between
                // 95 and 105 passes.
                if (global_status.target_value_setting.is_adjust_contrast_pvm_lmd)
                {
                    float high_light = global_status.target_value_setting.target_Lumi_Highlight - xyY.Y;
                    if (Math.Abs(high_light) <= highlight )
                    {
                        return IN_SPEC_OK;
                    }
                }
                else
                {
                    return IN_SPEC_OK;
                }
			}
			return IN_SPEC_NG;
		}

		/**
		* 指定した目標値に収束するための、Bias調整値を算出する
		* @param xyY カラーアナライザの値
		* @param target_x ターゲットX
		* @param target_y ターゲットY
		* @param target_Y 目標Lv
		* @param is_pvm PVMかLDMか
		* @return 算出結果がrange_overした際のエラー値
		*/
		public int guessNextBias(SysaRia.CIExyY xyY, int target_x, int target_y, float target_Y, bool is_pvm)
		{


			///目標値を計算する
			XYZ_Value xyY_param = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f, target_y / 10000f, target_Y);
			// Forms the XYZ difference between the target and the measured reading. The
			// measurement is converted once for each component.
			xyY_param.X_data = xyY_param.X_data - global_status.make_matrix.conv_xyY_to_XYZ(xyY).X_data;
			xyY_param.Y_data = xyY_param.Y_data - global_status.make_matrix.conv_xyY_to_XYZ(xyY).Y_data;
			xyY_param.Z_data = xyY_param.Z_data - global_status.make_matrix.conv_xyY_to_XYZ(xyY).Z_data;
			double diffBiasR, diffBiasG, diffBiasB;
			// The bias matrix maps the XYZ difference to per-channel bias values. The result
			// replaces the current bias and is not added to the previous value.
			diffBiasR = global_status.pvm_lmd_matrix_bias[0, 0] * xyY_param.X_data
											  + global_status.pvm_lmd_matrix_bias[0, 1] * xyY_param.Y_data
											  + global_status.pvm_lmd_matrix_bias[0, 2] * xyY_param.Z_data;
			diffBiasG = global_status.pvm_lmd_matrix_bias[1, 0] * xyY_param.X_data
										  + global_status.pvm_lmd_matrix_bias[1, 1] * xyY_param.Y_data
										  + global_status.pvm_lmd_matrix_bias[1, 2] * xyY_param.Z_data;
			diffBiasB = global_status.pvm_lmd_matrix_bias[2, 0] * xyY_param.X_data
										  + global_status.pvm_lmd_matrix_bias[2, 1] * xyY_param.Y_data
										  + global_status.pvm_lmd_matrix_bias[2, 2] * xyY_param.Z_data;


			if (is_pvm)
			{
                // On a PVM, the largest channel is subtracted from all three so that the biggest
                // becomes 0 and the others negative, which fits the PVM range of -1024 to 0.
                // Example: R 30, G 50, B 10 gives bias -20, 0, -40. The is_pvm argument, not
                // connected_monitor, decides this and the limits below.
                double max_val = diffBiasR;
                if (max_val <= diffBiasG)
                {
                    max_val = diffBiasG;
                }
                if (max_val <= diffBiasB)
                {
                    max_val = diffBiasB;
                }
                current.bias_r = (int)Math.Round(diffBiasR - max_val);
                current.bias_b = (int)Math.Round(diffBiasB - max_val);
                current.bias_g = (int)Math.Round(diffBiasG - max_val);
            }
			else 
			{
                current.bias_r = (int)Math.Round(diffBiasR);
                current.bias_b = (int)Math.Round(diffBiasB );
                current.bias_g = (int)Math.Round(diffBiasG );
            }

			// The values stay in current even when out of range. The caller only gets the error
			// code and must decide whether to use or restore them.
			if (is_pvm)
			{
				if (current.bias_r > PVM_BIAS_VALUE_MAX || current.bias_g > PVM_BIAS_VALUE_MAX || current.bias_b > PVM_BIAS_VALUE_MAX)
				{
					return ERROR_STATUS_RANGE_OVER_BIAS;
				}
				if (!(current.bias_r >= BIAS_VALUE_MIN && current.bias_g >= BIAS_VALUE_MIN && current.bias_b >= BIAS_VALUE_MIN))
				{
					return ERROR_STATUS_RANGE_OVER_BIAS;
				}
			}
			else
			{
				if (current.bias_r > LMD_BIAS_VALUE_MAX || current.bias_g > LMD_BIAS_VALUE_MAX || current.bias_b > LMD_BIAS_VALUE_MAX)
				{
					return ERROR_STATUS_RANGE_OVER_BIAS;
				}
				if (!(current.bias_r >= BIAS_VALUE_MIN && current.bias_g >= BIAS_VALUE_MIN && current.bias_b >= BIAS_VALUE_MIN))
				{
					return ERROR_STATUS_RANGE_OVER_BIAS;
				}
			}

			return CALC_NEXT_VALUE_OK;
		}

		/**
		* 指定した目標値に収束するための、Gain調整値を算出する
		* @param target_x ターゲットX
		* @param target_y ターゲットY
		* @param target_Y 目標Lv
		* @return 算出結果がrange_overした際のエラー値
		*/
		public int guessNextGain(int target_x, int target_y, float target_Y)
		{
			double gainR, gainG, gainB;

			// Only the target is used here, not a measurement. The absolute target XYZ goes
			// through the gain matrix to give linear R, G and B.
			XYZ_Value xyY_param = global_status.make_matrix.conv_xyY_to_XYZ(target_x / 10000f, target_y / 10000f, target_Y);


			// R,G,Bに逆変換
			gainR = global_status.pvm_lmd_matrix_gain[0, 0] * xyY_param.X_data
												 + global_status.pvm_lmd_matrix_gain[0, 1] * xyY_param.Y_data
												 + global_status.pvm_lmd_matrix_gain[0, 2] * xyY_param.Z_data;
			gainG = global_status.pvm_lmd_matrix_gain[1, 0] * xyY_param.X_data
										 + global_status.pvm_lmd_matrix_gain[1, 1] * xyY_param.Y_data
										  + global_status.pvm_lmd_matrix_gain[1, 2] * xyY_param.Z_data;
			gainB = global_status.pvm_lmd_matrix_gain[2, 0] * xyY_param.X_data
										 + global_status.pvm_lmd_matrix_gain[2, 1] * xyY_param.Y_data
										  + global_status.pvm_lmd_matrix_gain[2, 2] * xyY_param.Z_data;

			double gain_1oR, gain_1oG, gain_1oB;
			// Raising to 1/gamma turns the linear values into drive levels, using the gamma of the
			// connected monitor type.
			if (global_status.connected_monitor == McLineupType.LMD_V2)
			{
				gain_1oR = Math.Pow(gainR, (1 / global_status.lmd_gamma));
				gain_1oG = Math.Pow(gainG, (1 / global_status.lmd_gamma));
				gain_1oB = Math.Pow(gainB, (1 / global_status.lmd_gamma));
			}
			else
			{
				gain_1oR = Math.Pow(gainR, (1 / global_status.pvm_gamma));
				gain_1oG = Math.Pow(gainG, (1 / global_status.pvm_gamma));
				gain_1oB = Math.Pow(gainB, (1 / global_status.pvm_gamma));
			}

			// A PVM without contrast adjustment is normalised so that its largest channel becomes
			// 1.0, which then scales to the PVM maximum of 512. Example: 0.4, 0.5, 0.45 become
			// 0.8, 1.0, 0.9, which give gains 410, 512 and 461.
			if (global_status.target_value_setting.is_adjust_contrast_pvm_lmd == false && global_status.connected_monitor == McLineupType.PVM_V2)
            {
				double max_val = gain_1oR;
				if (max_val < gain_1oG)
				{
                    max_val = gain_1oG;
                }
                if (max_val < gain_1oB)
                {
                    max_val = gain_1oB;
                }
                gain_1oR /= max_val;
                gain_1oG /= max_val;
                gain_1oB /= max_val;
            }

			// 次回の調整ステップ
			current.gain_r = (int)Math.Round(PVM_GAIN_VALUE_MAX * gain_1oR);
			current.gain_g = (int)Math.Round(PVM_GAIN_VALUE_MAX * gain_1oG);
			current.gain_b = (int)Math.Round(PVM_GAIN_VALUE_MAX * gain_1oB);

			// The checks here use McLineupType.PVM_V2 for PVM. Every other code uses the LMD upper
			// limit.
			if (global_status.connected_monitor == McLineupType.PVM_V2)
			{
				if (current.gain_r > PVM_GAIN_VALUE_MAX || current.gain_g > PVM_GAIN_VALUE_MAX || current.gain_b > PVM_GAIN_VALUE_MAX)
				{
					return ERROR_STATUS_RANGE_OVER_GAIN;
				}
				// Example: a powered value of 0.49 gives round(250.88) = 251, which is below 256
				// and returns the gain error.
				if (!(current.gain_r >= GAIN_VALUE_MIN && current.gain_g >= GAIN_VALUE_MIN && current.gain_b >= GAIN_VALUE_MIN))
				{
					return ERROR_STATUS_RANGE_OVER_GAIN;
				}
			}
			else
			{
				if (current.gain_r > LMD_GAIN_VALUE_MAX || current.gain_g > LMD_GAIN_VALUE_MAX || current.gain_b > LMD_GAIN_VALUE_MAX)
				{
					return ERROR_STATUS_RANGE_OVER_GAIN;
				}
				if (!(current.gain_r >= GAIN_VALUE_MIN && current.gain_g >= GAIN_VALUE_MIN && current.gain_b >= GAIN_VALUE_MIN))
				{
					return ERROR_STATUS_RANGE_OVER_GAIN;
				}
			}

			return CALC_NEXT_VALUE_OK;
		}

		/**
		* 規格内の判定を行う
		*/
		public bool isDone()
		{
			// Both gain and bias must be in spec, and neither may have changed in the last step.
			// Callers set these flags; this method only reads them.
			return (progressGain.inSpec && progressBias.inSpec && !progressGain.changed && !progressBias.changed);
		}
        /// <summary>
        /// Contrast and brightness are judged separately from isDone, with the same
        /// inSpec-and-unchanged rule.
        /// </summary>
        public bool isContrastDone()
        {
            return (progressContrast.inSpec && !progressContrast.changed);
        }
        public bool isBrightnessDone()
        {
            return (progressBrightness.inSpec && !progressBrightness.changed);
        }

    }
}
