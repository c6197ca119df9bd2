/*
 * Builds colour-correction matrices by measuring how the monitor's output changes when its
 * white-balance settings are shifted, and sends the command that ends an automatic colour-balance
 * run. The bias routine adds a fixed offset to one bias channel at a time. It re-reads until
 * luminance moves the way the offset's sign predicts, then converts every reading to XYZ and has
 * global_status.make_matrix build the bias matrix. The three gain routines scale one gain channel
 * at a time by a model-specific factor, measure each step once, and store a gain matrix in a
 * model-specific global_status field. The end routines send a model-specific end command while
 * holding global_status.sync_object_network.
 */
using System.Threading;
using System.Windows.Forms;
using MonitorNetwork;
using SysaRia;

namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {
        #region プライベートメソッド
        /// <summary>
        /// バイアスの計算行列モードの調整
        /// </summary>
        private void makeBiasCalcMatrixPVMX(CIExyY f_data)
        {
            // Holds the last reading of each step; if the outer loop runs twice, the second pass
            // overwrites them. The success check after the matrix is built uses these final
            // values.
            CIExyY red_change_xyY;
            CIExyY green_chhange_xyY;
            CIExyY blue_change_xyY;
            CIExyY all_chhange_xyY;

            // Outer retry budget: the first two passes decrement it (2→1, 1→0) and the third finds
            // zero and breaks, so the measure-and-build cycle runs at most twice.
            int rty = 2;
            // Inner budget, reset to 3 before each single-channel step; it limits how many
            // readings one step may take.
            int rty_measure = 0;

            // The offset is added to the current bias, not multiplied. Its sign decides which way
            // isBiasCalcMatrixChangeY expects luminance to move: with +10 a reading counts only if
            // Y rose, and with -10 only if Y fell.
            int change_val = global_status.pvmx_calc_matrix_value_bias;

            // If is_bias_matirx_make is already true on entry, nothing is sent or measured and
            // control goes straight to the writer-closing check below.
            while (!global_status.is_bias_matirx_make)
            {
                // The budget is tested before any work, so a pass that leaves the flag false is
                // retried only while rty is still positive.
                if (rty > 0)
                    rty--;
                else
                    break;

                // The baseline block is written at the start of every pass, so a retried pass
                // produces a second "Bias" section in the data log. f_data itself is never
                // re-measured here; it is the caller's reading.
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Bias");
                    global_status.matrix_data_writer.WriteLine(",x,y,Y");
                    global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
                }

                #region 赤方向の測定
                // Only red carries the offset; green and blue are sent at their current values.
                // currentSettingValue is not modified here, so the next step starts again from the
                // unshifted bias.
                sendMonitorBiasVaulePVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR + change_val, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB);

                // Allows up to three readings for this step; the countdown happens inside the loop
                // before each reading.
                rty_measure = 3;

                do
                {
                    // Trace: the reading count goes 3→2, 2→1, 1→0. After the third reading the
                    // loop condition fails on rty_measure > 0 even if luminance has not yet moved
                    // the expected way.
                    if (rty_measure > 0)
                        rty_measure--;

                    // The wait precedes every reading, including retries, so each sample is taken
                    // pvmx_measure_wait_msec after the send or after the previous sample.
                    Thread.Sleep(global_status.pvmx_measure_wait_msec);

                    // Each retry replaces the previous red reading; only the last one reaches the
                    // XYZ conversion.
                    red_change_xyY = readColorTempData();

                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", red_change_xyY.x, red_change_xyY.y, red_change_xyY.Y);
                    }

                } while (!isBiasCalcMatrixChangeY(f_data.Y, red_change_xyY.Y, change_val) && rty_measure > 0);
                #endregion
                #region 緑方向の測定      
                // Red goes back to its current bias here, so this measurement isolates the green
                // offset. The retry logic below mirrors the red step.
                sendMonitorBiasVaulePVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG + change_val, global_status.currentSettingValue.UserWbBiasB);

                // A fresh three-reading budget, independent of how many readings the red step
                // used.
                rty_measure = 3;

                do
                {
                    if (rty_measure > 0)
                        rty_measure--;

                    Thread.Sleep(global_status.pvmx_measure_wait_msec);

                    // Only the last green reading is kept for the matrix and the success check.
                    green_chhange_xyY = readColorTempData();

                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", green_chhange_xyY.x, green_chhange_xyY.y, green_chhange_xyY.Y);
                    }

                } while (!isBiasCalcMatrixChangeY(f_data.Y, green_chhange_xyY.Y, change_val) && rty_measure > 0);
                #endregion
                #region 青方向の測定
                // The blue offset is isolated in the same way, with red and green back at their
                // current values.
                sendMonitorBiasVaulePVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR, global_status.currentSettingValue.UserWbBiasG, global_status.currentSettingValue.UserWbBiasB + change_val);

                // A fresh three-reading budget, as in the red and green steps.
                rty_measure = 3;

                do
                {
                    if (rty_measure > 0)
                        rty_measure--;

                    Thread.Sleep(global_status.pvmx_measure_wait_msec);

                    // The last blue reading is the one passed to the matrix builder.
                    blue_change_xyY = readColorTempData();

                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", blue_change_xyY.x, blue_change_xyY.y, blue_change_xyY.Y);
                    }

                } while (!isBiasCalcMatrixChangeY(f_data.Y, blue_change_xyY.Y, change_val) && rty_measure > 0);
                #endregion
                #region 3方向の同時測定
                // The fourth step shifts all three channels by the same offset at once. This
                // combined reading is the extra input that the bias builder takes and the gain
                // builders do not.
                sendMonitorBiasVaulePVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR + change_val, global_status.currentSettingValue.UserWbBiasG + change_val, global_status.currentSettingValue.UserWbBiasB + change_val);

                // The combined step is read exactly once, with no direction check and no retry.
                Thread.Sleep(global_status.pvmx_measure_wait_msec);

                // This reading feeds only a_XYZ_data; it plays no part in deciding whether the
                // pass succeeded.
                all_chhange_xyY = readColorTempData();

                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", all_chhange_xyY.x, all_chhange_xyY.y, all_chhange_xyY.Y);
                }
                #endregion

                // All five xyY readings are converted with the same make_matrix instance before
                // the matrix is built, so the builder works in XYZ, not xyY.
                XYZ_Value f_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
                XYZ_Value r_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(red_change_xyY);
                XYZ_Value g_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(green_chhange_xyY);
                XYZ_Value b_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(blue_change_xyY);
                XYZ_Value a_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(all_chhange_xyY);

                float[,] balance_ganma = new float[3, 3];

                // The bias matrix is written straight into global_status.pvmx_matrix_bias through
                // the out argument. It is written on every pass, even one whose readings later
                // fail the direction check, so a failed final pass still leaves that pass's matrix
                // in place.
                global_status.make_matrix.make_matrix_bias_pvmx(global_status.pvmx_calc_matrix_value_bias,
                    f_XYZ_data,
                    r_XYZ_data, g_XYZ_data, b_XYZ_data, a_XYZ_data,
                    out global_status.pvmx_matrix_bias, out balance_ganma);

                // Debug output is written after the matrix is built, so the logged matrix is
                // exactly the one just stored in global_status.
                if (global_status.is_debug_file_write)
                {

                    // matrix_writer receives only the results: the three rows of the matrix and
                    // the three rows of balance_ganma, each as comma-separated values.
                    global_status.matrix_writer.WriteLine("BIAS");
                    global_status.matrix_writer.WriteLine("MATRIX");
                    global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_bias[0, 0].ToString() + "," + global_status.pvmx_matrix_bias[0, 1].ToString() + "," + global_status.pvmx_matrix_bias[0, 2].ToString());
                    global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_bias[1, 0].ToString() + "," + global_status.pvmx_matrix_bias[1, 1].ToString() + "," + global_status.pvmx_matrix_bias[1, 2].ToString());
                    global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_bias[2, 0].ToString() + "," + global_status.pvmx_matrix_bias[2, 1].ToString() + "," + global_status.pvmx_matrix_bias[2, 2].ToString());
                    global_status.matrix_writer.WriteLine("W_Data");
                    global_status.matrix_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                    global_status.matrix_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                    global_status.matrix_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());


                    // matrix_data_writer receives the same results after the raw readings logged
                    // above, so one file holds the inputs and the outputs of each pass.
                    global_status.matrix_data_writer.WriteLine("BIAS");
                    global_status.matrix_data_writer.WriteLine("MATRIX");
                    global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_bias[0, 0].ToString() + "," + global_status.pvmx_matrix_bias[0, 1].ToString() + "," + global_status.pvmx_matrix_bias[0, 2].ToString());
                    global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_bias[1, 0].ToString() + "," + global_status.pvmx_matrix_bias[1, 1].ToString() + "," + global_status.pvmx_matrix_bias[1, 2].ToString());
                    global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_bias[2, 0].ToString() + "," + global_status.pvmx_matrix_bias[2, 1].ToString() + "," + global_status.pvmx_matrix_bias[2, 2].ToString());
                    global_status.matrix_data_writer.WriteLine("W_Data");
                    global_status.matrix_data_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                    global_status.matrix_data_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                    global_status.matrix_data_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());
                }

                // The pass succeeds only if the last reading of each single-channel step moved
                // luminance the expected way. One failing channel sends control back to the top of
                // the loop while rty allows.
                if (isBiasCalcMatrixChangeY(f_data.Y, red_change_xyY.Y, change_val)
                    && isBiasCalcMatrixChangeY(f_data.Y, green_chhange_xyY.Y, change_val)
                    && isBiasCalcMatrixChangeY(f_data.Y, blue_change_xyY.Y, change_val))
                {
                    // Setting the flag ends the while loop. The gain routines also read this flag
                    // to decide whether to close matrix_data_writer.
                    global_status.is_bias_matirx_make = true;
                }
            }

            // The shared data log is closed here only when the gain matrix is already marked as
            // made. When it is not, the writer stays open for later output, and the gain routines
            // close it instead once they see is_bias_matirx_make.
            if (global_status.is_gain_matirx_make && global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.Close();
            }
        }

        /// <summary>
        /// ゲインの計算行列モードの調整
        /// </summary>
        private void makeGainCalcMatrixBVMHX(out CIExyY f_data)
        {
            // Sends the current gains and measures a baseline, then scales red, green and blue in
            // turn and measures each once. It then builds the gain matrix with the bvmhx settings.
            // The baseline reading is also returned to the caller through f_data.
            CIExyY red_change_xyY;
            CIExyY green_chhange_xyY;
            CIExyY blue_change_xyY;

            // The current gains are sent first so that the baseline reading reflects the unshifted
            // settings even if a previous step left the monitor changed.
            int rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR,
                global_status.currentSettingValue.UserWbGainG,
                global_status.currentSettingValue.UserWbGainB);

            // A non-success code is passed to errorInvoke. Nothing later in the method reads this
            // rett_val value; it is overwritten by the next send.
            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            // Waits bvmhx_measure_wait_msec before each reading in this routine, the baseline
            // included.
            Thread.Sleep(global_status.bvmhx_measure_wait_msec);

            // The out parameter is assigned here, before any debug output, so the caller gets a
            // value whatever happens to the later steps.
            f_data = readColorTempData();

            // Starts a "Gain" section in the data log with the baseline row.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            #region 赤方向の測定

            // The shifted red gain is the current gain scaled by the factor and truncated toward
            // zero by the int cast. For example, a current gain of 512 and a factor of 1.1 give
            // 563.2, which is sent as 563.
            int change_val = (int)(global_status.currentSettingValue.UserWbGainR * global_status.bvmhx_calc_matrix_value_gain);

            // The scaled value replaces red outright; green and blue keep their current gains, so
            // only the red change is measured.
            rett_val = sendMonitorGainVaule(change_val, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            // Unlike the bias routine, each gain step is measured once, with no direction check
            // and no retry.
            Thread.Sleep(global_status.bvmhx_measure_wait_msec);

            // This is the only red reading taken; it goes directly into the matrix inputs.
            red_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", red_change_xyY.x, red_change_xyY.y, red_change_xyY.Y);
            }
            #endregion
            #region 緑方向の測定      

            // The green scale is computed from the current green gain. Red goes back to its
            // current value in the send below, so this step does not build on the red one.
            change_val = (int)(global_status.currentSettingValue.UserWbGainG * global_status.bvmhx_calc_matrix_value_gain);

            // Green alone is shifted, with red and blue at their current gains.
            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, change_val, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.bvmhx_measure_wait_msec);

            // A single green reading, taken after the model's wait time.
            green_chhange_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", green_chhange_xyY.x, green_chhange_xyY.y, green_chhange_xyY.Y);
            }
            #endregion
            #region 青方向の測定

            // The blue scale is computed from the current blue gain, truncated in the same way.
            change_val = (int)(global_status.currentSettingValue.UserWbGainB * global_status.bvmhx_calc_matrix_value_gain);

            // Blue alone is shifted in this step.
            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, change_val);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.bvmhx_measure_wait_msec);

            // A single blue reading completes the inputs the gain builder needs.
            blue_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", blue_change_xyY.x, blue_change_xyY.y, blue_change_xyY.Y);
            }
            #endregion

            // Only four readings are converted here: the baseline and three single-channel shifts,
            // with no all-channel reading as in the bias routine.
            XYZ_Value f_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value r_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(red_change_xyY);
            XYZ_Value g_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(green_chhange_xyY);
            XYZ_Value b_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(blue_change_xyY);

            float[,] balance_ganma = new float[3, 3];

            // The builder receives the bvmhx initial value, the same factor used for the shifts,
            // and the four XYZ readings. It stores the matrix directly in
            // global_status.bvmhx_matrix_gain.
            global_status.make_matrix.make_matrix_gain(global_status.bvmhx_init_matrix_value_gain,
                global_status.bvmhx_calc_matrix_value_gain,
                f_XYZ_data,
                r_XYZ_data, g_XYZ_data, b_XYZ_data,
                out global_status.bvmhx_matrix_gain, out balance_ganma);

            // The log layout matches the bias routine, under a "GAIN" heading.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MATRIX");
                global_status.matrix_writer.WriteLine(global_status.bvmhx_matrix_gain[0, 0].ToString() + "," + global_status.bvmhx_matrix_gain[0, 1].ToString() + "," + global_status.bvmhx_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmhx_matrix_gain[1, 0].ToString() + "," + global_status.bvmhx_matrix_gain[1, 1].ToString() + "," + global_status.bvmhx_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmhx_matrix_gain[2, 0].ToString() + "," + global_status.bvmhx_matrix_gain[2, 1].ToString() + "," + global_status.bvmhx_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MATRIX");
                global_status.matrix_data_writer.WriteLine(global_status.bvmhx_matrix_gain[0, 0].ToString() + "," + global_status.bvmhx_matrix_gain[0, 1].ToString() + "," + global_status.bvmhx_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmhx_matrix_gain[1, 0].ToString() + "," + global_status.bvmhx_matrix_gain[1, 1].ToString() + "," + global_status.bvmhx_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmhx_matrix_gain[2, 0].ToString() + "," + global_status.bvmhx_matrix_gain[2, 1].ToString() + "," + global_status.bvmhx_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                // When the bias matrix is already made, this routine does the final write to the
                // shared data log and closes it. Otherwise the writer is left open for the bias
                // routine.
                if (global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        /// <summary>
        /// ゲインの計算行列モードの調整
        /// </summary>
        private void makeGainCalcMatrixPVMXXX00(out CIExyY f_data)
        {
            // Follows the same baseline, three scaled single-channel steps and matrix build as
            // makeGainCalcMatrixBVMHX. The only differences are the pvmxxx00 wait time, factor and
            // initial value in global_status, and the result going to pvmxxx00_matrix_gain.
            CIExyY red_change_xyY;
            CIExyY green_chhange_xyY;
            CIExyY blue_change_xyY;

            // Resets all three gains to their current values before the baseline is taken.
            int rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR,
                global_status.currentSettingValue.UserWbGainG,
                global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            // This routine's wait comes from pvmxxx00_measure_wait_msec, not from the bvmhx
            // setting.
            Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);

            // The baseline is returned through f_data, as in the other gain routines.
            f_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            #region 赤方向の測定

            // The shift uses pvmxxx00_calc_matrix_value_gain. With that factor at 0.9 and a red
            // gain of 200, the product 180.0 is sent unchanged; any fractional part would be
            // dropped by the cast.
            int change_val = (int)(global_status.currentSettingValue.UserWbGainR * global_status.pvmxxx00_calc_matrix_value_gain);

            // Only red is changed; green and blue stay at their current gains.
            rett_val = sendMonitorGainVaule(change_val, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);

            red_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", red_change_xyY.x, red_change_xyY.y, red_change_xyY.Y);
            }
            #endregion
            #region 緑方向の測定      

            // Green is scaled from its own current value. Red returns to its current gain in the
            // send below.
            change_val = (int)(global_status.currentSettingValue.UserWbGainG * global_status.pvmxxx00_calc_matrix_value_gain);

            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, change_val, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);

            green_chhange_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", green_chhange_xyY.x, green_chhange_xyY.y, green_chhange_xyY.Y);
            }
            #endregion
            #region 青方向の測定

            // Blue is scaled from its own current value, completing the three single-channel
            // steps.
            change_val = (int)(global_status.currentSettingValue.UserWbGainB * global_status.pvmxxx00_calc_matrix_value_gain);

            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, change_val);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.pvmxxx00_measure_wait_msec);

            blue_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", blue_change_xyY.x, blue_change_xyY.y, blue_change_xyY.Y);
            }
            #endregion

            // The four readings are converted to XYZ before the builder is called.
            XYZ_Value f_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value r_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(red_change_xyY);
            XYZ_Value g_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(green_chhange_xyY);
            XYZ_Value b_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(blue_change_xyY);

            float[,] balance_ganma = new float[3, 3];

            // The pvmxxx00 initial value and factor go to the same make_matrix_gain builder. The
            // output lands in global_status.pvmxxx00_matrix_gain.
            global_status.make_matrix.make_matrix_gain(global_status.pvmxxx00_init_matrix_value_gain,
                global_status.pvmxxx00_calc_matrix_value_gain,
                f_XYZ_data,
                r_XYZ_data, g_XYZ_data, b_XYZ_data,
                out global_status.pvmxxx00_matrix_gain, out balance_ganma);

            // The debug output follows the same two-writer layout as the other gain routines.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MATRIX");
                global_status.matrix_writer.WriteLine(global_status.pvmxxx00_matrix_gain[0, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[0, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.pvmxxx00_matrix_gain[1, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[1, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.pvmxxx00_matrix_gain[2, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[2, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MATRIX");
                global_status.matrix_data_writer.WriteLine(global_status.pvmxxx00_matrix_gain[0, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[0, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.pvmxxx00_matrix_gain[1, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[1, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.pvmxxx00_matrix_gain[2, 0].ToString() + "," + global_status.pvmxxx00_matrix_gain[2, 1].ToString() + "," + global_status.pvmxxx00_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                // The shared data log is closed here only when the bias matrix is already marked
                // as made.
                if (global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        /// <summary>
        /// ゲインの計算行列モードの調整
        /// </summary>
        private void makeGainCalcMatrixBVMHXXX10(out CIExyY f_data)
        {
            // Repeats the gain measurement sequence with the bvmhxxx10 wait time, factor and
            // initial value. The result goes to bvmhxxx10_matrix_gain.
            CIExyY red_change_xyY;
            CIExyY green_chhange_xyY;
            CIExyY blue_change_xyY;

            // The baseline send restores the current gains before measuring.
            int rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR,
                global_status.currentSettingValue.UserWbGainG,
                global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            // Waits use bvmhxxx10_measure_wait_msec throughout this routine.
            Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);

            // The baseline reading is taken and returned through f_data.
            f_data = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            #region 赤方向の測定

            // The red shift is scaled by bvmhxxx10_calc_matrix_value_gain and truncated toward
            // zero.
            int change_val = (int)(global_status.currentSettingValue.UserWbGainR * global_status.bvmhxxx10_calc_matrix_value_gain);

            rett_val = sendMonitorGainVaule(change_val, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);

            red_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", red_change_xyY.x, red_change_xyY.y, red_change_xyY.Y);
            }
            #endregion
            #region 緑方向の測定      

            // The green shift is computed from the current green gain, with red restored in the
            // send below.
            change_val = (int)(global_status.currentSettingValue.UserWbGainG * global_status.bvmhxxx10_calc_matrix_value_gain);

            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, change_val, global_status.currentSettingValue.UserWbGainB);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);

            green_chhange_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", green_chhange_xyY.x, green_chhange_xyY.y, green_chhange_xyY.Y);
            }
            #endregion
            #region 青方向の測定

            // The blue shift is computed from the current blue gain, with the other two restored.
            change_val = (int)(global_status.currentSettingValue.UserWbGainB * global_status.bvmhxxx10_calc_matrix_value_gain);

            rett_val = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, change_val);

            if (rett_val != ErrorMsg.MNW_NO_ERROR)
            {
                errorInvoke(rett_val);
            }

            Thread.Sleep(global_status.bvmhxxx10_measure_wait_msec);

            blue_change_xyY = readColorTempData();

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", blue_change_xyY.x, blue_change_xyY.y, blue_change_xyY.Y);
            }
            #endregion

            // Baseline and channel readings are converted to XYZ for the builder.
            XYZ_Value f_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            XYZ_Value r_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(red_change_xyY);
            XYZ_Value g_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(green_chhange_xyY);
            XYZ_Value b_XYZ_data = global_status.make_matrix.conv_xyY_to_XYZ(blue_change_xyY);

            float[,] balance_ganma = new float[3, 3];

            // The builder uses the bvmhxxx10 parameters; the resulting matrix is stored in
            // global_status.bvmhxxx10_matrix_gain.
            global_status.make_matrix.make_matrix_gain(global_status.bvmhxxx10_init_matrix_value_gain,
                global_status.bvmhxxx10_calc_matrix_value_gain,
                f_XYZ_data,
                r_XYZ_data, g_XYZ_data, b_XYZ_data,
                out global_status.bvmhxxx10_matrix_gain, out balance_ganma);

            // Both debug writers receive the matrix and balance_ganma rows in the same layout as
            // the other gain routines.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MATRIX");
                global_status.matrix_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[0, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[0, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[1, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[1, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[2, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[2, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MATRIX");
                global_status.matrix_data_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[0, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[0, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[1, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[1, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmhxxx10_matrix_gain[2, 0].ToString() + "," + global_status.bvmhxxx10_matrix_gain[2, 1].ToString() + "," + global_status.bvmhxxx10_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(balance_ganma[0, 0].ToString() + "," + balance_ganma[0, 1].ToString() + "," + balance_ganma[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[1, 0].ToString() + "," + balance_ganma[1, 1].ToString() + "," + balance_ganma[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(balance_ganma[2, 0].ToString() + "," + balance_ganma[2, 1].ToString() + "," + balance_ganma[2, 2].ToString());

                // The same closing rule as the other gain routines applies: the writer is closed
                // only after the bias matrix is made.
                if (global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        /// <summary>
        /// 計算行列モード用の各色温度の測定結果の判定
        /// </summary>
        private bool isBiasCalcMatrixChangeY(float old_Y, float changed_Y, int change_val)
        {
            // A positive offset counts as taking effect only if luminance rose; zero or a negative
            // offset counts only if it fell. Equal values fail in both branches. For example, old
            // 100 and new 102 with offset +10 returns true, while old 100 and new 100 returns
            // false whatever the offset.
            if (change_val > 0)
            {
                if (old_Y < changed_Y)
                    return true;
            }
            else
            {
                if (old_Y > changed_Y)
                    return true;
            }
            // Reached when luminance stayed level or moved against the offset's sign; the bias
            // routine then retries the reading or the whole pass.
            return false;
        }

        /// <summary>
        /// 全展開の色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalance()
        {
            // Marks the run as being in its final state before the end command is sent; the status
            // message shown is chosen from this value.
            this.processing_state = 5;

            // This routine, endAutoWhiteBalancePvma and endAutoWhiteBalanceLmda all report through
            // methodInvokeBvmStatusMessage. The other end routines use their own model's status
            // method.
            methodInvokeBvmStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            // The flag is set only after the monitor is acquired and cleared before it is
            // released. So it is true only while this thread holds sync_object_network, letting
            // other code see that a send is in progress.
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The connection is passed by ref, so the end command may replace
                // global_status.sdcpTcp. Doing the call under the lock keeps other network sends
                // from interleaving with it.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustBVM_EF(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    // errorInvoke runs while the network lock is still held.
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                // Because release happens in finally, an exception from the send or from
                // errorInvoke still frees the lock for other senders.
                Monitor.Exit(global_status.sync_object_network);
            }
        }
        /// <summary>
        /// PVMAの色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalancePvma()
        {
            // Uses the same sequence as endAutoWhiteBalance, but sends the PVMA end command.
            this.processing_state = 5;

            methodInvokeBvmStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // Runs under the same lock and flag as the other end routines.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustPVMA_EF(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }

        /// <summary>
        /// LMDAの色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalanceLmda()
        {
            // Uses the same sequence again, sending the LMDA end command.
            this.processing_state = 5;

            methodInvokeBvmStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The LMDA end command uses the shared connection and packet under the lock.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustLMDA_EF(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }

        /// <summary>
        /// Bvmx-Fの色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalanceBvmx()
        {
            // The Bvmx run is ended with its own status message method and end command; the
            // locking is identical.
            this.processing_state = 5;

            methodInvokeBvmxStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // A non-success result is reported below, still inside the lock.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustBvmx(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }
        /// <summary>
        /// Pvmxの色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalancePvmx()
        {
            // The Pvmx run is ended with methodInvokePvmxStatusMessage and the Pvmx end command.
            this.processing_state = 5;

            methodInvokePvmxStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The Pvmx end command is sent on the shared sdcpTcp connection.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustPvmx(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }
        /// <summary>
        /// Bvmhxの色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalanceBvmhx()
        {
            // The Bvmhx run is ended with methodInvokeBvmhxStatusMessage and the Bvmhx end
            // command.
            this.processing_state = 5;

            methodInvokeBvmhxStatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // Any failure code is passed to errorInvoke before the lock is released in
                // finally.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustBvmhx(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }

        /// <summary>
        /// Pvmxxx00の色バランスを調整処理終了
        /// </summary>
        private void endAutoWhiteBalancePvmxxx00()
        {
            // The Pvmxxx00 run is ended with its own status method and end command, following the
            // same lock-and-flag pattern.
            this.processing_state = 5;

            methodInvokePvmxxx00StatusMessage(this.processing_state);

            //送信中フラグをONにする
            Monitor.Enter(global_status.sync_object_network);
            global_status.is_sync_object_network_locked = true;
            try
            {
                // The Pvmxxx00 end command is sent under the network lock like every other end
                // routine in this class.
                int rett_val = this.control_vms_command.execEndAutoColorTemperatureAdjustPvmxxx00(ref global_status.sdcpTcp, sdcpPacket);
                //処理が正常終了しなかった
                if (rett_val != ErrorMsg.MNW_NO_ERROR)
                {
                    errorInvoke(rett_val);
                }
            }
            finally
            {
                //送信中フラグをOFFにする
                global_status.is_sync_object_network_locked = false;
                Monitor.Exit(global_status.sync_object_network);
            }
        }
        #endregion

    }
}
