/*
 * Builds colour-correction matrices by nudging a monitor's white-balance settings one channel at a
 * time, reading the displayed colour as xyY after each change, and converting the readings to XYZ
 * for the matrix builder in global_status.make_matrix. The gain methods send the current user
 * gains and measure a baseline. They then scale the red, green and blue gain in turn, and hand the
 * baseline to their caller through an out parameter. The bias methods take such a baseline as
 * input, add a fixed offset to each bias and then to all three together, retry readings against
 * per-reading checks, and make at most two attempts. Results go straight into shared global_status
 * matrix fields. With debug writing on, each step is also logged as CSV to matrix_data_writer and
 * matrix_writer, and matrix_data_writer is closed by whichever routine finds the other matrix flag
 * already set.
 */
using System.Windows.Forms;
using System.Threading;
namespace BvmAutoWhiteBalanceTool
{
    public partial class FormAutoWhiteBalanceProcessing : Form
    {   /// <summary>
        /// BIAS変更時のマトリックス取得
        /// </summary>
        private void makeBiasCalcMatrixLMDA(SysaRia.CIExyY f_data)
        {
            // Each of these holds the xyY reading taken after raising only that channel's bias;
            // yokoData_RGB holds the reading after all three are raised together.
            SysaRia.CIExyY yokoData_R;
            SysaRia.CIExyY yokoData_G;
            SysaRia.CIExyY yokoData_B;
            SysaRia.CIExyY yokoData_RGB;

            // XYZ forms of the baseline and the four readings, which is the form make_matrix_bias
            // takes.
            XYZ_Value xyz_data, xyz_data_R, xyz_data_G, xyz_data_B, xyz_data_RGB;

            // count allows at most two full measurement attempts. The loop is also skipped when
            // is_bias_matirx_make is already true on entry, so a matrix that is already made is
            // neither re-measured nor recomputed, and control drops straight to the writer-closing
            // check.
            int count = 2;
            while ((!global_status.is_bias_matirx_make) && (0 < count))
            {
                count--;

                // The header and baseline row are written again on each attempt, so a second
                // attempt in the debug file starts with its own header.
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Bias");
                    global_status.matrix_data_writer.WriteLine(",x,y,Y");
                    global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
                }
                // index_R starts at 3 and is decremented before each read, so the loop reads at
                // most three times: after the first read it is 2, after the second 1, after the
                // third 0, and the loop then stops.
                int index_R = 3;
                // The same offset is used for all four perturbations below and is also passed to
                // make_matrix_bias, so the measured step and the step the matrix assumes stay
                // equal.
                int bias_target_value = global_status.lmda_calc_matrix_value_bias;
                // Only red is raised; green and blue are sent at their current user values.
                sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasG,
                                     global_status.currentSettingValue.UserWbBiasB);
                // The reading is retried while its Y is at or above the baseline Y. It stops at
                // the first reading below baseline or after the third read, and the last reading
                // is kept either way. For example, with baseline Y 100, readings of 102 then 97
                // stop after two reads with 97 kept.
                do
                {
                    index_R--;
                    // The wait comes before every read, retries included, so each reading follows
                    // a fresh settling delay.
                    Thread.Sleep(global_status.lmda_measure_wait_msec);
                    yokoData_R = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", yokoData_R.x, yokoData_R.y, yokoData_R.Y);
                    }
                }
                while ((f_data.Y <= yokoData_R.Y) && (0 < index_R));

