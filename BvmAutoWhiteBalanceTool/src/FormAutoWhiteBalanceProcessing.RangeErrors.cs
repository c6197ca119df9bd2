/*
 * Checks the current user white-balance gain and bias values against per-series limits, and shuts
 * down a running automatic white-balance adjustment when it fails or is cancelled. Each range
 * predicate reads the R, G and B values in global_status.currentSettingValue and returns true as
 * soon as one channel falls outside its limit. The settingValueError methods use the bias
 * predicates to choose an over, under or timeout message, and then hand that message to
 * AutoAdjustProcessErrorCommon, as the ErrorCounterOver handlers also do. The common error handler
 * and the cancel handlers share processing_state and the lock global_status.sync_object_network.
 * Each stops the worker thread, sends the series-specific cancel command while holding the lock,
 * releases the lock in finally, and then shows a message box. The cancel handlers set states 6 and
 * 7, and those states make any later error or cancel skip the teardown.
 */
using System;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        //PVM-Xレンジ越えチェック
        private bool isPvmxUserWBGainRangeOver()
        {
            // Returns true when any channel is above the pvmx gain maximum. A value equal to the
            // maximum passes. With a limit of 1000 and gains R=800, G=1001, B=900, R passes, G
            // fails, and the method returns true.
            if((global_status.currentSettingValue.UserWbGainR <= global_status.pvmx_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainG <= global_status.pvmx_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainB <= global_status.pvmx_resolutions.user_wb_gain_value_max))
            {

            }
            else
            {
                // The && chain short-circuits, so the first channel over the limit stops the test
                // and the later channels are not read.
                return true;
            }

            // Reached only when all three gains are at or below the maximum.
            return false;
        }
        //BVM-HXレンジ越えチェック
        private bool isBvmhxUserWBGainRangeOver()
        {
            // Same over-limit test as the pvmx check, but the maximum comes from
            // bvmhx_resolutions. Equality counts as within range.
            if ((global_status.currentSettingValue.UserWbGainR <= global_status.bvmhx_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainG <= global_status.bvmhx_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainB <= global_status.bvmhx_resolutions.user_wb_gain_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVMX_xxx00レンジ越えチェック
        private bool isPvmxxx00UserWBGainRangeOver()
        {
            // Over-limit gain test against pvmxxx00_resolutions.user_wb_gain_value_max. Any single
            // channel above the limit makes the result true.
            if ((global_status.currentSettingValue.UserWbGainR <= global_status.pvmxxx00_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainG <= global_status.pvmxxx00_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainB <= global_status.pvmxxx00_resolutions.user_wb_gain_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVMHX_xxx10レンジ越えチェック
        private bool isBvmhxxx10UserWBGainRangeOver()
        {
            // Over-limit gain test against bvmhxxx10_resolutions.user_wb_gain_value_max, with the
            // same any-channel rule.
            if ((global_status.currentSettingValue.UserWbGainR <= global_status.bvmhxxx10_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainG <= global_status.bvmhxxx10_resolutions.user_wb_gain_value_max) &&
            (global_status.currentSettingValue.UserWbGainB <= global_status.bvmhxxx10_resolutions.user_wb_gain_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-Eレンジ定値越えチェック
        private bool isBvmUserWBGainRangeUnder()
        {
            // This is the only under-limit check that depends on the signal format. The xyz flag
            // selects which constant minimum all three gains are compared with.
            if (global_status.select_monitor_setting.is_signal_format_xyz)
            { 
                // Uses the XYZ-specific minimum. A gain equal to USER_WB_XYZ_GAIN_VALUE_MIN
                // passes, and one below it returns true.
                if ((global_status.currentSettingValue.UserWbGainR >= USER_WB_XYZ_GAIN_VALUE_MIN) &&
                (global_status.currentSettingValue.UserWbGainG >= USER_WB_XYZ_GAIN_VALUE_MIN) &&
                (global_status.currentSettingValue.UserWbGainB >= USER_WB_XYZ_GAIN_VALUE_MIN))
                {

                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Non-XYZ formats use USER_WB_GAIN_VALUE_MIN instead.
                if ((global_status.currentSettingValue.UserWbGainR >= USER_WB_GAIN_VALUE_MIN) &&
                (global_status.currentSettingValue.UserWbGainG >= USER_WB_GAIN_VALUE_MIN) &&
                (global_status.currentSettingValue.UserWbGainB >= USER_WB_GAIN_VALUE_MIN))
                {

                }
                else
                {
                    return true;
                }
            }

            // Reached only when all three gains met whichever minimum the format selected.
            return false;
        }

        //PVM-Aレンジ定値越えチェック
        private bool isPvmaUserWBGainRangeUnder()
        {
            // Under-limit test against the pvma table minimum. If the minimum is 0 and the gains
            // are 5, -1 and 3, G fails and the method returns true.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.pvma_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.pvma_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.pvma_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //LMD,PVM-Lレンジ定値越えチェック
        private bool isLmdaUserWBGainRangeUnder()
        {
            // The minimum here is the class constant USER_WB_GAIN_VALUE_MIN_LMDA, not a value read
            // from a resolutions table.
            if ((global_status.currentSettingValue.UserWbGainR >= USER_WB_GAIN_VALUE_MIN_LMDA) &&
            (global_status.currentSettingValue.UserWbGainG >= USER_WB_GAIN_VALUE_MIN_LMDA) &&
            (global_status.currentSettingValue.UserWbGainB >= USER_WB_GAIN_VALUE_MIN_LMDA))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-Xシリーズレンジ定値越えチェック
        private bool isBvmxUserWBGainRangeUnder()
        {
            // Under-limit test against bvmx_resolutions.user_wb_gain_value_min. Equality passes.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.bvmx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.bvmx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.bvmx_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Xシリーズレンジ定値越えチェック
        private bool isPvmxUserWBGainRangeUnder()
        {
            // Under-limit test against pvmx_resolutions.user_wb_gain_value_min.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.pvmx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.pvmx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.pvmx_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-HXシリーズレンジ定値越えチェック
        private bool isBvmhxUserWBGainRangeUnder()
        {
            // Under-limit test against bvmhx_resolutions.user_wb_gain_value_min.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.bvmhx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.bvmhx_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.bvmhx_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-WXシリーズレンジ定値越えチェック
        private bool isPvmxxx00UserWBGainRangeUnder()
        {
            // Under-limit test against pvmxxx00_resolutions.user_wb_gain_value_min.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.pvmxxx00_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.pvmxxx00_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.pvmxxx00_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-HWシリーズレンジ定値越えチェック
        private bool isBvmhxxx10UserWBGainRangeUnder()
        {
            // Under-limit test against bvmhxxx10_resolutions.user_wb_gain_value_min.
            if ((global_status.currentSettingValue.UserWbGainR >= global_status.bvmhxxx10_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainG >= global_status.bvmhxxx10_resolutions.user_wb_gain_value_min) &&
            (global_status.currentSettingValue.UserWbGainB >= global_status.bvmhxxx10_resolutions.user_wb_gain_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses an error message for the bias values and routes it through the common error
        /// handler. The over check runs first, so if R is over the limit and B is under it, the
        /// over message wins. If neither check fires, the timeout message is reported.
        /// </summary>
        public void settingValueErrorUserWBBias()
        {
            // The timeout text is the default. It is kept whenever both range checks return false.
            string message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT;

            // The over-limit bias test uses the class constant USER_WB_BIAS_VALUE_MAX.
            if (isBvmUserWBBiasRangeOver() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if(isBvmUserWBBiasRangeUnder() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }

            // The common handler decides from processing_state whether to tear down the adjustment
            // or only show the message.
            AutoAdjustProcessErrorCommon(message);
        }

        /// <summary>
        /// Same selection as the method above, but with the pvma bias limits. It reuses the BVM
        /// over and under message resources.
        /// </summary>
        public void settingValueErrorUserWBBiasPvma()
        {
            // The timeout message stays if both pvma bias checks pass.
            string message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT;

            if (isPvmaUserWBBiasRangeOver() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isPvmaUserWBBiasRangeUnder() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }

            AutoAdjustProcessErrorCommon(message);
        }

        /// <summary>
        /// The LMDA variant is the one variant here that reports the LMD_PVM message resources
        /// rather than the BVM ones.
        /// </summary>
        public void settingValueErrorUserWBBiasLmda()
        {
            string message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT;

            // Over is tested before under, so a value set that breaks both limits reports the over
            // message.
            if (isLmdaUserWBBiasRangeOver() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_LMD_PVM_RANGE_OVER;
            }
            else if (isLmdaUserWBBiasRangeUnder() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_LMD_PVM_RANGE_UNDER;
            }

            AutoAdjustProcessErrorCommon(message);
        }

        /// <summary>
        /// Bias selection for the bvmx limits, reusing the BVM over and under messages.
        /// </summary>
        public void settingValueErrorUserWBBiasBvmx()
        {
            string message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT;

            if (isBvmxUserWBBiasRangeOver() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isBvmxUserWBBiasRangeUnder() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }

            AutoAdjustProcessErrorCommon(message);
        }

        /// <summary>
        /// Bias selection for the pvmx limits, reusing the BVM over and under messages.
        /// </summary>
        public void settingValueErrorUserWBBiasPvmx()
        {
            string message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT;

            if (isPvmxUserWBBiasRangeOver() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_OVER;
            }
            else if (isPvmxUserWBBiasRangeUnder() == true)
            {
                message = BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_BVM_RANGE_UNDER;
            }

            AutoAdjustProcessErrorCommon(message);
        }
        /// <summary>
        /// The upper bias limit is the constant USER_WB_BIAS_VALUE_MAX. Any channel above it
        /// returns true.
        /// </summary>
        private bool isBvmUserWBBiasRangeOver()
        {
            if ((global_status.currentSettingValue.UserWbBiasR <= USER_WB_BIAS_VALUE_MAX) &&
            (global_status.currentSettingValue.UserWbBiasG <= USER_WB_BIAS_VALUE_MAX) &&
            (global_status.currentSettingValue.UserWbBiasB <= USER_WB_BIAS_VALUE_MAX))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Aレンジ越えチェック
        private bool isPvmaUserWBBiasRangeOver()
        {
            // Over-limit bias test against pvma_resolutions.user_wb_bias_value_max. A value equal
            // to the maximum passes.
            if ((global_status.currentSettingValue.UserWbBiasR <= global_status.pvma_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasG <= global_status.pvma_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasB <= global_status.pvma_resolutions.user_wb_bias_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Lレンジ越えチェック
        private bool isLmdaUserWBBiasRangeOver()
        {
            // The upper limit is the literal 0, so any positive bias on any channel returns true.
            // For example, R=0, G=2 and B=0 gives true, and R=-3, G=0 and B=-1 gives false.
            if ((global_status.currentSettingValue.UserWbBiasR <= 0) &&
            (global_status.currentSettingValue.UserWbBiasG <= 0) &&
            (global_status.currentSettingValue.UserWbBiasB <= 0))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-Xレンジ越えチェック
        private bool isBvmxUserWBBiasRangeOver()
        {
            // Over-limit bias test against bvmx_resolutions.user_wb_bias_value_max.
            if ((global_status.currentSettingValue.UserWbBiasR <= global_status.bvmx_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasG <= global_status.bvmx_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasB <= global_status.bvmx_resolutions.user_wb_bias_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Xレンジ越えチェック
        private bool isPvmxUserWBBiasRangeOver()
        {
            // Over-limit bias test against pvmx_resolutions.user_wb_bias_value_max.
            if ((global_status.currentSettingValue.UserWbBiasR <= global_status.pvmx_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasG <= global_status.pvmx_resolutions.user_wb_bias_value_max) &&
            (global_status.currentSettingValue.UserWbBiasB <= global_status.pvmx_resolutions.user_wb_bias_value_max))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-Eレンジ定値越えチェック
        private bool isBvmUserWBBiasRangeUnder()
        {
            // Under-limit bias test against the constant USER_WB_BIAS_VALUE_MIN. Any one channel
            // below it returns true.
            if ((global_status.currentSettingValue.UserWbBiasR >= USER_WB_BIAS_VALUE_MIN) &&
            (global_status.currentSettingValue.UserWbBiasG >= USER_WB_BIAS_VALUE_MIN) &&
            (global_status.currentSettingValue.UserWbBiasB >= USER_WB_BIAS_VALUE_MIN))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Aレンジ定値越えチェック
        private bool isPvmaUserWBBiasRangeUnder()
        {
            // Under-limit bias test against pvma_resolutions.user_wb_bias_value_min.
            if ((global_status.currentSettingValue.UserWbBiasR >= global_status.pvma_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasG >= global_status.pvma_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasB >= global_status.pvma_resolutions.user_wb_bias_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Lレンジ定値越えチェック
        private bool isLmdaUserWBBiasRangeUnder()
        {
            // Under-limit bias test against the constant USER_WB_BIAS_VALUE_MIN_LMDA. Combined
            // with the over check above, an accepted value must lie between that constant and 0.
            if ((global_status.currentSettingValue.UserWbBiasR >= USER_WB_BIAS_VALUE_MIN_LMDA) &&
            (global_status.currentSettingValue.UserWbBiasG >= USER_WB_BIAS_VALUE_MIN_LMDA) &&
            (global_status.currentSettingValue.UserWbBiasB >= USER_WB_BIAS_VALUE_MIN_LMDA))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //BVM-Xレンジ定値越えチェック
        private bool isBvmxUserWBBiasRangeUnder()
        {
            // Under-limit bias test against bvmx_resolutions.user_wb_bias_value_min.
            if ((global_status.currentSettingValue.UserWbBiasR >= global_status.bvmx_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasG >= global_status.bvmx_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasB >= global_status.bvmx_resolutions.user_wb_bias_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //PVM-Xレンジ定値越えチェック
        private bool isPvmxUserWBBiasRangeUnder()
        {
            // Under-limit bias test against pvmx_resolutions.user_wb_bias_value_min.
            if ((global_status.currentSettingValue.UserWbBiasR >= global_status.pvmx_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasG >= global_status.pvmx_resolutions.user_wb_bias_value_min) &&
            (global_status.currentSettingValue.UserWbBiasB >= global_status.pvmx_resolutions.user_wb_bias_value_min))
            {

            }
            else
            {
                return true;
            }

            return false;
        }

        //自動調整エラーハンドラ(BVM-E/F)
        public void settingBvmErrorCounterOver()
        {
            // Every ErrorCounterOver handler passes the same timeout message, so they differ only
            // by name. Their behaviour depends entirely on the common handler and
            // processing_state.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(PVM-A)
        public void settingPvmaErrorCounterOver()
        {
            // Identical to the handler above. The series is not consulted here; the common handler
            // branches on global_status.connected_monitor instead.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(LMD,PVM-L)
        public void settingLmdaErrorCounterOver()
        {
            // Same timeout forwarding as the other counter-over handlers.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(BVM-Xシリーズ)
        public void settingBvmxErrorCounterOver()
        {
            // Same timeout forwarding. The cancel command that is sent is still chosen from
            // connected_monitor.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(PVM-Xシリーズ)
        public void settingPvmxErrorCounterOver()
        {
            // Same timeout forwarding as the other counter-over handlers.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(BVM-HXシリーズ)
        public void settingBvmhxErrorCounterOver()
        {
            // Same timeout forwarding as the other counter-over handlers.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(PVM-WXシリーズ)
        public void settingPvmxxx00ErrorCounterOver()
        {
            // Same timeout forwarding as the other counter-over handlers.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ(BVM-HWシリーズ)
        public void settingBvmhxxx10ErrorCounterOver()
        {
            // Same timeout forwarding as the other counter-over handlers.
            AutoAdjustProcessErrorCommon(BvmAutoWhiteBalanceTool.Properties.Resources.ERROR_MESSAGE_TIMEOUT);
        }

        //自動調整エラーハンドラ共通
        private void AutoAdjustProcessErrorCommon(String error_message)
        {
            // States 6 and 7 are set only by the cancel handlers, which have already stopped the
            // thread and sent the cancel command. In those states this handler only shows the
            // message and does not close the form.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //手動キャンセル中
                message_box_error_message(error_message);
            }
            else
            {
                //③ 自動色温度調整スレッド待機イベントリセット
                manual_reset_auto_wb.Reset();
                // The wait event is reset before the thread is aborted, so the abort happens with
                // the event already cleared.
                abortAutoWbThread();

                //④ コントロールパネル側へ終了通知
                if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, EX_LOCK_TIMEOUT))
                {
                    // Reached only if TryEnter got the lock within EX_LOCK_TIMEOUT. If it did not,
                    // no cancel command is sent, but the message is still shown and the form still
                    // closes below.
                    global_status.is_sync_object_network_locked = true;
                    try
                    {
                        // The connected series selects the cancel command. BVM, PVM-A and LMD also
                        // have a sensor-calibration branch, taken when the state is 4.
                        if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVM_CONNECT)
                        {
                            // In state 4, the calibration is cancelled and then ended. The end
                            // command is sent only if the cancel returned SETTING_RETURN_OK.
                            if (processing_state == 4)
                            {
                                //測定中止
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {
                                    // A failed cancel result skips the end command, and nothing
                                    // else is done about it.
                                    int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    if (SETTING_VALUE.SETTING_RETURN_OK == result)
                                    {
                                        result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    }
                                }
                            }
                            else
                            {
                                //色温度自動調整なし
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {//Eチェック
                                    // The returned status is not examined, and teardown continues
                                    // whether or not the cancel succeeded.
                                    int result = control_vms_command.execCancelAutoColorTemperatureAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);
                                }
                            }
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.PVMA_CONNECT)
                        {
                            // Same two-path choice as the BVM_CONNECT branch, with the PVMA cancel
                            // command used outside state 4.
                            if (processing_state == 4)
                            {
                                //測定中止
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {
                                    int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    // As in the other branches, the end command follows only a
                                    // successful calibration cancel.
                                    if (SETTING_VALUE.SETTING_RETURN_OK == result)
                                    {
                                        result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    }
                                }
                            }
                            else
                            {
                                //色温度自動調整なし
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {
                                    int result = control_vms_command.execCancelAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                }
                            }
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.LMD_CONNECT)
                        {
                            // The LMD_CONNECT branch has the same state-4 calibration path, and
                            // uses the LMDA cancel command otherwise.
                            if (processing_state == 4)
                            {
                                //測定中止
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {
                                    int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    if (SETTING_VALUE.SETTING_RETURN_OK == result)
                                    {
                                        result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                                    }
                                }
                            }
                            else
                            {
                                //色温度自動調整なし
                                if (global_status.connected_monitor != (int)MONITOR_SELECT_STATUS.INITIALIZE)
                                {
                                    // The status is not examined. The form closes regardless of
                                    // the result.
                                    int result = control_vms_command.execCancelAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                }
                            }
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVMX_CONNECT)
                        {
                            // The X-family series have no calibration branch, so one cancel
                            // command is sent whatever processing_state is.
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.PVMX_CONNECT)
                        {
                            // A single pvmx cancel is sent regardless of state, and its result is
                            // ignored.
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVMHX_CONNECT)
                        {
                            // A single bvmhx cancel is sent regardless of state, and its result is
                            // ignored.
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.PVMXXX00_CONNECT)
                        {
                            // A single pvmxxx00 cancel is sent regardless of state, and its result
                            // is ignored.
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                        }
                        else if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVMHXXX10_CONNECT)
                        {
                            // A single bvmhxxx10 cancel is sent regardless of state, and its
                            // result is ignored.
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                        }
                        else
                        {
                            // This branch handles any connected_monitor value not matched above,
                            // INITIALIZE included. The monitor state is reset only when
                            // white_balance_state is neither ERROR nor DONE, so a finished or
                            // already-failed run is left alone.
                            if ((white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR) &&
                            (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE))
                            {
                                // Called while this method still holds sync_object_network.
                                resetMonitorStateLmdPvmNonLocled();
                            }
                        }
                    }
                    finally
                    {
                        // Exit runs in finally, so the lock is released even if a command throws.
                        // The flag is cleared only after the release.
                        System.Threading.Monitor.Exit(global_status.sync_object_network);
                        global_status.is_sync_object_network_locked = false;
                    }
                }

                // The message is shown after the lock is released, so the modal box does not block
                // other users of the network lock.
                message_box_error_message(error_message);
                // The form is closed on every error path that is not a cancel state, whether or
                // not the lock was obtained.
                closeThisForm();
            }
        }

        //BVM-Eシリーズ中止ハンドラ
        public void cancelBvmAutoWhiteBalance()
        {
            // Once a cancel has set state 6 or 7, a repeated cancel returns here before touching
            // the thread or the network.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            // The state is remapped: 4 becomes 7 with the calibration-cancel message, and any
            // other state (for example 3) becomes 6 with the adjust-cancel message. These new
            // states also make AutoAdjustProcessErrorCommon skip its teardown.
            if (processing_state == 4)
            {
                processing_state = 7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else{
                processing_state = 6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            // The status display receives the new state before the worker thread is stopped.
            methodInvokeBvmStatusMessage(processing_state);

            // The worker is aborted before the lock is requested, so the commands below are not
            // interleaved with the worker's own sends.
            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                // Set only after TryEnter succeeds within SIGNAL_CHANGE_WAIT_TIME. If the lock is
                // not obtained, no command is sent and only the cursor reset and message follow.
                global_status.is_sync_object_network_locked = true;
                try
                {
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVM_CONNECT)
                    {
                        // After the remap above, a cancel that started in state 4 arrives here as
                        // 7 and takes the calibration path.
                        if ((processing_state == 7)||(processing_state == 4))
                        {
                            //測定中止
                            int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            // Unlike the error handler, a failed cancel here closes the network
                            // connection. The end command below is still sent whatever the first
                            // result was.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                            result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            // If the end command also fails, the connection is closed again. Both
                            // closes can run in one call.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }

                        }
                        else
                        {
                            //色温度自動調整なし
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);
                            // A failed adjust cancel closes the connection. A successful one
                            // leaves it open.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                        }
                    }
                    else
                    {
                        // This branch applies when connected_monitor is not BVM_CONNECT. The
                        // LMD/PVM reset runs only if white_balance_state is not ERROR or DONE.
                        if ((white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR) &&
                        (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE))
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

            // The cursor is restored before the modal box. Unlike the error path, this handler
            // leaves the form open.
            Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        //PVM-Aシリーズ中止ハンドラ
        public void cancelPvmaAutoWhiteBalance()
        {
            // Same flow as the BVM cancel handler, keyed on PVMA_CONNECT and using the PVMA cancel
            // command.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            // State 4 becomes 7, and every other state becomes 6. The choice also selects the
            // message shown at the end.
            if (processing_state == 4)
            {
                processing_state = 7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else
            {
                processing_state = 6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            // The status update goes through the PVMA-specific status method with the new state.
            methodInvokePvmaStatusMessage(processing_state);

            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The PVMA commands are sent only when the connection is PVMA_CONNECT. Other
                    // values fall through to the conditional LMD/PVM reset.
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.PVMA_CONNECT)
                    {
                        if ((processing_state == 7) || (processing_state == 4))
                        {
                            //測定中止
                            int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            // A failed calibration cancel closes the connection, and the end
                            // command is still attempted.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                            result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }

                        }
                        else
                        {
                            //色温度自動調整なし
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                            // A failed PVMA adjust cancel closes the connection.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                        }
                    }
                    else
                    {
                        if ((white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR) &&
                        (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE))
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

            Cursor.Current = Cursors.Default;
            // Shown after the lock is released, so the wait for the user holds no lock.
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        //LMD,PVM-Lシリーズ中止ハンドラ
        public void cancelLmdaAutoWhiteBalance()
        {
            // Same flow as the BVM cancel handler, keyed on LMD_CONNECT and using the LMDA cancel
            // command.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            // State 4 becomes 7, and any other state becomes 6.
            if (processing_state == 4)
            {
                processing_state =7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else
            {
                processing_state =6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            methodInvokeLmdaStatusMessage(processing_state);

            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // Any connection value other than LMD_CONNECT goes to the else branch, which
                    // may reset the LMD/PVM monitor state.
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.LMD_CONNECT)
                    {
                        if ((processing_state == 7)||(processing_state == 4))
                        {
                            //測定中止
                            int result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            // A failed calibration cancel closes the connection before the end
                            // command is tried.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                            result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                        }
                        else
                        {
                            //色温度自動調整なし
                            int result = control_vms_command.execCancelAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                            // A failed LMDA adjust cancel closes the connection.
                            if (SETTING_VALUE.SETTING_RETURN_OK != result)
                            {
                                close_monitor_network_connection();
                            }
                        }
                    }
                    else
                    {
                        if ((white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR) &&
                        (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE))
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

            Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        //BVM-Xシリーズ中止ハンドラ
        public void cancelBvmxAutoWhiteBalance()
        {
            // The X-family cancel handlers have no calibration commands. State 4 still maps to 7
            // only to pick the calibration-cancel message.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            if (processing_state == 4)
            {
                processing_state = 7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else
            {
                processing_state = 6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            // The state is published to the bvmx status display before the thread is aborted.
            methodInvokeBvmxStatusMessage(processing_state);

            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // If the connection is not BVMX_CONNECT, no command is sent and, unlike the
                    // older-series handlers, no monitor-state reset happens either.
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVMX_CONNECT)
                    {
                        int result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                        // A failed bvmx cancel closes the network connection while the lock is
                        // still held.
                        if (SETTING_VALUE.SETTING_RETURN_OK != result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
            }

            Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        //PVM-Xシリーズシリーズ中止ハンドラ
        public void cancelPvmxAutoWhiteBalance()
        {
            // Same structure as the bvmx cancel handler, using the pvmx status method and cancel
            // command.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            if (processing_state == 4)
            {
                processing_state = 7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else
            {
                processing_state = 6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            methodInvokePvmxStatusMessage(processing_state);

            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The pvmx cancel is sent only for PVMX_CONNECT. Any other value sends
                    // nothing.
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.PVMX_CONNECT)
                    {
                        int result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                        // A failed pvmx cancel closes the connection.
                        if (SETTING_VALUE.SETTING_RETURN_OK != result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
            }

            Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        //BVM-HXシリーズ中止ハンドラ
        public void cancelBvmhxAutoWhiteBalance()
        {
            // Same structure as the bvmx cancel handler, using the bvmhx status method and cancel
            // command.
            if ((processing_state == 6) || (processing_state == 7))
            {
                //多重呼び出しを防止する
                return;
            }

            string message;

            if (processing_state == 4)
            {
                processing_state = 7;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else
            {
                processing_state = 6;
                message = BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            methodInvokeBvmhxStatusMessage(processing_state);

            abortAutoWbThread();

            //④ モニタとのネットワーク接続を切断する []タイムアウト3000msec
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The bvmhx cancel is sent only for BVMHX_CONNECT. Any other value leaves the
                    // monitor untouched.
                    if (global_status.connected_monitor == (int)MONITOR_SELECT_STATUS.BVMHX_CONNECT)
                    {
                        int result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                        // A failed bvmhx cancel closes the connection before the lock is released
                        // in finally.
                        if (SETTING_VALUE.SETTING_RETURN_OK != result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
            }

            // The cursor reset and message happen even if TryEnter timed out and no cancel was
            // sent.
            Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(message, BvmAutoWhiteBalanceTool.Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }
    }
}
