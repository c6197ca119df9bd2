/*
 * Cancels an automatic white balance adjustment or factory calibration that is running on the
 * connected monitor, reports the result and, on most paths, closes the dialog. Each cancel path
 * runs in the same order. It updates the status line through a methodInvoke…StatusMessage helper,
 * stops the worker with abortAutoWbThread, then takes global_status.sync_object_network and sends
 * the model's cancel command over global_status.sdcpTcp. A result other than ACK closes the
 * connection. The cancels that show a message first move processing_state to a cancel state and
 * return early if it already is one; the no-message variants leave processing_state as it is and
 * end by calling closeThisForm. errorInvoke and errorInvokeDebug map a result code to one of these
 * paths and run it on the UI thread through Control.Invoke.
 */
using System;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        #region Cancelボタンの操作
        /// <summary>
        /// PVMxxx00側で自動色温度調整Cancelをする
        /// </summary>
        public void cancelPvmxxx00AutoWhiteBalance()
        {
            // 既に他の操作でCancelしている場合は何もしない
            if (processing_state == CANCEL_WB_ADJUST_PROCESSING_STATE || processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE)
            {
                // Returning here stops a repeated cancel from aborting the worker again, sending a
                // second cancel command and showing a second message box.
                return;
            }

            // 自動色温度調整かキャリブレーションを判断してCancelする
            string complete_message;
            // Every state except factory calibration is treated as an adjustment cancel, including
            // ADJUST_PROCESSING_STATE and the panel-correct and user WB steps; the two cancel
            // states have already returned above.
            if (processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)       // 工場キャリブレーション中
            {
                // processing_state changes before the status update and the thread abort. The
                // helper below therefore shows the cancel text, and any later cancel call stops at
                // the early return.
                processing_state = CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE;
                complete_message = Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else      // 自動色温度調整中
            {
                processing_state = CANCEL_WB_ADJUST_PROCESSING_STATE;
                complete_message = Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            // The helper gets the new cancel state, so the status line shows the cancel before the
            // blocking abort and network steps. It runs changeAutoWbStateMessage synchronously
            // through Invoke.
            methodInvokePvmxxx00StatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // TryEnter waits at most SIGNAL_CHANGE_WAIT_TIME for the network lock. If the lock is
            // not obtained in time, the monitor gets no cancel command, but the cursor reset and
            // the message box below still run.
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                // The flag is set only once the lock is held and is cleared in finally, so it
                // marks this thread's hold on sync_object_network.
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The cancel is sent only while connected_monitor still names this model; any
                    // other value, including a closed connection, sends nothing.
                    if (global_status.connected_monitor == CONNECTED_PVMXXX00)
                    {
                        // sdcpTcp is passed by ref, so the command layer can replace the
                        // connection object stored in global_status. The returned code is then
                        // compared with MonitorNetwork.ResultParser.ACK.
                        int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            // The connection is closed while the network lock is still held, so no
                            // other code that takes the same lock can send on it during the close.
                            close_monitor_network_connection();
                        }
                    }
                    else
                    {
                        // 切断中
                    }
                }
                finally
                {
                    // Exit sits in finally so that an exception from the command or from the close
                    // still releases the lock; the flag is cleared right after.
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
            }

            // The cursor goes back to the default before MessageBox.Show, which blocks this method
            // until the user dismisses the box.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;    //!< プロセスを開くと砂時計だったのでデフォルトに戻す
            // This path leaves the form open, because closeThisForm is not called here, unlike the
            // no-message cancels.
            System.Windows.Forms.MessageBox.Show(complete_message, Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        /// <summary>
        /// Runs the same sequence as cancelPvmxxx00AutoWhiteBalance for the BVMHXXX10 model. It
        /// guards against a repeated cancel, moves processing_state to a cancel state and shows it,
        /// aborts the worker, and sends the BVMHXXX10 cancel with a bounded wait for the network
        /// lock. It then resets the cursor and shows a message without closing the form.
        /// </summary>
        public void cancelBvmhxxx10AutoWhiteBalance()
        {
            // 既に他の操作でCancelしている場合は何もしない
            if (processing_state == CANCEL_WB_ADJUST_PROCESSING_STATE || processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE)
            {
                // If a cancel is already under way, this call does nothing, so repeated clicks
                // produce only one cancel.
                return;
            }

            // 自動色温度調整かキャリブレーションを判断してCancelする
            string complete_message;
            // Example: during FACTORY_CALIBRATION_PROCESSING_STATE the state becomes
            // CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE and the calibration-cancel text is
            // chosen. From any other running state, the adjust-cancel state and text are used.
            if (processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)       // 工場キャリブレーション中
            {
                processing_state = CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE;
                complete_message = Properties.Resources.AUTO_WB_PROCESS_CANCEL_CALIBRATION;
            }
            else      // 自動色温度調整中
            {
                processing_state = CANCEL_WB_ADJUST_PROCESSING_STATE;
                complete_message = Properties.Resources.AUTO_WB_PROCESS_CANCEL_ADJUST;
            }
            // The BVMHXXX10 status helper receives the cancel state just set, so the screen shows
            // the cancel before the worker is stopped.
            methodInvokeBvmhxxx10StatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // This wait is bounded. If the lock is not obtained within SIGNAL_CHANGE_WAIT_TIME,
            // the monitor gets no cancel, yet the user is still shown the cancel message.
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // The cancel is sent only while connected_monitor equals CONNECTED_BVMHXXX10;
                    // any other value skips the command.
                    if (global_status.connected_monitor == CONNECTED_BVMHXXX10)
                    {
                        // A result other than ACK leads to the disconnect below; ACK leaves the
                        // connection open.
                        int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                    else
                    {
                        // 切断中
                    }
                }
                finally
                {
                    // The lock is released in finally, so an exception from the command layer
                    // cannot leave sync_object_network held.
                    System.Threading.Monitor.Exit(global_status.sync_object_network);
                    global_status.is_sync_object_network_locked = false;
                }
            }

            // The default cursor is restored before the modal message box, which blocks the caller
            // until it is dismissed.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;    //!< プロセスを開くと砂時計だったのでデフォルトに戻す
            System.Windows.Forms.MessageBox.Show(complete_message, Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
        }

        /// <summary>
        /// Stops thread_auto_white_balance_processing if it is still alive, and does nothing if it
        /// has ended. It first waits, within a limit, while is_sync_object_probe_locked is set,
        /// then allows 200 ms more, then calls Thread.Abort. Each cancel path calls this before it
        /// takes the network lock.
        /// </summary>
        private void abortAutoWbThread()
        {
            // まだ生きていたらSleep(1000)を抜けるまで待つ
            if (thread_auto_white_balance_processing.IsAlive)
            {
                // count puts a limit on how long the probe flag is waited on, so a flag that stays
                // set cannot hold the cancel forever.
                int count = 0;
                // Each pass of this loop sleeps first and tests the count afterwards, so every
                // pass costs one full EX_LOCK_TIMEOUT sleep, even when the flag clears during that
                // sleep.
                while (global_status.is_sync_object_probe_locked)
                {
                    // Thread.Sleep takes milliseconds and blocks the calling thread. For cancels
                    // reached through errorInvoke, which arrive by Invoke, that calling thread is
                    // the UI thread.
                    System.Threading.Thread.Sleep(EX_LOCK_TIMEOUT);
                    // With post-increment, the test sees 0 on the first pass and 25 on the 26th.
                    // The loop therefore stops after at most 26 sleeps, that is 26 ×
                    // EX_LOCK_TIMEOUT milliseconds.
                    if (count++ == 25)
                    {
                        // Breaking out does not skip the abort: the 200 ms wait and Abort still
                        // follow, even if the probe flag is still set.
                        break;
                    }
                }

                // 実行中のAPIが戻ってくるまで猶予を与える
                System.Threading.Thread.Sleep(200);

                // スレッド停止
                thread_auto_white_balance_processing.Abort();
            }
        }

        /// <summary>
        /// 二重押しを防止各モニター毎
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessage()
        {
            // 二重押し防止
            methodInvokeBvmStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // The lock above is taken with Enter, which has no timeout, unlike the TryEnter in the
            // message-showing cancels, so this method waits as long as the lock is held elsewhere.
            // The flag then marks the lock as held.
            global_status.is_sync_object_network_locked = true;
            // processing_state is not changed on this path, so the status line shows the state the
            // run was in. The calibration test below therefore accepts both the running
            // calibration state and the cancel calibration state.
            try
            {
                // Only CONNECTED_BVM gets commands here. Any other value, including those
                // errorInvoke routes here, takes the else branch.
                if (global_status.connected_monitor == CONNECTED_BVM)
                {
                    // 輝度センサキャリブレーションをキャンセル中
                    if (processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE
                        || processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)
                    {
                        // キャリブレーション実行をキャンセルする
                        int temp_result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            // After a failed calibration cancel the connection is closed, but the
                            // end-calibration command below is still issued through the same
                            // sdcpTcp reference.
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了
                        temp_result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            // The two calibration commands are checked separately, and either
                            // non-ACK result closes the connection.
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了成功
                    }
                    else
                    {
                        // Outside calibration, a running adjustment is stopped with the BVM_EF
                        // adjust cancel.
                        int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR &&
                        white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE)
                    {
                        // The monitor state is reset only when white_balance_state is neither
                        // ERROR nor DONE. The call runs while this method still holds
                        // sync_object_network.
                        resetMonitorStateLmdPvmNonLocled();
                    }
                    else
                    {
                        // 自動色温度調整でエラー
                        // そのまま閉じるETC
                    }
                }
            }
            finally
            {
                // The lock is released before closeThisForm, so the form is not closed while
                // sync_object_network is held.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // Once the lock is released, the form closes with no message, whether or not a command
            // was sent or succeeded.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理PVM-A向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessagePvma()
        {
            // 二重押し防止
            methodInvokePvmaStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the same unbounded Enter as cancelAutoWhiteBalanceNoMessage, and
            // processing_state again stays unchanged.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // Only a PVM-A connection gets commands here; any other value goes to the
                // white_balance_state check in the else branch.
                if (global_status.connected_monitor == CONNECTED_PVMA)
                {
                    // 輝度センサキャリブレーションをキャンセル中
                    if (processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE
                        || processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)
                    {
                        // キャリブレーション実行をキャンセルする
                        int temp_result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            // When the calibration cancel fails, the connection is closed, but the
                            // end command below is still attempted.
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了
                        temp_result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了成功
                    }
                    else
                    {
                        // States other than calibration send the PVMA_EF adjust cancel.
                        int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR &&
                        white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE)
                    {
                        // The reset applies only to a run not yet at ERROR or DONE, and it runs
                        // inside the network lock.
                        resetMonitorStateLmdPvmNonLocled();
                    }
                    else
                    {
                        // 自動色温度調整でエラー
                        // そのまま閉じるETC
                    }
                }
            }
            finally
            {
                // The lock is released in finally, so an exception from a command or from the
                // reset still frees it before the exception propagates.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // If no exception was thrown, the form closes whichever branch ran and whatever the
            // command results were.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理LMDA向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessageLmda()
        {
            // 二重押し防止
            methodInvokeLmdaStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the same unbounded Enter as the other no-message cancels, and the flag
            // marks the lock as held.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // Only an LMD-A connection gets commands here; any other value goes to the
                // white_balance_state check.
                if (global_status.connected_monitor == CONNECTED_LMDA)
                {
                    // 輝度センサキャリブレーションをキャンセル中
                    if (processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE
                        || processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)
                    {
                        // キャリブレーション実行をキャンセルする
                        int temp_result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            // Closing here does not stop the end-calibration command that follows.
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了
                        temp_result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了成功
                    }
                    else
                    {
                        // States other than calibration send the LMDA_EF adjust cancel.
                        int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            close_monitor_network_connection();
                        }
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    if (white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.ERROR &&
                        white_balance_state != LMD_PVM_AUTO_White_BALANCE_STATE.DONE)
                    {
                        // The monitor state is reset only for a run not yet at ERROR or DONE,
                        // under the network lock.
                        resetMonitorStateLmdPvmNonLocled();
                    }
                    else
                    {
                        // 自動色温度調整でエラー
                        // そのまま閉じるETC
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes after the lock is released, with no message shown.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理BVMX向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessageBvmx()
        {
            // 二重押し防止
            methodInvokeBvmxStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the unbounded Enter, so this method waits as long as another holder keeps
            // the network lock.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // This variant has no calibration branch, so the same cancel command is sent
                // whatever processing_state is.
                if (global_status.connected_monitor == CONNECTED_BVMX)
                {
                    // The BVMX adjust cancel is sent over the shared sdcpTcp connection, which is
                    // passed by ref.
                    int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);

                    // NGの場合は切断する
                    if (MonitorNetwork.ResultParser.ACK != retry_result)
                    {
                        // Any result other than ACK closes the connection before the lock is
                        // released.
                        close_monitor_network_connection();
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    // 自動色温度調整でエラー
                    // そのまま閉じるETC
                }
            }
            finally
            {
                // The lock is released in finally, so an exception from the command still frees
                // it.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes with no message, whether or not the monitor acknowledged the cancel.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理PVM-X向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessagePvmx()
        {
            // 二重押し防止
            methodInvokePvmxStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the unbounded Enter, as in the other no-message cancels.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // When the connection is not PVM-X, this method sends nothing and does no reset,
                // unlike the BVM, PVM-A and LMD-A variants.
                if (global_status.connected_monitor == CONNECTED_PVMX)
                {
                    // Every processing_state gets the PVM-X adjust cancel; there is no separate
                    // calibration branch.
                    int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);

                    // NGの場合は切断する
                    if (MonitorNetwork.ResultParser.ACK != retry_result)
                    {
                        // A result other than ACK closes the connection.
                        close_monitor_network_connection();
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    // 自動色温度調整でエラー
                    // そのまま閉じるETC
                }
            }
            finally
            {
                // The lock is released in finally, ahead of closing the form.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes with no message shown.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理BVMHX向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessageBvmhx()
        {
            // 二重押し防止
            methodInvokeBvmhxStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the unbounded Enter, so this method waits for any current holder of the
            // network lock.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // Only a BVM-HX connection receives the cancel; any other value just releases the
                // lock and closes the form.
                if (global_status.connected_monitor == CONNECTED_BVMHX)
                {
                    // Every processing_state gets the BVM-HX adjust cancel; there is no
                    // calibration branch.
                    int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);

                    // NGの場合は切断する
                    if (MonitorNetwork.ResultParser.ACK != retry_result)
                    {
                        // A result other than ACK closes the connection.
                        close_monitor_network_connection();
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    // 自動色温度調整でエラー
                    // そのまま閉じるETC
                }
            }
            finally
            {
                // The lock is released in finally, so an exception from the command still frees
                // it.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes with no message shown.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理PVMXXX00向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessagePvmxxx00()
        {
            // 二重押し防止
            methodInvokePvmxxx00StatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the unbounded Enter. The bounded TryEnter is used only by
            // cancelPvmxxx00AutoWhiteBalance for this model.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The cancel is sent only while connected as PVMXXX00; otherwise nothing is sent.
                if (global_status.connected_monitor == CONNECTED_PVMXXX00)
                {
                    // This is the same command that cancelPvmxxx00AutoWhiteBalance sends, but this
                    // path leaves processing_state unchanged and shows no message.
                    int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);

                    // NGの場合は切断する
                    if (MonitorNetwork.ResultParser.ACK != retry_result)
                    {
                        // A result other than ACK closes the connection.
                        close_monitor_network_connection();
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    // 自動色温度調整でエラー
                    // そのまま閉じるETC
                }
            }
            finally
            {
                // The lock is released in finally, before the form closes.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes with no message shown.
            closeThisForm();
        }
        /// <summary>
        /// ２重押し防止画面処理BVMHXXX10向け
        /// </summary>
        public void cancelAutoWhiteBalanceNoMessageBvmhxxx10()
        {
            // 二重押し防止
            methodInvokeBvmhxxx10StatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            System.Threading.Monitor.Enter(global_status.sync_object_network);
            // This uses the unbounded Enter, unlike the TryEnter in
            // cancelBvmhxxx10AutoWhiteBalance.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The cancel is sent only while connected as BVMHXXX10.
                if (global_status.connected_monitor == CONNECTED_BVMHXXX10)
                {
                    // This is the same command that cancelBvmhxxx10AutoWhiteBalance sends, but
                    // here processing_state is not changed and no message is shown.
                    int retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);

                    // NGの場合は切断する
                    if (MonitorNetwork.ResultParser.ACK != retry_result)
                    {
                        // A result other than ACK closes the connection.
                        close_monitor_network_connection();
                    }
                }
                else
                {
                    // 連携コマンド中（連携コマンドがエラーで終了している可能性有り）
                    // 自動色温度調整でエラー
                    // そのまま閉じるETC
                }
            }
            finally
            {
                // The lock is released in finally, so an exception from the command still frees
                // it.
                System.Threading.Monitor.Exit(global_status.sync_object_network);
                global_status.is_sync_object_network_locked = false;
            }

            // The form closes with no message shown.
            closeThisForm();
        }
        #endregion // #region Cancelボタンの操作

        #region エラー時にメッセージ表示
        /// <summary>
        /// Maps a command result code to a UI action and runs that action with Control.Invoke,
        /// which blocks the caller until the action returns. For a code that reaches the per-model
        /// cancels, the wait includes aborting the worker and closing the form.
        /// </summary>
        private void errorInvoke(int errorCode)
        {
            // Exceptions from Invoke, or from the method it runs, are caught and written to the
            // console, so they never reach the caller of errorInvoke.
            try
            {
                switch (errorCode)
                {
                    // ACK does nothing; listing it keeps a success code from falling to default
                    // and cancelling the run.
                    case MonitorNetwork.ResultParser.ACK:
                        break;
                    // NCK and 0x22 share the disconnect path. Since the case labels must be
                    // distinct, neither equals ACK.
                    case MonitorNetwork.ResultParser.NCK:
                    case 0x22:
                        Invoke(new System.Windows.Forms.MethodInvoker(disonnectNetwork));
                        break;
                    // Codes 0x122 and 0x124 take the monitor-state error path instead of a cancel.
                    case 0x122:
                    case 0x124:
                        Invoke(new System.Windows.Forms.MethodInvoker(errorMonitorState));
                        break;
                    // Any code not listed above ends the run through a no-message cancel chosen by
                    // the connected model.
                    default:

                        // Example: any other code while connected_monitor is CONNECTED_PVMX runs
                        // cancelAutoWhiteBalanceNoMessagePvmx on the UI thread. That method sends
                        // the PVM-X cancel and closes the form.
                        switch (global_status.connected_monitor)
                        {
                            case CONNECTED_PVMA:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessagePvma));
                                break;
                            case CONNECTED_LMDA:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessageLmda));
                                break;
                            case CONNECTED_BVMX:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessageBvmx));
                                break;
                            case CONNECTED_PVMX:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessagePvmx));
                                break;
                            case CONNECTED_BVMHX:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessageBvmhx));
                                break;
                            case CONNECTED_PVMXXX00:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessagePvmxxx00));
                                break;
                            case CONNECTED_BVMHXXX10:
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessageBvmhxxx10));
                                break;
                            // Models without their own no-message cancel, and the no-connection
                            // state, share cancelAutoWhiteBalanceNoMessage. Its else branch
                            // handles every value other than CONNECTED_BVM.
                            case CONNECTED_LMD:         // 不正な値
                            case CONNECTED_PVM:         // 不正な値
                            case CONNECTED_BVM:         // 不正な値
                            case NO_CONNECT:            // 不正な値
                                Invoke(new System.Windows.Forms.MethodInvoker(cancelAutoWhiteBalanceNoMessage));
                                break;
                            default:
                                // An unrecognised connected_monitor value is only written to the
                                // debug output; no cancel runs and the form stays open.
                                System.Diagnostics.Debug.WriteLine("errorInvoke確認[{0}]", global_status.connected_monitor);
                                break;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // The exception is written to the console only; the user is not shown it.
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Routes codes the same way as errorInvoke, except that every code not listed goes to
        /// cancelAutoWhiteBalanceDebug with the caller's error_message for all models, instead of
        /// going to a per-model no-message cancel.
        /// </summary>
        private void errorInvokeDebug(int errorCode, string error_message)
        {
            try
            {
                switch (errorCode)
                {
                    case MonitorNetwork.ResultParser.ACK:
                        break;
                    case MonitorNetwork.ResultParser.NCK:
                    case 0x22:
                        Invoke(new System.Windows.Forms.MethodInvoker(disonnectNetwork));
                        break;
                    case 0x122:
                    case 0x124:
                        Invoke(new System.Windows.Forms.MethodInvoker(errorMonitorState));
                        break;
                    default:
                        // The anonymous delegate captures error_message so the UI-thread call
                        // receives it. Invoke waits for that call to finish, including the user
                        // dismissing the message box.
                        Invoke(new System.Windows.Forms.MethodInvoker(delegate ()
                        {
                            cancelAutoWhiteBalanceDebug(error_message);
                        }));
                        break;
                }
            }
            catch (Exception e)
            {
                // Invoke failures are written to the console only, as in errorInvoke.
                System.Console.WriteLine(e.Message);
            }

        }


        /// <summary>
        /// ２重押し防止画面処理ISH向け
        ///           ISH用のエラーを出した時
        /// </summary>
        public void cancelAutoWhiteBalanceDebug(string error_message)
        {
            // 既に他の操作でCancelしている場合は何もしない
            if (processing_state == CANCEL_WB_ADJUST_PROCESSING_STATE || processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE)
            {
                // If a cancel is already under way, this returns before any status change, abort,
                // command or message.
                return;
            }

            // 自動色温度調整かキャリブレーションを判断してCancelする
            if (processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)       // 工場キャリブレーション中
            {
                // The state is switched before the calibration test below, so the calibration
                // branch is reached through CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE.
                processing_state = CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE;
            }
            else      // 自動色温度調整中
            {
                processing_state = CANCEL_WB_ADJUST_PROCESSING_STATE;
            }
            // The PVM-A status helper is used for every model here; it maps states to the same
            // resource texts as the other helpers in this class.
            methodInvokePvmaStatusMessage(processing_state);

            // スレッド強制終了
            abortAutoWbThread();

            // 通信先のモニターに終了を通知、レスポンスで表示されても待たずに終了する
            if (System.Threading.Monitor.TryEnter(global_status.sync_object_network, SIGNAL_CHANGE_WAIT_TIME))
            {
                // Bounded wait as in the message-showing cancels: if the lock is not obtained, no
                // command is sent, but the message and the form close still follow.
                global_status.is_sync_object_network_locked = true;
                try
                {
                    // 輝度センサキャリブレーションをキャンセル中
                    if (processing_state == CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE
                        || processing_state == FACTORY_CALIBRATION_PROCESSING_STATE)
                    {
                        // キャリブレーション実行をキャンセルする
                        int temp_result = control_vms_command.execCancelLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            // When the calibration cancel fails, the connection is closed, but the
                            // end command below is still attempted.
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了
                        temp_result = control_vms_command.execEndLuminanceSensorCalibrationExecution(ref global_status.sdcpTcp, sdcpPacket);

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != temp_result)
                        {
                            close_monitor_network_connection();
                        }
                        // 輝度センサキャリブレーション設定終了成功
                    }
                    else
                    {
                        // retry_result starts at 0x22, which errorInvoke's distinct case labels
                        // show is not ACK. So when no model case sends a command, the check below
                        // still closes the connection.
                        int retry_result = 0x22;
                        switch (global_status.connected_monitor)
                        {
                            case CONNECTED_PVMA:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_LMDA:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_BVMX:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_PVMX:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_BVMHX:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_PVMXXX00:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            case CONNECTED_BVMHXXX10:
                                retry_result = control_vms_command.execCancelAutoColorTemperatureAdjustBvmhxxx10(ref global_status.sdcpTcp, sdcpPacket);
                                break;
                            // For LMD, PVM, BVM and NO_CONNECT no cancel is sent, and retry_result
                            // keeps its starting value.
                            case CONNECTED_LMD:         // 不正な値
                            case CONNECTED_PVM:         // 不正な値
                            case CONNECTED_BVM:         // 不正な値
                            case NO_CONNECT:            // 不正な値
                                break;
                            default:
                                // An unknown value is logged to the debug output, and retry_result
                                // also keeps 0x22.
                                System.Diagnostics.Debug.WriteLine("Cancel処理確認[{0}]", global_status.connected_monitor);
                                break;
                        }

                        // NGの場合は切断する
                        if (MonitorNetwork.ResultParser.ACK != retry_result)
                        {
                            // Example: with connected_monitor NO_CONNECT, retry_result is still
                            // 0x22, which is not ACK, so close_monitor_network_connection runs.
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

            // The cursor is reset before the modal box, which blocks until the user dismisses it.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;    //!< プロセスを開くと砂時計だったのでデフォルトに戻す
            // The caller's error_message is shown here rather than a resource text, under the
            // usual form title.
            System.Windows.Forms.MessageBox.Show(error_message, Properties.Resources.AUTO_WB_PROCESS_FORM_TITLE);
            // Unlike cancelPvmxxx00AutoWhiteBalance and cancelBvmhxxx10AutoWhiteBalance, this path
            // closes the form after the message.
            closeThisForm();
        }




        /// <summary>
        /// モニター毎の二重押し防止用メッセージ設定
        /// </summary>
        /// <param name="status"></param>
        private void methodInvokeBvmStatusMessage(int status)
        {
            // Puts the text for status into the shared field write_prosece_state, then has the UI
            // thread run changeAutoWbStateMessage. The field must be set before the Invoke,
            // because MethodInvoker takes no arguments and the field is the only value left for
            // it.
            switch (status)
            {
                // Seven named states get their own text. Callers that switch to a cancel state
                // first therefore get the cancel wording.
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                // Any other status value sets the error text, so the previous text never stays in
                // place.
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }

            // 状態表示
            try
            {
                // Invoke runs synchronously. From a worker thread it waits for the UI thread; on
                // the UI thread it runs the method directly.
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                // A failed Invoke, for example after the form's handle is gone, is written to the
                // console and the status is not shown.
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Uses the same mapping and Invoke as methodInvokeBvmStatusMessage. The PVM-A cancel and
        /// cancelAutoWhiteBalanceDebug call it for every model.
        /// </summary>
        private void methodInvokePvmaStatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                // An unlisted status shows the error text, as in the other helpers.
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Uses the same mapping and synchronous Invoke, for the LMD-A no-message cancel.
        /// </summary>
        private void methodInvokeLmdaStatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Uses the same mapping and synchronous Invoke, for the BVMX no-message cancel.
        /// </summary>
        private void methodInvokeBvmxStatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Uses the same mapping and synchronous Invoke, for the PVM-X no-message cancel.
        /// </summary>
        private void methodInvokePvmxStatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Uses the same mapping and synchronous Invoke, for the BVM-HX no-message cancel.
        /// </summary>
        private void methodInvokeBvmhxStatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Uses the same mapping and synchronous Invoke. Both PVMXXX00 cancel paths call it, one
        /// with the new cancel state and the other with the unchanged processing_state.
        /// </summary>
        private void methodInvokePvmxxx00StatusMessage(int status)
        {
            switch (status)
            {
                case ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_START;
                    break;
                case START_PANEL_CORRECT_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_PANEL_CORRECT;
                    break;
                case START_USER_WB_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_USER_WB;
                    break;
                case FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_SETTING;
                    break;
                case WB_ADJUST_SEQUENCE_COMPLETE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_FINISH;
                    break;
                case CANCEL_WB_ADJUST_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ADJUST_CANCEL;
                    break;
                case CANCEL_FACTORY_CALIBRATION_PROCESSING_STATE:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_CALIBRATION_CANCEL;
                    break;
                default:
                    write_prosece_state = Properties.Resources.AUTO_WB_PROCESS_STATUS_ERROR;
                    break;
            }
            // 状態表示
            try
            {
                Invoke(new System.Windows.Forms.MethodInvoker(changeAutoWbStateMessage));
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }
        #endregion
    }
}