                // Every send carries all three values, so this call also returns red to its
                // current user bias while raising green.
                int index_G = 3;
                sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                     global_status.currentSettingValue.UserWbBiasG + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasB);
                do
                {
                    index_G--;
                    Thread.Sleep(global_status.lmda_measure_wait_msec);
                    yokoData_G = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", yokoData_G.x, yokoData_G.y, yokoData_G.Y);
                    }

                }
                while ((f_data.Y <= yokoData_G.Y) && (0 < index_G));

                // Blue is raised alone; green is returned to its current value by the same call.
                int index_B = 3;
                sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR,
                                     global_status.currentSettingValue.UserWbBiasG,
                                     global_status.currentSettingValue.UserWbBiasB + bias_target_value);
                do
                {
                    index_B--;
                    Thread.Sleep(global_status.lmda_measure_wait_msec);
                    yokoData_B = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", yokoData_B.x, yokoData_B.y, yokoData_B.Y);
                    }
                }
                while ((f_data.Y <= yokoData_B.Y) && (0 < index_B));

                // All three biases are raised by the same offset at once for the combined reading.
                int index_RGB = 3;
                sendMonitorBiasVaule(global_status.currentSettingValue.UserWbBiasR + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasG + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasB + bias_target_value);
                // The combined reading is retried, up to three reads, while its Y is not below the
                // baseline or is not below every single-channel reading. With baseline 100, R 90,
                // G 80 and B 95, a reading of 85 is retried because 85 is not below 80, while 75
                // ends the loop.
                do
                {
                    index_RGB--;
                    Thread.Sleep(global_status.lmda_measure_wait_msec);
                    yokoData_RGB = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", yokoData_RGB.x, yokoData_RGB.y, yokoData_RGB.Y);
                    }
                }
                while (((f_data.Y <= yokoData_RGB.Y) || (yokoData_RGB.Y >= yokoData_R.Y) || (yokoData_RGB.Y >= yokoData_B.Y) || (yokoData_RGB.Y >= yokoData_G.Y)) && (0 < index_RGB));
                {
                    // The braces after the retry loop form a plain block that runs once per
                    // attempt, so the matrix is computed whether or not the retries reached their
                    // conditions.
                    xyz_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
                    xyz_data_R = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_R);
                    xyz_data_G = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_G);
                    xyz_data_B = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_B);
                    xyz_data_RGB = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_RGB);
                    float[,] work_matrix;
                    // lmda_matrix_bias is written through the out parameter, so the shared matrix
                    // is replaced on every attempt, including one that then fails the check below.
                    // work_matrix is only used for the debug output that follows.
                    global_status.make_matrix.make_matrix_bias(global_status.lmda_calc_matrix_value_bias,
                                                               xyz_data,
                                                               xyz_data_R,
                                                               xyz_data_G,
                                                               xyz_data_B,
                                                               xyz_data_RGB,
                                                               out global_status.lmda_matrix_bias, out work_matrix);

                    // Each matrix is written as three comma-separated rows, first to matrix_writer
                    // and then, with the same rows, to matrix_data_writer.
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.WriteLine("BIAS");
                        global_status.matrix_writer.WriteLine("MARIX");
                        global_status.matrix_writer.WriteLine(global_status.lmda_matrix_bias[0, 0].ToString() + "," + global_status.lmda_matrix_bias[0, 1].ToString() + "," + global_status.lmda_matrix_bias[0, 2].ToString());
                        global_status.matrix_writer.WriteLine(global_status.lmda_matrix_bias[1, 0].ToString() + "," + global_status.lmda_matrix_bias[1, 1].ToString() + "," + global_status.lmda_matrix_bias[1, 2].ToString());
                        global_status.matrix_writer.WriteLine(global_status.lmda_matrix_bias[2, 0].ToString() + "," + global_status.lmda_matrix_bias[2, 1].ToString() + "," + global_status.lmda_matrix_bias[2, 2].ToString());

                        global_status.matrix_writer.WriteLine("W_Data");
                        global_status.matrix_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                        global_status.matrix_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                        global_status.matrix_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());
                        // In matrix_data_writer these rows follow the raw readings of the same
                        // attempt, so one file holds both the inputs and the result.
                        global_status.matrix_data_writer.WriteLine("BIAS");
                        global_status.matrix_data_writer.WriteLine("MARIX");
                        global_status.matrix_data_writer.WriteLine(global_status.lmda_matrix_bias[0, 0].ToString() + "," + global_status.lmda_matrix_bias[0, 1].ToString() + "," + global_status.lmda_matrix_bias[0, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(global_status.lmda_matrix_bias[1, 0].ToString() + "," + global_status.lmda_matrix_bias[1, 1].ToString() + "," + global_status.lmda_matrix_bias[1, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(global_status.lmda_matrix_bias[2, 0].ToString() + "," + global_status.lmda_matrix_bias[2, 1].ToString() + "," + global_status.lmda_matrix_bias[2, 2].ToString());

                        global_status.matrix_data_writer.WriteLine("W_Data");
                        global_status.matrix_data_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());
                    }
                    // The flag is set only when every reading is below the baseline Y and the
                    // combined reading is below each single-channel reading. Otherwise the outer
                    // loop makes a second attempt if count allows. After two failures the flag
                    // stays false, and lmda_matrix_bias holds the second attempt's matrix.
                    if ((f_data.Y > yokoData_R.Y)
                        && (f_data.Y > yokoData_B.Y)
                        && (f_data.Y > yokoData_G.Y)
                        && (f_data.Y > yokoData_RGB.Y)
                        && (yokoData_RGB.Y < yokoData_R.Y)
                        && (yokoData_RGB.Y < yokoData_B.Y)
                        && (yokoData_RGB.Y < yokoData_G.Y))
                    {
                        global_status.is_bias_matirx_make = true;
                    }
                }


            }

            // matrix_data_writer is closed here only if the gain flag is already set; the gain
            // methods close it only if the bias flag is set. This close does not depend on whether
            // this method's own check succeeded.
            if (global_status.is_gain_matirx_make)
            {
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        /// <summary>
        /// GAIN変更時のマトリックス取得
        /// </summary>
        private void makeGainCalcMatrixBVMX(out SysaRia.CIExyY f_data)
        {
            // Readings taken after scaling one channel's gain, with the other two left at their
            // current user values.
            SysaRia.CIExyY yokoData_R;
            SysaRia.CIExyY yokoData_G;
            SysaRia.CIExyY yokoData_B;

            XYZ_Value xyz_data, xyz_data_R, xyz_data_G, xyz_data_B;
            //GAIN DEFAULT状態
            int status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
            // The first send restores the current user gains so the baseline is measured
            // unperturbed. A status other than MNW_NO_ERROR is reported through errorInvoke, and
            // if that call returns, measuring goes on.
            if (ErrorMsg.MNW_NO_ERROR != status)
            {
                errorInvoke(status);
            }
            // Each read in this method follows one bvmx_measure_wait_msec delay and is taken once,
            // with no retries.
            Thread.Sleep(global_status.bvmx_measure_wait_msec);
            // f_data is the out result, and it is also the baseline passed to make_matrix_gain
            // below.
            f_data = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            //　Rゲイン変化時
            int work = (int)(global_status.currentSettingValue.UserWbGainR * global_status.bvmx_calc_matrix_value_gain);
            // work is the red gain multiplied by bvmx_calc_matrix_value_gain, and any fractional
            // part is dropped by the int cast. If the product were 512 × 0.9 = 460.8, the monitor
            // would be sent 460.
            status = sendMonitorGainVaule(work, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
            if (ErrorMsg.MNW_NO_ERROR != status)
            {
                errorInvoke(status);
            }
            Thread.Sleep(global_status.bvmx_measure_wait_msec);
            yokoData_R = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", yokoData_R.x, yokoData_R.y, yokoData_R.Y);
            }

            //　Gゲイン変化時
            work = (int)(global_status.currentSettingValue.UserWbGainG * global_status.bvmx_calc_matrix_value_gain);
            // Green is scaled, and red goes back to its current user gain because all three values
            // are resent.
            status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, work, global_status.currentSettingValue.UserWbGainB);
            if (ErrorMsg.MNW_NO_ERROR != status)
            {
                errorInvoke(status);
            }
            Thread.Sleep(global_status.bvmx_measure_wait_msec);
            yokoData_G = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", yokoData_G.x, yokoData_G.y, yokoData_G.Y);
            }

            //　Bゲイン変化時
            work = (int)(global_status.currentSettingValue.UserWbGainB * global_status.bvmx_calc_matrix_value_gain);
            // After this send the monitor keeps the scaled blue gain; nothing in this method
            // resends the current settings afterwards.
            status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, work);
            if (ErrorMsg.MNW_NO_ERROR != status)
            {
                errorInvoke(status);
            }
            Thread.Sleep(global_status.bvmx_measure_wait_msec);
            yokoData_B = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", yokoData_B.x, yokoData_B.y, yokoData_B.Y);
            }
            // The baseline and the three readings are converted from xyY to XYZ before the matrix
            // is built.
            xyz_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            xyz_data_R = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_R);
            xyz_data_G = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_G);
            xyz_data_B = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_B);

            float[,] work_matrix;
            // make_matrix_gain takes both the init and calc gain factors along with the four XYZ
            // values. The result replaces bvmx_matrix_gain in global_status each time this method
            // runs.
            global_status.make_matrix.make_matrix_gain(global_status.bvmx_init_matrix_value_gain,
                                                        global_status.bvmx_calc_matrix_value_gain,
                                                        xyz_data,
                                                        xyz_data_R,
                                                        xyz_data_G,
                                                        xyz_data_B,
                                                        out global_status.bvmx_matrix_gain,
                                                        out work_matrix);

            // The gain matrix and work matrix are logged as CSV rows to both writers, in the same
            // layout the bias methods use.
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MATRIX");
                global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_gain[0, 0].ToString() + "," + global_status.bvmx_matrix_gain[0, 1].ToString() + "," + global_status.bvmx_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_gain[1, 0].ToString() + "," + global_status.bvmx_matrix_gain[1, 1].ToString() + "," + global_status.bvmx_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_gain[2, 0].ToString() + "," + global_status.bvmx_matrix_gain[2, 1].ToString() + "," + global_status.bvmx_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                global_status.matrix_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                global_status.matrix_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MATRIX");
                global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_gain[0, 0].ToString() + "," + global_status.bvmx_matrix_gain[0, 1].ToString() + "," + global_status.bvmx_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_gain[1, 0].ToString() + "," + global_status.bvmx_matrix_gain[1, 1].ToString() + "," + global_status.bvmx_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_gain[2, 0].ToString() + "," + global_status.bvmx_matrix_gain[2, 1].ToString() + "," + global_status.bvmx_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());

                // The detail writer is closed only when the bias matrix flag is already set, so
                // whichever of gain or bias finishes second closes it.
                if (true == global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }

        }
        /// <summary>
        /// BIAS変更時のマトリックス取得
        /// </summary>
        private void makeBiasCalcMatrixBVMX(SysaRia.CIExyY f_data)
        {
            SysaRia.CIExyY yokoData_R;
            SysaRia.CIExyY yokoData_G;
            SysaRia.CIExyY yokoData_B;
            SysaRia.CIExyY yokoData_RGB;

            XYZ_Value xyz_data, xyz_data_R, xyz_data_G, xyz_data_B, xyz_data_RGB;

            // The two-attempt structure is the same as in the LMDA variant, but this one uses the
            // BVMX send routine, bvmx_measure_wait_msec and bvmx_calc_matrix_value_bias.
            int count = 2;
            while ((!global_status.is_bias_matirx_make) && (0 < count))
            {
                count--;

                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("Bias");
                    global_status.matrix_data_writer.WriteLine(",x,y,Y");
                    global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
                }

                int index_R = 3;
                // The same offset goes to each send, to each isBiasCalcMatrixChangeY check and to
                // make_matrix_bias_bvmx.
                int bias_target_value = global_status.bvmx_calc_matrix_value_bias;
                sendMonitorBiasVauleBVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasG,
                                     global_status.currentSettingValue.UserWbBiasB);

                // Reads repeat, at most three times, while isBiasCalcMatrixChangeY returns false
                // for the baseline Y, the reading's Y and the offset, so the stop rule is whatever
                // that check decides rather than a plain below-baseline test.
                do
                {
                    index_R--;
                    Thread.Sleep(global_status.bvmx_measure_wait_msec);
                    yokoData_R = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", yokoData_R.x, yokoData_R.y, yokoData_R.Y);
                    }
                }
                while ((false == isBiasCalcMatrixChangeY(f_data.Y, yokoData_R.Y, bias_target_value)) && (0 < index_R));

                // Green is raised alone; the send returns red to its current user bias.
                int index_G = 3;
                sendMonitorBiasVauleBVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR,
                                     global_status.currentSettingValue.UserWbBiasG + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasB);
                do
                {
                    index_G--;
                    Thread.Sleep(global_status.bvmx_measure_wait_msec);
                    yokoData_G = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", yokoData_G.x, yokoData_G.y, yokoData_G.Y);
                    }

                }
                while ((false == isBiasCalcMatrixChangeY(f_data.Y, yokoData_G.Y, bias_target_value)) && (0 < index_G));

                // Blue is raised alone; the send returns green to its current user bias.
                int index_B = 3;
                sendMonitorBiasVauleBVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR,
                                     global_status.currentSettingValue.UserWbBiasG,
                                     global_status.currentSettingValue.UserWbBiasB + bias_target_value);
                do
                {
                    index_B--;
                    Thread.Sleep(global_status.bvmx_measure_wait_msec);
                    yokoData_B = readColorTempData();
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", yokoData_B.x, yokoData_B.y, yokoData_B.Y);
                    }
                }
                while ((false == isBiasCalcMatrixChangeY(f_data.Y, yokoData_B.Y, bias_target_value)) && (0 < index_B));

                // The combined raise is measured once, with no retry, and its reading is not part
                // of the success test below.
                sendMonitorBiasVauleBVMX_MakeMatrix(global_status.currentSettingValue.UserWbBiasR + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasG + bias_target_value,
                                     global_status.currentSettingValue.UserWbBiasB + bias_target_value);
                Thread.Sleep(global_status.bvmx_measure_wait_msec);
                yokoData_RGB = readColorTempData();
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.WriteLine("ALL Change,{0},{1},{2}", yokoData_RGB.x, yokoData_RGB.y, yokoData_RGB.Y);
                }

                {
                    // This block runs once per attempt and converts all five readings, including
                    // the combined one, which the matrix builder still receives.
                    xyz_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
                    xyz_data_R = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_R);
                    xyz_data_G = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_G);
                    xyz_data_B = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_B);
                    xyz_data_RGB = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_RGB);
                    float[,] work_matrix;
                    // bvmx_matrix_bias is replaced through the out parameter on every attempt,
                    // whether or not the check below then succeeds.
                    global_status.make_matrix.make_matrix_bias_bvmx(global_status.bvmx_calc_matrix_value_bias,
                                                               xyz_data,
                                                               xyz_data_R,
                                                               xyz_data_G,
                                                               xyz_data_B,
                                                               xyz_data_RGB,
                                                               out global_status.bvmx_matrix_bias, out work_matrix);

                    // The logging layout is the same as in the gain methods: a BIAS and MATRIX
                    // header, three matrix rows, then W_Data and three work-matrix rows.
                    if (global_status.is_debug_file_write)
                    {
                        global_status.matrix_writer.WriteLine("BIAS");
                        global_status.matrix_writer.WriteLine("MATRIX");
                        global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_bias[0, 0].ToString() + "," + global_status.bvmx_matrix_bias[0, 1].ToString() + "," + global_status.bvmx_matrix_bias[0, 2].ToString());
                        global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_bias[1, 0].ToString() + "," + global_status.bvmx_matrix_bias[1, 1].ToString() + "," + global_status.bvmx_matrix_bias[1, 2].ToString());
                        global_status.matrix_writer.WriteLine(global_status.bvmx_matrix_bias[2, 0].ToString() + "," + global_status.bvmx_matrix_bias[2, 1].ToString() + "," + global_status.bvmx_matrix_bias[2, 2].ToString());

                        global_status.matrix_writer.WriteLine("W_Data");
                        global_status.matrix_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                        global_status.matrix_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                        global_status.matrix_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());
                        global_status.matrix_data_writer.WriteLine("BIAS");
                        global_status.matrix_data_writer.WriteLine("MATRIX");
                        global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_bias[0, 0].ToString() + "," + global_status.bvmx_matrix_bias[0, 1].ToString() + "," + global_status.bvmx_matrix_bias[0, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_bias[1, 0].ToString() + "," + global_status.bvmx_matrix_bias[1, 1].ToString() + "," + global_status.bvmx_matrix_bias[1, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(global_status.bvmx_matrix_bias[2, 0].ToString() + "," + global_status.bvmx_matrix_bias[2, 1].ToString() + "," + global_status.bvmx_matrix_bias[2, 2].ToString());

                        global_status.matrix_data_writer.WriteLine("W_Data");
                        global_status.matrix_data_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                        global_status.matrix_data_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());
                    }

                    // The flag is set only when isBiasCalcMatrixChangeY accepts the last red, blue
                    // and green readings. If any is rejected, the outer loop tries once more if
                    // count allows.
                    if ((isBiasCalcMatrixChangeY(f_data.Y, yokoData_R.Y, bias_target_value))
                        && (isBiasCalcMatrixChangeY(f_data.Y, yokoData_B.Y, bias_target_value))
                        && (isBiasCalcMatrixChangeY(f_data.Y, yokoData_G.Y, bias_target_value)))
                    {
                        global_status.is_bias_matirx_make = true;
                    }
                }
            }

            // The closing rule mirrors the LMDA variant: matrix_data_writer is closed only if the
            // gain flag is already set.
            if (global_status.is_gain_matirx_make)
            {
                if (global_status.is_debug_file_write)
                {
                    global_status.matrix_data_writer.Close();
                }
            }
        }
        /// <summary>
        /// The sequence matches the BVMX gain routine but uses pvmx_measure_wait_msec,
        /// pvmx_calc_matrix_value_gain and pvmx_init_matrix_value_gain, writes pvmx_matrix_gain,
        /// and hands back the baseline reading through f_data.
        /// </summary>
        private void makeGainCalcMatrixPVMX(out SysaRia.CIExyY f_data)
        {
            SysaRia.CIExyY yokoData_R;
            SysaRia.CIExyY yokoData_G;
            SysaRia.CIExyY yokoData_B;

            XYZ_Value xyz_data, xyz_data_R, xyz_data_G, xyz_data_B;
            // The current user gains are resent first, so the baseline reading reflects the
            // unperturbed settings.
            int status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
            Thread.Sleep(global_status.pvmx_measure_wait_msec);
            // The out parameter is assigned here, and this reading is the baseline for both this
            // matrix and the caller.
            f_data = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Gain");
                global_status.matrix_data_writer.WriteLine(",x,y,Y");
                global_status.matrix_data_writer.WriteLine("Dafault,{0},{1},{2}", f_data.x, f_data.y, f_data.Y);
            }

            //　Rゲイン変化時
            int work = (int)(global_status.currentSettingValue.UserWbGainR * global_status.pvmx_calc_matrix_value_gain);
            // Red is scaled by pvmx_calc_matrix_value_gain and any fractional part is dropped by
            // the cast; green and blue stay at their current values.
            status = sendMonitorGainVaule(work, global_status.currentSettingValue.UserWbGainG, global_status.currentSettingValue.UserWbGainB);
            Thread.Sleep(global_status.pvmx_measure_wait_msec);
            yokoData_R = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Red Change,{0},{1},{2}", yokoData_R.x, yokoData_R.y, yokoData_R.Y);
            }

            //　Gゲイン変化時
            work = (int)(global_status.currentSettingValue.UserWbGainG * global_status.pvmx_calc_matrix_value_gain);
            // Green is scaled; red returns to its current gain because all three values are
            // resent.
            status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, work, global_status.currentSettingValue.UserWbGainB);
            Thread.Sleep(global_status.pvmx_measure_wait_msec);
            yokoData_G = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Green Change,{0},{1},{2}", yokoData_G.x, yokoData_G.y, yokoData_G.Y);
            }

            //　Bゲイン変化時
            work = (int)(global_status.currentSettingValue.UserWbGainB * global_status.pvmx_calc_matrix_value_gain);
            // Blue is scaled, and the monitor is left at this setting when the method returns.
            status = sendMonitorGainVaule(global_status.currentSettingValue.UserWbGainR, global_status.currentSettingValue.UserWbGainG, work);
            Thread.Sleep(global_status.pvmx_measure_wait_msec);
            yokoData_B = readColorTempData();
            if (global_status.is_debug_file_write)
            {
                global_status.matrix_data_writer.WriteLine("Blue Change,{0},{1},{2}", yokoData_B.x, yokoData_B.y, yokoData_B.Y);
            }
            // The baseline and the three readings are converted to XYZ for make_matrix_gain.
            xyz_data = global_status.make_matrix.conv_xyY_to_XYZ(f_data);
            xyz_data_R = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_R);
            xyz_data_G = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_G);
            xyz_data_B = global_status.make_matrix.conv_xyY_to_XYZ(yokoData_B);

            float[,] work_matrix;
            // The result goes straight into the shared pvmx_matrix_gain; work_matrix is only
            // logged.
            global_status.make_matrix.make_matrix_gain(global_status.pvmx_init_matrix_value_gain,
                                                        global_status.pvmx_calc_matrix_value_gain,
                                                        xyz_data,
                                                        xyz_data_R,
                                                        xyz_data_G,
                                                        xyz_data_B,
                                                        out global_status.pvmx_matrix_gain,
                                                        out work_matrix);

            if (global_status.is_debug_file_write)
            {
                global_status.matrix_writer.WriteLine("GAIN");
                global_status.matrix_writer.WriteLine("MATRIX");
                global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_gain[0, 0].ToString() + "," + global_status.pvmx_matrix_gain[0, 1].ToString() + "," + global_status.pvmx_matrix_gain[0, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_gain[1, 0].ToString() + "," + global_status.pvmx_matrix_gain[1, 1].ToString() + "," + global_status.pvmx_matrix_gain[1, 2].ToString());
                global_status.matrix_writer.WriteLine(global_status.pvmx_matrix_gain[2, 0].ToString() + "," + global_status.pvmx_matrix_gain[2, 1].ToString() + "," + global_status.pvmx_matrix_gain[2, 2].ToString());

                global_status.matrix_writer.WriteLine("W_Data");
                global_status.matrix_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                global_status.matrix_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                global_status.matrix_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("GAIN");
                global_status.matrix_data_writer.WriteLine("MATRIX");
                global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_gain[0, 0].ToString() + "," + global_status.pvmx_matrix_gain[0, 1].ToString() + "," + global_status.pvmx_matrix_gain[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_gain[1, 0].ToString() + "," + global_status.pvmx_matrix_gain[1, 1].ToString() + "," + global_status.pvmx_matrix_gain[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(global_status.pvmx_matrix_gain[2, 0].ToString() + "," + global_status.pvmx_matrix_gain[2, 1].ToString() + "," + global_status.pvmx_matrix_gain[2, 2].ToString());

                global_status.matrix_data_writer.WriteLine("W_Data");
                global_status.matrix_data_writer.WriteLine(work_matrix[0, 0].ToString() + "," + work_matrix[0, 1].ToString() + "," + work_matrix[0, 2].ToString());
                global_status.matrix_data_writer.WriteLine(work_matrix[1, 0].ToString() + "," + work_matrix[1, 1].ToString() + "," + work_matrix[1, 2].ToString());
                global_status.matrix_data_writer.WriteLine(work_matrix[2, 0].ToString() + "," + work_matrix[2, 1].ToString() + "," + work_matrix[2, 2].ToString());

                // Closing follows the same rule as the BVMX gain routine: the detail writer is
                // closed only once the bias matrix flag is set.
                if (true == global_status.is_bias_matirx_make)
                {
                    global_status.matrix_data_writer.Close();
                }
            }

        }
    }
}
